/*
 * Chat list cell for an incoming link message whose button opens the bound message's Subject with
 * the device's default URI handler.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingLinkTemplate : ViewCell
    {
        public IncomingLinkTemplate()
        {
            InitializeComponent();
        }

        async void DownloadButton_Clicked(object sender, EventArgs e)
        {
            // A binding context that is not a MessageViewModel becomes null here, so the click
            // does nothing.
            var Message = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as MessageViewModel;
            if (Message != null && Uri.TryCreate(Message.Subject, UriKind.Absolute, out var link))
            {
                // Subject must be an absolute URI to be opened.
                Device.OpenUri(link);
            }
        }
    }
}
