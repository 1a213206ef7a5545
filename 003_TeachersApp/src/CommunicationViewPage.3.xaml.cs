using System;
using TeachersApp.BaseViewModel;
using Syncfusion.SfPdfViewer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FilePicker;
using System.Diagnostics;
using Plugin.Connectivity;
using TeachersApp.Common;
using Xamarin.Essentials;
using Syncfusion.XForms.Buttons;
using ImageCircle.Forms.Plugin.Abstractions;
using Syncfusion.SfChat.XForms;
using Microsoft.AspNetCore.SignalR.Client;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using TeachersApp.Utils;
using Syncfusion.SfListView.XForms;
using Microsoft.AspNetCore.SignalR;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewPage : ContentPage
    {
        public CommunicationViewPage()
        {

            // Must run first, since MessagesListView and the FindByName lookups below only exist
            // once the XAML is loaded.
            InitializeComponent();

            // Any exception here ends the rest of the setup without notice, yet the page is still
            // shown.
            try
            {
              
                // Set before the binding context, so rows built from the model's items already use
                // the selector.
                this.MessagesListView.ItemTemplate = new CustomConversationViewTemplateSelector();
                this.BindingContext = new CommunicationViewPageModel(this);
                NavigationPage.SetHasBackButton((Xamarin.Forms.Page)this.BindingContext, false);

                // Any sender of type CommunicationViewPage posting "ScrollToBottom" triggers this,
                // not only this instance.
                MessagingCenter.Subscribe<CommunicationViewPage>(this, "ScrollToBottom", (sender) =>
                {
                    ScrollToLatestItem();
                });
               

                var camera_button_tap = new TapGestureRecognizer();
                camera_button_tap.Tapped += (s, e) =>
                {
                };
                // The XAML declares these images as plain Image elements, so taps are wired
                // through gesture recognizers; a missing name gives null and stops the later
                // wiring.
                var CameraButton = this.FindByName<Image>("CameraButton");
                CameraButton.GestureRecognizers.Add(camera_button_tap);

                var video_button_tap = new TapGestureRecognizer();
                video_button_tap.Tapped += (s, e) =>
                {
                };
                var VideoButton = this.FindByName<Image>("VideoButton");
                VideoButton.GestureRecognizers.Add(video_button_tap);

                var attachment_button_tap = new TapGestureRecognizer();
                attachment_button_tap.Tapped += (s, e) =>
                {
                };
                var AttachButton = this.FindByName<Image>("AttachButton");
                AttachButton.GestureRecognizers.Add(attachment_button_tap);

                var photos_button_tap = new TapGestureRecognizer();
                photos_button_tap.Tapped += (s, e) =>
                {
                };
                var PhotosButton = this.FindByName<Image>("PhotosButton");
                PhotosButton.GestureRecognizers.Add(photos_button_tap);

            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }
    }
}
