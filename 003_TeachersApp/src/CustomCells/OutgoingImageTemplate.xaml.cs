/*
 * A chat-list cell for an outgoing image or document message that opens the attachment when its
 * photo is tapped, downloading it first if needed. The constructor attaches a tap recognizer, and
 * Photo_Tapped reads the MessageViewModel bound to the tapped image. It first looks for an
 * existing local copy, and otherwise fetches the file over HTTP and saves it to disk. Either way
 * it stores the local path in the database row and the view model. Documents then go to the
 * platform document viewer, while images go through Show_Photo, which puts the path in static
 * Constants fields before opening a native Android viewer or a page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using TeachersApp.Models;

namespace TeachersApp.CustomCells
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutgoingImageTemplate : ViewCell
    {
        public OutgoingImageTemplate()
        {
            // The recognizer is attached after InitializeComponent, because imagePhoto only exists
            // once the XAML has loaded.
            InitializeComponent();
            var photoGestureRecognizer = new TapGestureRecognizer();
            photoGestureRecognizer.Tapped += Photo_Tapped;
            imagePhoto.GestureRecognizers.Add(photoGestureRecognizer);
        }

        async void Photo_Tapped(object sender, EventArgs e)
        {
            // When the binding context is not a MessageViewModel the tap does nothing.
            var obj = (sender as Image).BindingContext as MessageViewModel;
            if (obj != null)
            {
                // IsDownload marks a message whose file has no recorded local copy yet; otherwise
                // the path already held in Subject or AttachementUrl is opened directly.
                if (obj.IsDownload)
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                        using (var client = new HttpClient())
                        {
                            // Drops "thumb" after a closing bracket so the full file is requested,
                            // for example "x]thumbpic.jpg" becomes "x]pic.jpg".
                            var url = obj.AttachementUrl.Replace("]thumb", "]");
                            if (obj.FileType == "Documents")
                            {
                                // For documents the URL comes from Subject instead of the
                                // attachment URL.
                                url = obj.Subject;
                            }
                            // Takes the text after the last slash; with no slash LastIndexOf gives
                            // -1, so the whole URL is used.
                            var filename = url.Substring(url.LastIndexOf('/') + 1);
                            // The result is compared with the empty string below, so any non-empty
                            // path counts as an existing local copy.
                            string filepath = DependencyService.Get<IPicture_Details>().FileExistsToDisk(obj.FileType, filename);
                            // A URL with no dot in its last five characters has no usable file
                            // name, so the local lookup is dropped and a name such as "f" plus a
                            // 17-digit timestamp plus Extension is generated, which forces a
                            // download. A URL shorter than five characters throws here and ends in
                            // the catch.
                            if (url.Substring(url.Length - 5).Contains(".") == false)
                            {
                                filepath = "";
                                filename = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + obj.Extension;
                            }
                            if (filepath != "")
                            {
                                // Recording the local path and read flag in the database row, then
                                // clearing IsDownload, lets later taps open the file without
                                // downloading it again.
                                var existsMsg = App.Database.Get_eCommunicationById(obj.Id);
                                if (existsMsg != null)
                                {
                                    existsMsg.content_url_local = filepath;
                                    existsMsg.isRead = "Y";
                                    App.Database.Modify_eCommunication_Read(existsMsg);
                                }
                                if (obj.FileType == "Documents")
                                {
                                    obj.Subject = filepath;
                                    DependencyService.Get<IDocumentView>().DocumentView(filepath, filepath, "");
                                }
                                else
                                {
                                    obj.AttachementUrl = filepath;
                                    Show_Photo(obj);
                                }
                                obj.IsDownload = false;
                                obj.LoadingIcon = "";
                            }
                            else
                            {
                                byte[] file;
                                using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                                {
                                    // A non-success status throws here and is handled by the
                                    // catch, which also hides the loading dialog.
                                    response.EnsureSuccessStatusCode();
                                    file = await response.Content.ReadAsByteArrayAsync();
                                }
                                var path = DependencyService.Get<IPicture_Details>().SaveFileToDisk(file, obj.Extension, obj.FileType, filename);
                                // When SaveFileToDisk returns null, nothing is shown and
                                // IsDownload stays true, so the next tap tries the download again.
                                if (path != null)
                                {
                                    var existsMsg = App.Database.Get_eCommunicationById(obj.Id);
                                    if (existsMsg != null)
                                    {
                                        existsMsg.content_url_local = path;
                                        existsMsg.isRead = "Y";
                                        App.Database.Modify_eCommunication_Read(existsMsg);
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
                                        obj.Subject = path;
                                        DependencyService.Get<IDocumentView>().DocumentView(path, path, "");
                                    }
                                    else
                                    {
                                        obj.AttachementUrl = path;
                                        // The dialog is hidden before the photo opens, and the
                                        // return skips the HideLoading call after the using block.
                                        UserDialogs.Instance.HideLoading();
                                        Show_Photo(obj);
                                        return;
                                    }
                                }
                            }
                        }
                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception)
                    {
                        // Any failure clears IsDownload, so the next tap takes the non-download
                        // branch with whatever path the view model holds.
                        obj.IsDownload = false;
                        obj.LoadingIcon = "";
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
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
        /// The path travels to the viewer through static Constants fields rather than as an
        /// argument. Because exactly one entry is added, the count is one and the preview branch is
        /// the one taken.
        /// </summary>
        private void Show_Photo(MessageViewModel obj)
        {
            Constants.PhotosHomeWork = true;
            Constants.PhotosHWList = new List<PhotoGallery>();
            Constants.PhotosHWList.Add(new PhotoGallery() { Path_Small = obj.AttachementUrl });
            if (Constants.PhotosHWList.Count > 1)
            {
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Constants.PhotosHWList.Count > 0)
                    {
                        DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PhotosHWList[0].Path_Small);

                    }
                    else if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    {
                        ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                    }
                    else
                    {
                        ((Parent as Xamarin.Forms.ListView).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
                    }
                }
                else
                    ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
            }
            else
            {
                // On Android the path goes straight to the native photo viewer, while other
                // platforms navigate the master page to PhotoViewPage.
                Constants.PreviewImage = obj.AttachementUrl;
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                }
                else
                    ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotoViewPage());
            }
        }
    }
}
