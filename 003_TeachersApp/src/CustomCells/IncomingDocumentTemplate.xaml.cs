/*
 * Handles taps on the photo in an incoming message cell by opening the message's attachment,
 * either directly or after saving it to the device. The tap handler reads the tapped image's
 * MessageViewModel; a Subject ending in "pdf" goes straight to the PDF page, and otherwise the
 * IsDownload flag decides between opening the current value and fetching or reusing a local copy.
 * A saved file's path is written to the stored message record, which is marked read, and to the
 * view model, whose cleared flags send later taps down the direct-open branch. Documents open in
 * the PDF page or the platform document viewer, and other files go to Show_Photo, which passes the
 * image through shared Constants fields to a viewer.
 */
using Acr.UserDialogs;
using Syncfusion.XForms.Cards;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using TeachersApp.CustomCells;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingDocumentTemplate : ViewCell
    {
        public IncomingDocumentTemplate()
        {
            InitializeComponent();


            // The recognizer is attached after InitializeComponent, because imagePhoto is only
            // assigned once the XAML has loaded.
            var tapGestureRecognizerImg = new TapGestureRecognizer();
            tapGestureRecognizerImg.Tapped += Photo_Tapped;
            imagePhoto.GestureRecognizers.Add(tapGestureRecognizerImg);

        }
        private async void Photo_Tapped(object sender, EventArgs e)
        {
            // The view model comes from the tapped Image's BindingContext; a context of another
            // type gives null and the tap is ignored.
            MessageViewModel _data = (sender as Image).BindingContext as MessageViewModel;
            if (_data != null)
            {
                // This check runs before IsDownload, so a PDF Subject opens without any download
                // step; ToLower makes it case-insensitive, so "Report.PDF" matches.
                if(_data.Subject.ToLower().EndsWith("pdf"))
                {
                    Constants.PdfUrl = _data.Subject;
                    // Climbs ten Parent levels from the card view to reach the hosting
                    // ContentPage, so this depends on the cell's exact nesting in the page layout;
                    // a different depth makes the cast give null.
                    var parentPage = ((Element)this.View as Syncfusion.XForms.Cards.SfCardView).Parent.Parent.Parent.Parent
                           .Parent.Parent.Parent.Parent.Parent.Parent as ContentPage;

                    var newPage = new CommunicationPdfPage(_data.Subject);
                    parentPage.Navigation.PushAsync(newPage);
                }
                else if (_data.IsDownload)/// if file is not downloaded
                {
                    try
                    {
                        // The overlay is hidden on every exit from this branch: the early return
                        // for an existing file, a failed response, success, the fall-through at
                        // the end and the catch.
                        UserDialogs.Instance.ShowLoading("Loading", MaskType.Clear);
                        using (var client = new HttpClient())
                        {
                            // For non-documents the local name is derived from the attachment URL
                            // with "]thumb" reduced to "]"; for Documents the Subject is used,
                            // since it is also the download address.
                            string isremoveExtension = _data.AttachementUrl.Replace("]thumb", "]");
                            if (_data.FileType == "Documents")
                            {
                                isremoveExtension = _data.Subject;
                            }
                            // Everything after the last '/' becomes the file name, e.g.
                            // ".../files/report.xls" gives "report.xls"; with no '/' LastIndexOf
                            // returns -1 and the whole string is kept.
                            string fileName = isremoveExtension.Substring(isremoveExtension.LastIndexOf('/') + 1);
                            // Gives the local path of a copy already saved under this FileType and
                            // name, or an empty string when there is none.
                            var isFileExists = DependencyService.Get<IPicture_Details>().FileExistsToDisk(_data.FileType, fileName);

                            // Looks for a dot in the last five characters: "o.jpg" from
                            // "photo.jpg" passes, while ".../12345" does not; a string shorter
                            // than five characters throws and ends in the catch below.
                            if (!isremoveExtension.Substring(isremoveExtension.Length - 5).Contains("."))
                            {
                                //means file name does not have any type of extension like jpg,png,xls
                                isFileExists = "";
                                // The generated name, "f" plus a timestamp plus Extension, cannot
                                // match an earlier file, which is why isFileExists is cleared to
                                // force a download.
                                fileName = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + _data.Extension;
                            }
                            if (isFileExists != "")// if file is  already downloaded
                            {
                                // Stores the local path in the message record and marks it read,
                                // the same update done after a fresh download.
                                var dataEntry = App.Database.Get_eCommunicationById(_data.Id);
                                if (dataEntry != null)
                                {
                                    dataEntry.content_url_local = isFileExists;
                                    dataEntry.isRead = "Y";
                                    App.Database.Modify_eCommunication_Read(dataEntry);
                                }

                                if (_data.FileType == "Documents")
                                {
                                    // Replacing Subject with the local path makes later taps open
                                    // the file from disk.
                                    _data.Subject = isFileExists;
                                    if(_data.Subject.ToLower().EndsWith("pdf"))
                                    {
                                        var parentPage = ((Element)this.View as Syncfusion.XForms.Cards.SfCardView).Parent.Parent.Parent.Parent
                                .Parent.Parent.Parent.Parent.Parent.Parent as ContentPage;

                                        var newPage = new CommunicationPdfPage(isFileExists);
                                        parentPage.Navigation.PushAsync(newPage);
                                    }
                                    else
                                    {
                                        DependencyService.Get<IDocumentView>().DocumentView(isFileExists, isFileExists, "");
                                    }
                                }
                                else
                                {
                                    _data.AttachementUrl = isFileExists;
                                    Show_Photo(_data);
                                }

                                // Clearing IsDownload and LoadingIcon moves later taps to the
                                // final else branch, which opens the stored path as it stands.
                                _data.IsDownload = false;
                                _data.LoadingIcon = "";
                                UserDialogs.Instance.HideLoading();
                                return;
                            }
                            // The download address uses the same rule as the file name above.
                            string uriFinalString = _data.AttachementUrl.Replace("]thumb", "]");
                            if (_data.FileType == "Documents")
                            {
                                uriFinalString = _data.Subject;
                            }
                            // ResponseHeadersRead returns once headers arrive, so the status is
                            // checked before the body is read whole into memory.
                            using (HttpResponseMessage response = await client.GetAsync(uriFinalString, HttpCompletionOption.ResponseHeadersRead))
                            {
                                // A failed status leaves IsDownload set, so the next tap tries the
                                // download again.
                                if (!response.IsSuccessStatusCode)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    return;
                                }
                                byte[] mybyte = await response.Content.ReadAsByteArrayAsync();
                                // Saves the bytes under the chosen file name and returns the saved
                                // path.
                                string Imagepath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(mybyte, _data.Extension, _data.FileType, fileName);

                                // A null path skips all updates and falls through to hide the
                                // overlay, leaving IsDownload set for a retry.
                                if (Imagepath != null)
                                {
                                    var datab = App.Database.Get_eCommunicationById(_data.Id);
                                    // The flags are cleared whether or not a stored record exists,
                                    // so the view model alone decides the next tap's branch.
                                    if (datab != null)
                                    {
                                        datab.content_url_local = Imagepath;
                                        datab.isRead = "Y";
                                        App.Database.Modify_eCommunication_Read(datab);
                                        _data.IsDownload = false;
                                        _data.LoadingIcon = "";
                                    }
                                    else
                                    {
                                        _data.IsDownload = false;
                                        _data.LoadingIcon = "";
                                    }

                                    if (_data.FileType == "Documents")
                                    {
                                        _data.Subject = Imagepath;
                                        if(_data.Subject.ToLower().EndsWith("pdf"))
                                        {
                                            var parentPage = ((Element)this.View as Syncfusion.XForms.Cards.SfCardView).Parent.Parent.Parent.Parent
                            .Parent.Parent.Parent.Parent.Parent.Parent as ContentPage;

                                            var newPage = new CommunicationPdfPage(Imagepath);
                                            parentPage.Navigation.PushAsync(newPage);
                                        }
                                        else
                                        {
                                            DependencyService.Get<IDocumentView>().DocumentView(Imagepath, Imagepath, "");
                                        }
                                        UserDialogs.Instance.HideLoading();
                                    }
                                    else
                                    {
                                        _data.AttachementUrl = Imagepath;

                                        UserDialogs.Instance.HideLoading();
                                        Show_Photo(_data);
                                    }
                                    return;
                                }
                            }
                        }

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception)
                    {
                        // Any failure clears the flags too, so the next tap takes the direct-open
                        // branch with AttachementUrl or Subject unchanged.
                        _data.IsDownload = false;
                        _data.LoadingIcon = "";
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    // Reached when IsDownload is false; Subject or AttachementUrl is opened as it
                    // stands, either a local path written by an earlier tap or the value left
                    // after a failed download.
                    UserDialogs.Instance.ShowLoading("Loading", MaskType.Clear);
                    if (_data.FileType == "Documents")
                    {
                        if(_data.Subject.ToLower().EndsWith("pdf"))
                        {
                            var parentPage = ((Element)this.View as Syncfusion.XForms.Cards.SfCardView).Parent.Parent.Parent.Parent
                        .Parent.Parent.Parent.Parent.Parent.Parent as ContentPage;

                            var newPage = new CommunicationPdfPage(_data.Subject);
                            parentPage.Navigation.PushAsync(newPage);
                        }
                        else
                        {
                            // Non-PDF documents go to the platform IDocumentView service, with the
                            // path as both its first and second argument.
                            DependencyService.Get<IDocumentView>().DocumentView(_data.Subject, _data.Subject, "");
                        }
                    }
                    else
                    {
                        Show_Photo(_data);
                    }
                    UserDialogs.Instance.HideLoading();
                }
            }
        }
        /// <summary>
        /// Opens one image by placing it in static Constants fields, since the viewer pages are
        /// created without arguments.
        /// </summary>
        private void Show_Photo(MessageViewModel obj)
        {
            Constants.PhotosHomeWork = true;

            // The list is replaced on each call, so it holds only this attachment.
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
                        int version = Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]);

                        if (version >= 5)//For  Android Native Class and Activity
                        {
                            (Xamarin.Forms.Application.Current.MainPage as eMasterPage).NavigateTo(new PhotosPage());
                        }
                        else
                        {
                            //getting Parent page
                            var parentPage = 
                                ((this.Parent as Xamarin.Forms.ListView).Parent as Xamarin.Forms.ContentPage)
                                .Navigation.PushAsync(new PhotosPage());
                        }
                    }
                }
                else
                {
                    (Xamarin.Forms.Application.Current.MainPage as eMasterPage).NavigateTo(new PhotosPage());
                }
            }
            else
            {
                // PreviewImage is set before navigation because PhotoViewPage receives no
                // argument.
                Constants.PreviewImage = obj.AttachementUrl;
                // GetDevice returning "Android" selects the native photo viewer, and every other
                // value navigates through the eMasterPage main page.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                }
                else
                {
                    (Xamarin.Forms.Application.Current.MainPage as eMasterPage).NavigateTo(new PhotoViewPage());
                }
            }
        }  

    }
}
