/*
 * Code-behind for a chat cell showing an outgoing attachment; tapping its image or video either
 * fetches the file or opens it. DownloadClick branches on the bound MessageViewModel's
 * DownloadIcon, HideVideoSymbol and IsDownload. A pending attachment is downloaded or found on
 * disk, and the message and its stored eCommunication record are repointed to the local file. A
 * downloaded one is opened in a document, native or page viewer. Delete bubbles up to the
 * enclosing CommunicationPreviewPage.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using TeachersApp.Controls;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TeachersApp.CustomCells
{
    public partial class OutgoingViewNew : ViewCell
    {
        public OutgoingViewNew()
        {
            InitializeComponent();

            var imgTap = new TapGestureRecognizer();
            // One recognizer is shared by both controls, so tapping either the image or the video
            // overlay runs the same DownloadClick.
            imgTap.Tapped += (sender, e) => { DownloadClick(); };
            ImageCtrl.GestureRecognizers.Add(imgTap);
            VideoCtrl.GestureRecognizers.Add(imgTap);

            // The placeholder is cleared in two cases: a playable video, or a download-icon item
            // whose IsDownload is false.
            var msg = this.BindingContext as MessageViewModel;
            if (msg != null)
            {
                if (msg.DownloadIcon == "videoplay.png" & msg.HideVideoSymbol == true)
                {
                    ImageCtrl.LoadingPlaceholder = "";
                }
                else if (msg.DownloadIcon == "download.png" & msg.HideVideoSymbol == true
                    & msg.IsDownload == false)
                {
                    ImageCtrl.LoadingPlaceholder = "";
                }
            }
        }
        /// <summary>
        /// Which branch runs is decided by DownloadIcon together with HideVideoSymbol; with no
        /// MessageViewModel bound, the tap does nothing.
        /// </summary>
        async void DownloadClick()
        {
            var msg = this.BindingContext as MessageViewModel;

            if (msg != null)
            {
                if (msg.DownloadIcon == "videoplay.png" &
                    msg.HideVideoSymbol == true)
                {
                    // For a video, the stored record is marked read and given the attachment URL
                    // as its local content before the viewer opens, using Subject as both path and
                    // title.
                    var comm = App.Database.Get_eCommunicationById(msg.Id);
                    if (comm != null)
                    {
                        comm.content_url_local = msg.AttachementUrl;
                        comm.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(comm);
                    }
                    DependencyService.Get<IDocumentView>().DocumentView(msg.Subject, msg.Subject, "");
                }
                else if (msg.DownloadIcon == "download.png" &
                    msg.HideVideoSymbol == true)
                {
                    // IsDownload true means the file is not yet local. Otherwise the item is
                    // opened directly in the else branch below.
                    if (msg.IsDownload == true)
                    {
                        try
                        {
                            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
                            using (var client = new System.Net.Http.HttpClient())
                            {
                                // Removes the thumbnail marker to reach the full-size file, e.g.
                                // "files]thumb/pic.jpg" becomes "files]/pic.jpg".
                                var url = msg.AttachementUrl.Replace("]thumb", "]");
                                if (msg.FileType == "Documents")
                                {
                                    // Documents carry their source location in Subject rather than
                                    // in AttachementUrl.
                                    url = msg.Subject;
                                }
                                // Takes the text after the last slash, e.g. "docs/report.pdf"
                                // gives "report.pdf". With no slash, LastIndexOf returns -1 and
                                // the whole string is used.
                                var fileName = url.Substring(url.LastIndexOf('/') + 1);

                                var FileExists = DependencyService.Get<IPicture_Details>().FileExistsToDisk(msg.FileType, fileName);
                                // A non-empty result is the path of an existing copy, so the
                                // network fetch is skipped.
                                if (FileExists != "")
                                {
                                    if (msg.FileType == "Documents")
                                    {
                                        msg.Subject = FileExists;
                                        DependencyService.Get<IDocumentView>().DocumentView(FileExists, FileExists, "");
                                    }
                                    else
                                    {
                                        msg.AttachementUrl = FileExists;
                                    }
                                    // Clearing IsDownload sends the next tap to the
                                    // already-downloaded branch, which reads the local path just
                                    // stored.
                                    VideoCtrl.IsVisible = false;
                                    msg.IsDownload = false;
                                    msg.LoadingIcon = "";
                                }
                                else
                                {
                                    byte[] urlContents;
                                    using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                                    {
                                        // A non-success status throws here, which lands in the
                                        // catch below and resets the cell's download state.
                                        response.EnsureSuccessStatusCode();
                                        urlContents = await response.Content.ReadAsByteArrayAsync();
                                    }
                                    var _file = DependencyService.Get<IPicture_Details>().SaveFileToDisk(urlContents, msg.Extension, msg.FileType, fileName);
                                    // If saving returns null, nothing is updated and control falls
                                    // through to hide the loading dialog after the using block.
                                    if (_file != null)
                                    {
                                        var comm = App.Database.Get_eCommunicationById(msg.Id);
                                        if (comm != null)
                                        {
                                            comm.content_url_local = _file;
                                            comm.isRead = "Y";
                                            App.Database.Modify_eCommunication_Read(comm);

                                            // The UI flags are reset whether or not a database
                                            // record exists, so the cell leaves its download state
                                            // either way.
                                            VideoCtrl.IsVisible = false;
                                            msg.IsDownload = false;
                                            msg.LoadingIcon = "";
                                        }
                                        else
                                        {
                                            VideoCtrl.IsVisible = false;
                                            msg.IsDownload = false;
                                            msg.LoadingIcon = "";
                                        }

                                        if (msg.FileType == "Documents")
                                        {
                                            // Replacing Subject with the local path makes later
                                            // taps on a document open the saved file instead of
                                            // the remote one.
                                            msg.Subject = _file;
                                            DependencyService.Get<IDocumentView>().DocumentView(_file, _file, "");
                                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            // Both early returns skip the HideLoading call after
                                            // the using block, so each one hides the dialog
                                            // itself.
                                            return;
                                        }

                                        msg.AttachementUrl = _file;

                                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                        return;
                                    }
                                }
                            }
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        }
                        catch (Exception)
                        {
                            // Any failure, from the request, the read or the save, ends silently:
                            // the flags are reset and the dialog is hidden without an error
                            // message.
                            VideoCtrl.IsVisible = false;
                            msg.IsDownload = false;
                            msg.LoadingIcon = "";
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        }
                    }
                    else
                    {
                        if (msg.FileType == "Documents")
                        {
                            DependencyService.Get<IDocumentView>().DocumentView(msg.Subject, msg.Subject, "");
                            return;
                        }

                        // The photo list is shared static state in Constants and is rebuilt with
                        // just this message's image on every tap.
                        Constants.PhotosHomeWork = true;
                        Constants.PhotosHWList = new List<PhotoGallery>();
                        Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = msg.AttachementUrl });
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
                                    // Navigation depends on the major part of the reported OS
                                    // version, e.g. "5.1" gives 5.
                                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                                    {
                                        ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                                    }
                                    else
                                    {
                                        // Below that version the cell navigates through its own
                                        // ListView's containing page, when the ListView parent is
                                        // present.
                                        var parent = this.Parent as ListView;
                                        if (parent != null)
                                        {
                                            var parent1 = parent.Parent as ContentPage;
                                            parent1.Navigation.PushAsync(new PhotosPage());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                            }
                        }
                        else
                        {
                            // For a single image the path goes into Constants.PreviewImage.
                            // Android passes it straight to the native viewer, while other
                            // platforms navigate to PhotoViewPage.
                            Constants.PreviewImage = msg.AttachementUrl;
                            if (App.DisplaySettings.GetDevice() == "Android")
                            {
                                DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                            }
                            else
                            {
                                ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotoViewPage());
                            }
                        }
                    }
                }
            }
        }

        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
        }

        private void ImageCtrl_FileWriteFinished(object sender, FFImageLoading.Forms.CachedImageEvents.FileWriteFinishedEventArgs e)
        {
        }

        /// <summary>
        /// Removes the bound message through the hosting page rather than from the cell itself.
        /// </summary>
        private void DeleteCtrl_Clicked(object sender, EventArgs e)
        {
            var msg = this.BindingContext as MessageViewModel;
            if (msg != null)
            {
                Element parent1 = Parent;
                // Walks up the Parent chain until reaching the CommunicationPreviewPage that holds
                // this cell, then asks it to delete by communication id and message id.
                while (!(parent1 is CommunicationPreviewPage))
                    parent1 = parent1.Parent;
                ((CommunicationPreviewPage)parent1).DeleteItem(msg.CommunicationId, msg.Id);
            }
        }
    }
}
