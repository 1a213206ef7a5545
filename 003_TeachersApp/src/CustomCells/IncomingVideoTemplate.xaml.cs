/*
 * Turns a tap on the cell's image or video view into YouTube playback for the bound message. The
 * handler first marks the matching stored message as read, saving its attachment URL as the local
 * content URL. It then takes a video id from the message subject and resolves a stream. If a
 * stream is found it is shown in a popup; otherwise the subject link is opened by the device.
 * Show_Photo sets shared Constants fields that the photo pages read, then opens a viewer.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.XForms.Cards;
using TeachersApp.Models;

namespace TeachersApp.CustomCells
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingVideoTemplate : ViewCell
    {
        public IncomingVideoTemplate()
        {
            InitializeComponent();

            // One recognizer is shared by both views, so a tap on either one runs the same
            // handler.
            var g = new TapGestureRecognizer();
            g.Tapped += Photo_Tapped;
            imagePhoto.GestureRecognizers.Add(g);
            VideoCtrl.GestureRecognizers.Add(g);

           

        }

        private async void Photo_Tapped(object sender, EventArgs e)
        {
            var imageSender = sender as Xamarin.Forms.Image;
            // A binding context that is not a MessageViewModel makes the tap do nothing.
            var message = imageSender.BindingContext as MessageViewModel;
            if (message != null)
            {

                // The stored copy is updated only when the database holds a row with this Id; the
                // video still plays when no row is found.
                var mess = App.Database.Get_eCommunicationById(message.Id);
                if (mess != null)
                {
                    mess.content_url_local = message.AttachementUrl;
                    mess.isRead = "Y";
                    App.Database.Modify_eCommunication_Read(mess);
                }


                string url = message.Subject;
                int lastSlashPosition = url.LastIndexOf("/");
                string videoID = url.Substring(lastSlashPosition + 1);
                YouTubeUri VideoMedia;
                try
                {
                    VideoMedia = await YouTube.GetVideoUriAsync(videoID, YouTubeQuality.Quality360P, YouTubeQuality.Quality1080P);
                }
                catch (Exception)
                {
                    // Any failure while resolving the stream ends the tap quietly, with no popup
                    // and no fallback link.
                    return;
                }

                if (VideoMedia != null)
                {
                    if (VideoMedia.Uri == null)
                    {
                        // With no resolved stream URI, the subject link is opened by the device
                        // instead.
                        Device.OpenUri(new Uri(message.Subject));
                        return;
                    }
                    // Show the streams in a Popup
                    var p = new YoutubePopupPage(VideoMedia, App.DisplaySettings.GetWidth());
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(p, true);
                }
            }
        }

        void Show_Photo(MessageViewModel obj)
        {
            Constants.PhotosHomeWork = true;

            Constants.PhotosHWList = new System.Collections.Generic.List<PhotoGallery>();

            Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = (obj).AttachementUrl});

            if (Constants.PhotosHWList.Count > 1)
            {
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Constants.PhotosHWList.Count > 0)
                    {
                        DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PhotosHWList[0].Path_Small);
                    }
                    else
                    {
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                            ((eMasterPage)(Application.Current.MainPage)).NavigateTo(new PhotosPage());
                        else
                            ((Parent as ListView).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
                    }
                }
                else
                {
                    ((eMasterPage)(Application.Current.MainPage)).NavigateTo(new PhotosPage());
                }
            }
            else
            {
                // The single attachment becomes the preview image; Android passes it to a native
                // viewer, and other platforms navigate to PhotoViewPage, which reads it from
                // Constants.
                Constants.PreviewImage = ((MessageViewModel)obj).AttachementUrl;

                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                }
                else
                {
                    ((eMasterPage)(Application.Current.MainPage)).NavigateTo(new PhotoViewPage());
                }

            }

        }

    }
}
