/*
 * Shows an incoming message as a list cell and handles taps on its image or video area. A tap runs
 * DownloadClick, which branches on the bound MessageViewModel's DownloadIcon, HideVideoSymbol,
 * IsDownload and FileType. Depending on these it opens the item through IDocumentView, downloads
 * the attachment over HTTP and saves it through IPicture_Details, or shows an image in a photo
 * viewer. Whenever a file is found on disk or newly saved, the matching eCommunication row in
 * App.Database gets the local path and is marked read, and the view model leaves its downloading
 * state. The delete button finds the enclosing CommunicationPreviewPage and asks it to remove the
 * message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Acr.UserDialogs;
using FFImageLoading;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Syncfusion.SfRotator.XForms;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingViewNew : ViewCell
    {
        public IncomingViewNew()
        {
            InitializeComponent();

            // A single recognizer is shared by both controls, so a tap on either the image or the
            // video area runs the same DownloadClick logic.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => {
                // handle the tap
                DownloadClick();
            };


            this.ImageCtrl.GestureRecognizers.Add(tapGestureRecognizer);
            this.VideoCtrl.GestureRecognizers.Add(tapGestureRecognizer);


            // This block takes effect only if a MessageViewModel is already the binding context
            // when the cell is constructed. It uses the same icon and flag checks as DownloadClick
            // to pick a loading placeholder.
            var viewModel = this.BindingContext as MessageViewModel;

            if (viewModel != null)
            {

                if (viewModel.DownloadIcon == "videoplay.png" && viewModel.HideVideoSymbol)
                {
                    this.ImageCtrl.LoadingPlaceholder = new FileImageSource { File = "" };
                }
                else if (viewModel.DownloadIcon == "download.png" && viewModel.HideVideoSymbol && viewModel.IsDownload == false)
                {
                    this.ImageCtrl.LoadingPlaceholder = new FileImageSource { File = "" };

                }
            }
        }

        /// <summary>
        /// Reads the view model at tap time rather than in the constructor, because list cells are
        /// reused and their binding context changes. Runs as async void, so the caller does not
        /// wait for the download to finish.
        /// </summary>
        private async void DownloadClick()
        {
            var viewModel = this.BindingContext as MessageViewModel;

            if (viewModel != null)
            {

                // In the video-play state the attachment is treated as already available. The
                // database row records the attachment URL as its local path and is marked read
                // before the viewer opens.
                if (viewModel.DownloadIcon == "videoplay.png" && viewModel.HideVideoSymbol)
                {
                    var geteComm = App.Database.Get_eCommunicationById(viewModel.Id);

                    if (geteComm != null)
                    {
                        geteComm.content_url_local = viewModel.AttachementUrl;
                        geteComm.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(geteComm);
                    }

                    DependencyService.Get<IDocumentView>().DocumentView(viewModel.Subject, viewModel.Subject, "");
                }
                else if (viewModel.DownloadIcon == "download.png" && viewModel.HideVideoSymbol)
                {
                    // IsDownload true means the attachment has not been fetched yet. False means
                    // it is local, and the document or image branches further down handle it.
                    if (viewModel.IsDownload == true)
                    {
                        try
                        {
                            // The loading overlay stays up until one of the HideLoading calls: the
                            // image early return, the end of the try block, or the catch block.
                            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                            using (HttpClient client = new HttpClient())
                            {
                                string myString = viewModel.AttachementUrl;
                                // Removes a thumbnail marker so the full file is requested. For
                                // example, "x]thumb/a.jpg" becomes "x]/a.jpg". Documents ignore
                                // this and use Subject as their path.
                                string trimmedString = myString.Replace("]thumb", "]");
                                if (viewModel.FileType == "Documents")
                                {
                                    trimmedString = viewModel.Subject;
                                }

                                // Takes the text after the last '/'. If there is no slash,
                                // LastIndexOf gives -1, so the whole string becomes the file name.
                                var fileName = trimmedString.Substring(trimmedString.LastIndexOf('/') + 1);

                                // A non-empty result is read as the path of a copy already saved
                                // under this FileType and name.
                                var checkFile = DependencyService.Get<IPicture_Details>().FileExistsToDisk(viewModel.FileType, fileName);
                                //check if file is downloaded
                                if (!trimmedString.Substring(trimmedString.Length - 5).Contains("."))
                                {
                                    checkFile = "";
                                    // The generated name is "f", then 17 digits of timestamp (the
                                    // hh part is a 12-hour clock), then the view model's
                                    // Extension, for example "f" + 17 digits + ".pdf".
                                    fileName = $"f{DateTime.Now.ToString("yyyyMMddhhmmssfff")}{viewModel.Extension}";
                                }

                                // The file is already on disk, so there is no network call. Only
                                // the database row and the view model are pointed at the existing
                                // copy.
                                if (checkFile != "")
                                {

                                    var geteComm = App.Database.Get_eCommunicationById(viewModel.Id);

                                    if (geteComm != null)
                                    {
                                        geteComm.content_url_local = checkFile;
                                        geteComm.isRead = "Y";
                                        App.Database.Modify_eCommunication_Read(geteComm);
                                    }

                                    if (viewModel.FileType == "Documents")
                                    {
                                        // For documents the local path replaces Subject, because
                                        // Subject is what DocumentView and the non-downloading
                                        // document branch open.
                                        viewModel.Subject = checkFile;
                                        DependencyService.Get<IDocumentView>().DocumentView(checkFile, checkFile, "");
                                    }
                                    else {
                                        viewModel.AttachementUrl = checkFile;
                                    }

                                    this.VideoCtrl.IsVisible = false;
                                    viewModel.IsDownload = false;
                                    viewModel.LoadingIcon = "";
                                }
                                else
                                {
                                    var bytesDownload = default(byte[]);
                                    // ResponseHeadersRead returns once headers arrive. The body is
                                    // then read fully into memory by ReadAsByteArrayAsync.
                                    using (var response = await client.GetAsync(trimmedString, HttpCompletionOption.ResponseHeadersRead))
                                    {
                                        // A non-success status throws here. The catch block then
                                        // clears the downloading state without saving anything.
                                        response.EnsureSuccessStatusCode();
                                        bytesDownload = await response.Content.ReadAsByteArrayAsync();
                                    }

                                    var fileLocation = DependencyService.Get<IPicture_Details>().SaveFileToDisk(bytesDownload, viewModel.Extension, viewModel.FileType, fileName);

                                    // If saving returns null, the row and view model are left
                                    // unchanged and only the overlay is hidden at the end of the
                                    // try block.
                                    if (fileLocation != null)
                                    {
                                        var geteComm = App.Database.Get_eCommunicationById(viewModel.Id);

                                        // The UI state is reset on both branches, so the cell
                                        // leaves its downloading look even when no database row
                                        // matches the Id.
                                        if (geteComm != null)
                                        {
                                            geteComm.content_url_local = fileLocation;
                                            geteComm.isRead = "Y";
                                            App.Database.Modify_eCommunication_Read(geteComm);

                                            this.VideoCtrl.IsVisible = false;
                                            viewModel.IsDownload = false;
                                            viewModel.LoadingIcon = "";
                                        }
                                        else
                                        {
                                            this.VideoCtrl.IsVisible = false;
                                            viewModel.IsDownload = false;
                                            viewModel.LoadingIcon = "";
                                        }

                                        if (viewModel.FileType == "Documents")
                                        {
                                            viewModel.Subject = fileLocation;
                                            DependencyService.Get<IDocumentView>().DocumentView(fileLocation, fileLocation, "");
                                        }
                                        else {
                                            // Images return early after hiding the overlay
                                            // themselves. Documents fall through to the
                                            // HideLoading call after the using block.
                                            viewModel.AttachementUrl = fileLocation;
                                            UserDialogs.Instance.HideLoading();
                                            return;
                                        }
                                    }

                                }
                            }
                            UserDialogs.Instance.HideLoading();
                        }
                        catch (Exception e)
                        {
                            // Any failure (URL handling, HTTP, saving) gives up quietly. The cell
                            // is marked as no longer downloading and the overlay is hidden, with
                            // no message to the user.
                            this.VideoCtrl.IsVisible = false;
                            viewModel.IsDownload = false;
                            viewModel.LoadingIcon = "";

                            UserDialogs.Instance.HideLoading();
                        }
                    }
                    else if (viewModel.FileType == "Documents")
                    {
                        DependencyService.Get<IDocumentView>().DocumentView(viewModel.Subject, viewModel.Subject, "");
                        return;
                    }
                    else {
                        // The photo pages draw on shared static state in Constants, so it is reset
                        // and filled here before any navigation.
                        Constants.PhotosHomeWork = true;
                        Constants.PhotosHWList = new List<PhotoGallery>();
                        Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = viewModel.AttachementUrl });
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
                                    // Reads the major number from the version string, for example
                                    // "7.1" gives 7, which is at least 5. A non-numeric major part
                                    // makes Convert.ToInt32 throw.
                                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                                    {
                                        ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                                    }
                                    else
                                    {
                                        ((Parent as ListView).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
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
                            // The single image URL is stored in Constants.PreviewImage. On Android
                            // it goes to the native viewer; other platforms navigate the master
                            // page to PhotoViewPage.
                            Constants.PreviewImage = viewModel.AttachementUrl;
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

        private void DeleteCtrl_Clicked(object sender, EventArgs e)
        {
            // Climbs the visual tree from the cell to the first CommunicationPreviewPage. This
            // relies on the cell being hosted inside such a page. Both CommunicationId and the
            // message Id are passed on for the deletion.
            var viewModel = this.BindingContext as MessageViewModel;
            if (viewModel != null)
            {
                Element page = Parent;
                while (!(page is CommunicationPreviewPage))
                    page = page.Parent;
                ((CommunicationPreviewPage)page).DeleteItem(viewModel.CommunicationId, viewModel.Id);
            }
        }
    }
}
