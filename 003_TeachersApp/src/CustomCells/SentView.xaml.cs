/*
 * Context-menu handlers for a list cell that shows a sent message. Each reads the cell's
 * MessageViewModel binding context. It then either stores the message id in the shared
 * Constants.CommunicationId before pushing a preview or students page, or asks the owning
 * CommunicationViewPage to delete the message.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SentView : ViewCell
    {
        public SentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page that holds the list of this cell; it pushes the next pages and deletes.
        /// </summary>
        CommunicationViewPage Owner()
        {
            Element page = Parent;
            // Walks up the parent chain until it reaches the page, so the cell must sit somewhere
            // under a CommunicationViewPage.
            while (!(page is CommunicationViewPage))
                page = page.Parent;
            return (CommunicationViewPage)page;
        }

        [Obsolete]
        private void PreviewMenuItem_Clicked(object sender, EventArgs e)
        {
            // A binding context that is not a MessageViewModel yields null, and the click is
            // ignored.
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                Constants.CommunicationId = obj.Id;

                Owner().Navigation.PushAsync(new CommunicationPreviewPage());
            }
        }

        [Obsolete]
        private void DeleteMenuItem_Clicked(object sender, EventArgs e)
        {
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                Owner().DeleteItem(obj.Id, 0);
            }
        }

        private void StudentsMenuItem_Clicked(object sender, EventArgs e)
        {
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                Constants.CommunicationId = obj.Id;

                Owner().Navigation.PushAsync(new CommunicationStudentsPage());
            }
        }
    }
}
