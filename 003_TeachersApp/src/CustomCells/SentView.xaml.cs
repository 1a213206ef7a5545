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

        [Obsolete]
        private void PreviewMenuItem_Clicked(object sender, EventArgs e)
        {
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                // The page is built without arguments, so the chosen id goes through Constants and
                // must be set before the push.
                Constants.CommunicationId = obj.Id;

                App.Current.MainPage.Navigation.PushAsync(new CommunicationPreviewPage());
            }
        }

        [Obsolete]
        private void DeleteMenuItem_Clicked(object sender, EventArgs e)
        {
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                // Relies on the cell sitting in a ListView inside a Grid placed directly on
                // CommunicationViewPage. Any other nesting makes a cast yield null and throws
                // here.
                var communicationViewPage = ((this.Parent as ListView).Parent as Grid).Parent as CommunicationViewPage;
                communicationViewPage.DeleteItem(obj.Id, 0);
            }
        }

        private void StudentsMenuItem_Clicked(object sender, EventArgs e)
        {
            var obj = BindingContext as MessageViewModel;

            if (obj != null)
            {
                Constants.CommunicationId = obj.Id;

                App.Current.MainPage.Navigation.PushAsync(new CommunicationStudentsPage());
            }
        }
    }
}
