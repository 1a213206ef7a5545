/*
 * Shows an incoming message cell with four image views, and on a tap or a download-button click
 * fetches the message's pending attachments and then opens a photo viewer. Both handlers take the
 * MessageViewModel from the sender's BindingContext and call Download_Photos. Download_Photos
 * works through HW_Attachments_1 in order: it reuses a file already on disk or downloads and saves
 * one, records the local path in the database, and replaces the attachment's URL or Subject with
 * that path. Show_Photo runs last, so the viewer gets local paths for whatever succeeded, and it
 * shares the list through static Constants fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Cards;
using TeachersApp.Helpers;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingImageMultiTemplate : ViewCell
    {
        public IncomingImageMultiTemplate()
        {
            InitializeComponent();
            // One recognizer instance is shared by all four image views, so Photo_Tapped finds the
            // message through the BindingContext of whichever image raised it.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += Photo_Tapped;
            imagePhoto1.GestureRecognizers.Add(tapGestureRecognizer);
            imagePhoto2.GestureRecognizers.Add(tapGestureRecognizer);
            imagePhoto3.GestureRecognizers.Add(tapGestureRecognizer);
            imagePhoto4.GestureRecognizers.Add(tapGestureRecognizer);
        }
        /// <summary>
        /// Runs as async void, so callers return at once and cannot see when it finishes or fails.
        /// Attachments are handled one at a time, each awaited before the next, and the loading
        /// mask stays up until the loop ends.
        /// </summary>
        private async void Download_Photos(MessageViewModel message)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.None);

            foreach (var obj in message.HW_Attachments_1)
            {
                // Only attachments still flagged are touched. Every outcome below, including the
                // catch, clears IsDownload except a save that returns null, so a later tap skips
                // items already handled.
                if (obj.IsDownload == true)
                {

                    try
                    {

                        using (var httpClient = new HttpClient())
                        {
                            // Removing the thumb marker changes the thumbnail URL into the URL
                            // that is fetched. Documents ignore this and take their URL from
                            // Subject instead.
                            var url = obj.AttachementUrl.Replace("]thumb","]");
                            if (obj.FileType == "Documents")
                            {
                                url = obj.Subject;
                            }

                            // The file name is everything after the last slash, e.g.
                            // .../files/a1.jpg gives a1.jpg. It is used both to look for an
                            // existing copy and to name the saved file.
                            string fineName = url.Substring(url.LastIndexOf('/') + 1);
                            string LocalName = Xamarin.Forms.DependencyService.Get<IPicture_Details>().FileExistsToDisk(obj.FileType, fineName);

                            // If the last five characters hold no dot, the URL is treated as
                            // having no extension. For example, .../download ends in nload, so the
                            // on-disk match is discarded and a timestamped name plus obj.Extension
                            // is used, which forces a fresh download.
                            if (url.Substring(url.Length - 5).Contains(".") == false)
                            {
                                LocalName = "";
                                fineName = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + obj.Extension;
                            }

                            // A non-empty LocalName means a copy is already on disk, so no request
                            // is made. The database row is still marked read and pointed at that
                            // path.
                            if (LocalName != "")
                            {
                                var localRecord = App.Database.Get_eCommunicationById(obj.Batch_Ref_Id);

                                if (localRecord != null)
                                {
                                    localRecord.content_url_local = LocalName;
                                    localRecord.isRead = "Y";
                                    App.Database.Modify_eCommunication_Read(localRecord);
                                }

                                if (obj.FileType == "Documents")
                                {
                                    obj.Subject = LocalName;

                                    // Documents open in the native viewer right here, inside the
                                    // loop, before any gallery is shown.
                                    Xamarin.Forms.DependencyService.Get<IDocumentView>().DocumentView(LocalName, LocalName, "");
                                }
                                else
                                {

                                    obj.AttachementUrl = LocalName;
                                }

                                obj.IsDownload = false;
                                obj.LoadingIcon = "";



                            }
                            else
                            {
                                byte[] imageAsBytes;
                                // ResponseHeadersRead returns once the headers arrive.
                                // EnsureSuccessStatusCode throws on a non-success status, and the
                                // catch then clears the item's flags without saving anything.
                                using (var httpResponse = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                                {
                                    httpResponse.EnsureSuccessStatusCode();
                                    imageAsBytes = await httpResponse.Content.ReadAsByteArrayAsync();
                                }

                                string FileName = Xamarin.Forms.DependencyService.Get<IPicture_Details>().SaveFileToDisk(imageAsBytes, obj.Extension, obj.FileType, fineName);

                                // A null name leaves the attachment unchanged and still flagged
                                // for download.
                                if (FileName != null)
                                {
                                    var record = App.Database.Get_eCommunicationById(obj.Batch_Ref_Id);

                                    // The flags are cleared whether or not a matching database row
                                    // exists.
                                    if (record != null)
                                    {
                                        record.content_url_local = FileName;
                                        record.isRead = "Y";
                                        App.Database.Modify_eCommunication_Read(record);
                                        obj.IsDownload = false;
                                        obj.LoadingIcon = "";
                                    }
                                    else
                                    {
                                        obj.IsDownload = false;
                                        obj.LoadingIcon = "";
                                    }

                                    if (obj.FileType == "Documents")
                                    {
                                        obj.Subject = FileName;

                                        Xamarin.Forms.DependencyService.Get<IDocumentView>().DocumentView(FileName, FileName, "");
                                    }
                                    else
                                    {

                                        obj.AttachementUrl = FileName;
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception)
                    {
                        // A failure on one attachment only resets that attachment's flags. The
                        // loop continues with the rest, and AttachementUrl keeps its remote value.
                        obj.IsDownload = false;
                        obj.LoadingIcon = "";

                    }
                }
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            // Called even when nothing needed downloading, so tapping a message whose files are
            // already fetched just opens the viewer.
            Show_Photo(message);

        }
        private async void DownloadButton_Clicked(object sender, EventArgs e)
        {
            var obj = (sender as Syncfusion.XForms.Buttons.SfButton)?.BindingContext as MessageViewModel;

            if (obj != null)
            {
                Download_Photos(obj);
            }
        }

        private async void Photo_Tapped(object sender, EventArgs e)
        {
            var message = (sender as Image)?.BindingContext as MessageViewModel;

            if (message != null)
            {
                Download_Photos(message);
            }
        }
        /// <summary>
        /// Publishes the attachments through static Constants fields, replacing any list from an
        /// earlier call, then opens a viewer that depends on platform and count.
        /// </summary>
        private void Show_Photo(MessageViewModel obj)
        {
            Constants.PhotosHomeWork = true;
            Constants.PhotosHWList = new List<PhotoGallery>();

            List<string> photos = new List<string>();

            foreach (var p in obj.HW_Attachments_1)
            {
                // Each entry uses the attachment's current AttachementUrl. That is a local path
                // for images saved above and the remote URL otherwise.
                Constants.PhotosHWList.Add(new PhotoGallery() { Path_Small = p.AttachementUrl });


                photos.Add(p.AttachementUrl);
            }
            // Two or more attachments go to the gallery; zero or one go to the single-image
            // preview.
            if (Constants.PhotosHWList.Count > 1)
            {
                // On Android a native viewer receives the paths directly. Elsewhere the cell walks
                // up its parent chain from SfCardView to the ContentPage to push a page, and that
                // chain must match the list's visual tree exactly, or a cast yields null.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Constants.PhotosHWList.Count > 0)
                        Xamarin.Forms.DependencyService.Get<INativePages>().StartPhotoViewerAndroid(photos.ToArray());
                    else
                        (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
                }
                else
                    (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
            }
            else
            {
                // The single-image path previews the one attachment's AttachementUrl, or the
                // message's own when the attachment list is empty.
                Constants.PreviewImage = photos.Count == 1 ? photos[0] : obj.AttachementUrl;
                // Same platform split as the gallery branch, passing the single preview path to
                // the native viewer.
                if (App.DisplaySettings.GetDevice() == "Android")
                    Xamarin.Forms.DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                else
                    (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotoViewPage());
            }
        }
       
    }
}
