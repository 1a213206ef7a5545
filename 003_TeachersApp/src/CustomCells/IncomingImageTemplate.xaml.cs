/*
 * Handles taps on the photo in an incoming message cell: it shows an attachment that is already
 * stored locally, or downloads it over HTTP, saves it to disk and then shows it. Photo_Tapped
 * handles the tap and opens documents itself. Images go through Show_Photo, which calls
 * DownloadPhoto when the image address still starts with "http". Both download routines follow the
 * same steps: derive a file name from the URL, check for a saved copy on disk, fetch and save the
 * file, store the local path and a read flag in the database record, and update the view model. If
 * an exception occurs, the attachment URL is opened outside the app.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Cards;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class IncomingImageTemplate : ViewCell
    {
        /// <summary>
        /// The tap recognizer is wired up in code, after InitializeComponent, because imagePhoto
        /// only exists once the XAML has been loaded.
        /// </summary>
        public IncomingImageTemplate()
        {
            InitializeComponent();

            TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer();
            gestureRecognizer.Tapped += Photo_Tapped;
            imagePhoto.GestureRecognizers.Add(gestureRecognizer);
        }

        private async void Photo_Tapped(object sender, EventArgs e)
        {
            var image = sender as Image;
            // The handler acts only when the image is bound to a MessageViewModel. Any other
            // binding context leaves obj null, and the tap does nothing.
            var obj = image.BindingContext as MessageViewModel;

            if (obj != null)
            {
                // IsDownload set means the attachment has not been saved locally yet. Otherwise,
                // Subject (for documents) or AttachementUrl (for images) already holds something
                // that can be shown.
                if (obj.IsDownload)
                {
                    try
                    {
                        // The loading overlay must be hidden on every exit. The cached-copy
                        // return, the image return, the end of the try block and the catch block
                        // each hide it separately.
                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
                        using (var client = new HttpClient())
                        {
                            // Every "]thumb" in the URL becomes "]". Documents ignore this result
                            // and use Subject as their download URL instead.
                            var path = obj.AttachementUrl.Replace("]thumb", "]");
                            if (obj.FileType == "Documents")
                            {
                                path = obj.Subject;
                            }

                            string filenameFull = path.Substring(path.LastIndexOf('/') + 1);

                            // The code treats a non-empty result from FileExistsToDisk as an
                            // existing local copy, and "" as no copy.
                            string localPath1 = DependencyService.Get<IPicture_Details>().FileExistsToDisk(obj.FileType, filenameFull);

                            // The last five characters of the path are checked for a dot.
                            // "pic.jpg" ends in "c.jpg" and keeps its name. A path without a dot
                            // there skips the disk check and gets a new name: "f", a 17-digit
                            // timestamp with a 12-hour clock, and Extension. A path shorter than
                            // five characters throws here and ends up in the catch block.
                            if (path.Substring(path.Length - 5).Contains(".") == false)
                            {
                                localPath1 = "";
                                filenameFull = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + obj.Extension;
                            }

                            if (localPath1 != "")
                            {
                                // A cached copy still causes the database record to be updated
                                // with the local path and marked read.
                                var o = App.Database.Get_eCommunicationById(obj.Id);
                                if (o != null)
                                {
                                    o.content_url_local = localPath1;
                                    o.isRead = "Y";
                                    App.Database.Modify_eCommunication_Read(o);
                                }

                                // The native document viewer receives the local path in both of
                                // its first two arguments.
                                if (obj.FileType == "Documents")
                                {
                                    obj.Subject = localPath1;
                                    DependencyService.Get<IDocumentView>().DocumentView(localPath1, localPath1, "");
                                }
                                else
                                {
                                    obj.AttachementUrl = localPath1;
                                    Show_Photo(obj);
                                }

                                // Clearing IsDownload makes the next tap take the branch that
                                // shows the attachment directly.
                                obj.IsDownload = false;
                                obj.LoadingIcon = "";
                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                return;
                            }

                            byte[] byteData;

                            // ResponseHeadersRead lets the call return once the headers arrive,
                            // after which the whole body is read into memory.
                            // EnsureSuccessStatusCode throws on a non-success status, which leads
                            // to the catch block.
                            using (var response = await client.GetAsync(path, HttpCompletionOption.ResponseHeadersRead))
                            {
                                response.EnsureSuccessStatusCode();
                                byteData = await response.Content.ReadAsByteArrayAsync();
                            }

                            // A null result from SaveFileToDisk skips every update and goes
                            // straight to hiding the overlay.
                            var localPath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(byteData, obj.Extension, obj.FileType, filenameFull);

                            if (localPath != null)
                            {
                                var o = App.Database.Get_eCommunicationById(obj.Id);
                                if (o != null)
                                {
                                    o.content_url_local = localPath;
                                    o.isRead = "Y";
                                    App.Database.Modify_eCommunication_Read(o);
                                    // The view model flags are cleared whether or not a matching
                                    // database record exists.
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
                                    obj.Subject = localPath;
                                    DependencyService.Get<IDocumentView>().DocumentView(localPath, localPath, "");
                                }
                                else
                                {
                                    // For images, the overlay is hidden before Show_Photo runs.
                                    // Because AttachementUrl is now a local path, Show_Photo will
                                    // not download again.
                                    obj.AttachementUrl = localPath;
                                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                    Show_Photo(obj);
                                    return;
                                }
                            }
                        }
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        return;
                    }
                    catch (Exception)
                    {
                        // In the catch block, AttachementUrl is opened even for documents, whose
                        // download URL came from Subject.
                        obj.IsDownload = false;
                        obj.LoadingIcon = "";
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        Device.OpenUri(new System.Uri(obj.AttachementUrl));
                    }
                }
                else
                {
                    // The attachment is already local, so it is shown without any network access.
                    if (obj.FileType == "Documents")
                    {
                        DependencyService.Get<IDocumentView>().DocumentView(obj.Subject, obj.Subject, "");
                    }
                    else
                    {
                        Show_Photo(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Show_Photo is async void, so callers continue without waiting for it to finish. It
        /// publishes the image through static Constants fields that the photo pages read, so those
        /// fields must be set before a page is pushed or the native viewer is started.
        /// </summary>
        private async void Show_Photo(MessageViewModel obj)
        {
            // A remote address is downloaded first. DownloadPhoto returns "" when it opened a
            // document, saved nothing, or failed, and in those cases nothing more is shown.
            if (obj.AttachementUrl.StartsWith("http"))
            {
                obj.AttachementUrl = await DownloadPhoto(obj);
                if (obj.AttachementUrl == "")
                    return;
            }

            // PhotosHWList is replaced with a new list rather than appended to, so pictures from
            // earlier taps are not carried over.
            Constants.PhotosHomeWork = true;

            Constants.PhotosHWList = new List<PhotoGallery>();

            Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = obj.AttachementUrl });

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
                        (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as Syncfusion.XForms.Border.SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
                    }
                }
                else
                {
                    (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as Syncfusion.XForms.Border.SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
                }
            }
            else
            {
                // PreviewImage must be set before PhotoViewPage is pushed, because that page is
                // given no arguments.
                Constants.PreviewImage = obj.AttachementUrl;

                // On Android, the native viewer gets the path directly. Elsewhere, the hosting
                // page is found by walking a fixed chain of Parent casts from the card up to the
                // ContentPage. Each "as" yields null if the visual tree has a different shape.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                }
                else
                {
                    (((((((((((View as SfCardView).Parent as ListViewItem).Parent as VisualContainer).Parent as ExtendedScrollView).Parent as SfListView).Parent as ScrollView).Parent as Grid).Parent as Grid).Parent as Syncfusion.XForms.Border.SfBorder).Parent as Grid).Parent as ContentPage).Navigation.PushAsync(new PhotoViewPage());
                }
            }
        }

        /// <summary>
        /// DownloadPhoto repeats Photo_Tapped's download steps. It returns the local path for an
        /// image, and "" for a document (which it opens itself), for a failed save, or after an
        /// error.
        /// </summary>
        private async System.Threading.Tasks.Task<string> DownloadPhoto(MessageViewModel obj)
        {
            try
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
                using (var client = new HttpClient())
                {
                    var path = obj.AttachementUrl.Replace("]thumb", "]");

                    if (obj.FileType == "Documents")
                    {
                        path = obj.Subject;
                    }

                    string filenameFull = path.Substring(path.LastIndexOf('/') + 1);

                    string localPath1 = DependencyService.Get<IPicture_Details>().FileExistsToDisk(obj.FileType, filenameFull);

                    if (path.Substring(path.Length - 5).Contains(".") == false)
                    {
                        localPath1 = "";
                        filenameFull = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + obj.Extension;
                    }

                    // A cached copy is returned, or opened if it is a document, without any
                    // network request.
                    if (localPath1 != "")
                    {
                        var o = App.Database.Get_eCommunicationById(obj.Id);
                        if (o != null)
                        {
                            o.content_url_local = localPath1;
                            o.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(o);
                        }

                        if (obj.FileType == "Documents")
                        {
                            obj.Subject = localPath1;
                            DependencyService.Get<IDocumentView>().DocumentView(localPath1, localPath1, "");
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            // Returning "" for a document tells Show_Photo not to treat the
                            // document as a photo.
                            return "";
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            return localPath1;
                        }
                    }

                    byte[] byteData;

                    // A failed request or a non-success status throws into the catch block, which
                    // then returns "".
                    using (var response = await client.GetAsync(path, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        byteData = await response.Content.ReadAsByteArrayAsync();
                    }

                    // The file is saved under filenameFull, which is either taken from the URL or
                    // generated from the timestamp above.
                    var localPath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(byteData, obj.Extension, obj.FileType, filenameFull);

                    if (localPath != null)
                    {
                        var o = App.Database.Get_eCommunicationById(obj.Id);
                        if (o != null)
                        {
                            o.content_url_local = localPath;
                            o.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(o);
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
                            obj.Subject = localPath;
                            DependencyService.Get<IDocumentView>().DocumentView(localPath, localPath, "");
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            return "";
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                            return localPath;
                        }
                    }
                }
                // This point is reached only when SaveFileToDisk returned null, so the overlay is
                // hidden and "" returned.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                return "";
            }
            catch (Exception)
            {
                // In the catch block, the flags are reset and the original URL is opened outside
                // the app before "" is returned.
                obj.IsDownload = false;
                obj.LoadingIcon = "";
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                Device.OpenUri(new System.Uri(obj.AttachementUrl));
                return "";
            }
            
        }
    }
}
