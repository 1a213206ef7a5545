/*
 * Shows the message thread for one category and the selected student and, when the category allows
 * two-way communication, lets the user send text, a camera photo, gallery photos, a video link or
 * a document. GetStudentList loads the last two months of messages from the server and copies each
 * row into a local record. It hands each record to AddRecord, which builds one list item in
 * mpvm.Messages, the collection the list view is bound to. Every send action first fills
 * AttachmentList and then calls SaveCommunication, which numbers the items, posts them and, only
 * on a success result, inserts the new preview at the top of the list. Category, student and user
 * data come from the static Constants, and the static token source is shared by all instances to
 * stop the polling loop in timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using TeachersApp.Models;

using Acr.UserDialogs;

using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.Media;
using Plugin.Media.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationView2WayPage : ContentPage
    {
        /// <summary>
        /// Static, so every instance of this page shares one source. timer replaces it each time it
        /// starts, and getToken hands it out so other code can cancel the polling loop. It is null
        /// until timer has run at least once.
        /// </summary>
        private static CancellationTokenSource CancellationToken { get; set; }
        /// <summary>
        /// Returns the shared source as it stands right now: null before timer has run, and the
        /// most recent source once timer has been started more than once.
        /// </summary>
        public CancellationTokenSource getToken()
        {
            return CancellationToken;
        }
        /// <summary>
        /// Owner of the Messages collection that MessagesListView shows. GetStudentList replaces
        /// the collection on each load instead of clearing it, so ItemsSource must be assigned
        /// again after every reload, as both GetStudentList and timer do.
        /// </summary>
        MainPageViewModel mpvm = new MainPageViewModel();
        /// <summary>
        /// Buffer used only by the gallery path. PhotosButton_Clicked fills it with one preview per
        /// picked photo, and after a success result SaveCommunication, when called with a null view
        /// model, moves these previews into the list and starts a new empty buffer.
        /// </summary>
        List<MessageViewModel> mvlist = new List<MessageViewModel>();
        /// <summary>
        /// Items for the next send. Each send action replaces it with a fresh list before calling
        /// SaveCommunication, which renumbers and edits these same objects in place before posting
        /// them, so their slno and description can differ from what the sender set.
        /// </summary>
        List<eCommunications_Trans> AttachmentList = new List<eCommunications_Trans>();
        /// <summary>
        /// Holds the request built by SaveCommunication and, once the call returns, the object sent
        /// back by the server, whose result string alone decides whether the send counts as a
        /// success.
        /// </summary>
        eCommunications CommunicationRecord = new eCommunications();
        /// <summary>
        /// Sets the titles, starts the first load and, only for categories with two-way
        /// communication, enables the input bar, its buttons and pull-to-refresh.
        /// Constants.CategoryId must be set before the page is created, since the category number,
        /// the title and the two-way check all read it.
        /// </summary>
        public CommunicationView2WayPage()
        {
            InitializeComponent();
            // CategoryNo is derived from CategoryId here, so any code that reads
            // Constants.CategoryNo afterwards sees the value for this page's category.
            Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
            // Category id 0 is handled as the school-wide thread and titled with the school name;
            // any other id uses the category title. The same text goes on the page Title and on
            // TitleLabel, and SaveCommunication later sends this.Title as the record title, so the
            // title doubles as data.
            if (Constants.CategoryId == 0)
            {
                this.Title = Constants.SchoolName;
                TitleLabel.Text = Constants.SchoolName;
            }
            else
            {
                this.Title = Constants.CategoryTitle;
                TitleLabel.Text = Constants.CategoryTitle;
            }
            // Items are drawn through a template selector instead of one fixed template, so the
            // view model flags set further down decide how each row looks.
            MessagesListView.ItemTemplate = new CustomCells.MessageDataTemplateSelector();
            // GetStudentList is async void, so the constructor does not wait for it: the page
            // finishes building while the server call is still running, and the list fills when
            // the call comes back.
            this.GetStudentList();
            // When this check is false the input layout keeps the visibility given in the XAML and
            // no tap handlers or refresh command are attached, so the page only shows the thread
            // for that category.
            if (Constants.GetCategoryTwoWayComm(Constants.CategoryId))
            {
                TwoWayLayout.IsVisible = true;
                // The editor starts with the hint text in gray. Every sender compares against this
                // exact string, and the Focused and Unfocused handlers swap it in and out, so
                // changing the hint means changing each of those comparisons as well.
                this.DescriptionEntry.Text = "Type Here";
                this.DescriptionEntry.TextColor = Color.Gray;
                // The buttons are plain views with tap recognizers rather than Button clicks; each
                // lambda drops the sender and event arguments and forwards to a handler that takes
                // none.
                var nextButton = new TapGestureRecognizer();
                nextButton.Tapped += (sender, e) => {
                    this.OnNextButtonClicked();
                };
                NextButton.GestureRecognizers.Add(nextButton);
                var cameraButton = new TapGestureRecognizer();
                cameraButton.Tapped += (sender, e) => {
                    this.CameraButton_Clicked();
                };
                CameraButton.GestureRecognizers.Add(cameraButton);
                var galleryButton = new TapGestureRecognizer();
                galleryButton.Tapped += (sender, e) => {
                    this.PhotosButton_Clicked();
                };
                PhotosButton.GestureRecognizers.Add(galleryButton);
                var videoButton = new TapGestureRecognizer();
                videoButton.Tapped += (sender, e) => {
                    this.VideoButton_Clicked();
                };
                VideoButton.GestureRecognizers.Add(videoButton);
                var docButton = new TapGestureRecognizer();
                docButton.Tapped += (sender, e) => {
                    this.DocumentButton_Clicked();
                };
                // The view named AttachButton is wired to the document picker handler.
                AttachButton.GestureRecognizers.Add(docButton);
                
                // Pull-to-refresh reloads the whole thread. RefreshCommunications does not wait
                // for the load, so IsRefreshing is set back to false right after the load starts,
                // and the loading dialog shown by GetStudentList covers the time until the data
                // arrives.
                MessagesListView.RefreshCommand = new Command(() =>
                {
                    RefreshCommunications();
                    MessagesListView.IsRefreshing = false;
                });
            }
        }
        /// <summary>
        /// Lets the user pick a file and sends it as a single Document item with the editor text as
        /// its description. A file with any other extension is dropped without a message, and
        /// errors are shown in an Error alert.
        /// </summary>
        private async void DocumentButton_Clicked()
        {
            try
            {
                var file = await CrossFilePicker.Current.PickFile();
                if (file != null)
                {
                    // The name is lower-cased before the extension test, so a file named
                    // Report.PDF matches as .pdf, and the extension sent with the item is the
                    // lower-case .pdf as well.
                    string c_extn = (file.FileName.ToLower());
                    // Ten extensions are accepted: .doc, .docx, .mp3, .m4a, .wav, .pdf, .ppt,
                    // .pptx, .xls and .xlsx. The single '|' evaluates every EndsWith call, which
                    // gives the same true or false result as '||' would.
                    if (c_extn.EndsWith(".doc") | c_extn.EndsWith(".docx") | c_extn.EndsWith(".mp3") | c_extn.EndsWith(".m4a") | c_extn.EndsWith(".wav") | c_extn.EndsWith(".pdf") | c_extn.EndsWith(".ppt") | c_extn.EndsWith(".pptx") | c_extn.EndsWith(".xls") | c_extn.EndsWith(".xlsx"))
                    {
                        // An empty editor or the hint text gives a single space, so the description
                        // is never empty.
                        string _description = " ";
                        if (DescriptionEntry.Text != "" && DescriptionEntry.Text != "Type Here")
                        {
                            _description = DescriptionEntry.Text;
                        }
                        // The whole file goes as bytes read by the picker in one item numbered 1;
                        // content_url stays empty because the server receives the content itself
                        // rather than a link.
                        AttachmentList = new List<eCommunications_Trans>();
                        AttachmentList.Add(new eCommunications_Trans()
                        {
                            content_type = "Document",
                            content_url = "",
                            description = _description,
                            fileBytes = file.DataArray,
                            fileName = file.FileName,
                            slno = 1,
                            content_ext = Path.GetExtension(c_extn)
                        });
                        // The preview uses the file name as Subject and shows the extension
                        // without its dot, so .docx is shown as docx. It only appears in the list
                        // if SaveCommunication gets a success result back.
                        SaveCommunication(false, _description, new MessageViewModel
                        {
                            Subject = file.FileName,
                            IsIncoming = true,
                            MessagDateTime = DateTime.Now,
                            Text = _description,
                            Batch_Ref_Id = 0,
                            HideImg = true,
                            HideContent = false,
                            HideVideoSymbol = true,
                            DownloadIcon = "download.png",
                            AttachementUrl = Path.GetExtension(c_extn).Replace(".", ""),
                            BoxBackground = Constants.text_bg_color,
                            TextColor = Constants.text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = false,
                            Extension = Path.GetExtension(c_extn),
                            FileType = "Documents",
                            Id = 0,
                            LoadingIcon = ""
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // SaveCommunication is async void and not awaited, so this catch only sees errors
                // from the picker and from code that runs before SaveCommunication's first await.
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Takes one photo and sends it as a single Image item. It stops with an alert when the
        /// device has no camera or cannot take photos, and returns without a message when the user
        /// cancels, which leaves the file null.
        /// </summary>
        private async void CameraButton_Clicked()
        {
            try
            {
                // Initialize has to finish before the availability flags are read, otherwise they
                // may not reflect the device yet.
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await DisplayAlert("No Camera", ":( No camera available.", "OK");
                    return;
                }
                // Medium size and quality 90 are passed to the media plugin, which resizes and
                // compresses the stored photo before it is read back below.
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Medium,
                    CompressionQuality = 90
                });
                if (file == null)
                {
                    return;
                }
                // The photo stream is copied into memory so the whole image can be sent as one
                // byte array in fileBytes; the stored file itself stays on the device at
                // file.Path.
                MemoryStream ms = new MemoryStream();
                file.GetStream().CopyTo(ms);
                byte[] finalData = ms.ToArray();
                // The editor text, if any, goes into the attachment description, while the literal
                // word Camera is passed as SaveCommunication's description argument and as the
                // preview text.
                string _description = " ";
                if (DescriptionEntry.Text != "" && DescriptionEntry.Text != "Type Here")
                {
                    _description = DescriptionEntry.Text;
                }
                AttachmentList = new List<eCommunications_Trans>();
                AttachmentList.Add(new eCommunications_Trans()
                {
                    content_type = "Image",
                    description = _description,
                    content_url = file.Path,
                    fileBytes = finalData,
                    fileName = file.Path,
                    slno = 1,
                    content_ext = Path.GetExtension(file.Path)
                });
                // The preview points at the local file path, so the new photo can be shown at once
                // without fetching it back from the server.
                SaveCommunication(false, "Camera", new MessageViewModel
                {
                    Subject = _description,
                    IsIncoming = false,
                    MessagDateTime = DateTime.Now,
                    Text = "Camera",
                    Batch_Ref_Id = 0,
                    HideImg = true,
                    HideContent = false,
                    HideVideoSymbol = true,
                    DownloadIcon = "download.png",
                    AttachementUrl = file.Path,
                    BoxBackground = Constants.photo_bg_color,
                    TextColor = Constants.photo_text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = false,
                    Extension = Path.GetExtension(file.Path),
                    FileType = "Images",
                    Id = 0,
                    LoadingIcon = ""
                });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Opens the device gallery through a platform service and handles the picked photos when
        /// the app sends the ImagesSelected message. The handler is registered before the gallery
        /// opens so that a selection sent straight away is not missed.
        /// </summary>
        private async void PhotosButton_Clicked()
        {
            try
            {
                // The handler removes itself at its end, so each gallery visit leads to one send;
                // a visit that never sends the message leaves the handler registered until a later
                // selection arrives.
                MessagingCenter.Subscribe<App, List<PhotoFile>>(App.Current, "ImagesSelected", (s, images) =>
                {
                    AttachmentList = new List<eCommunications_Trans>();
                    int i = 1;
                    foreach (PhotoFile file in images)
                    {
                        // Photos whose path is already in the list are skipped, and slno only
                        // grows for those that are added. For picks A, B and A again, the list
                        // holds A as 1 and B as 2.
                        if (AttachmentList.Where(a => a.content_url == file.Path).Count() == 0)
                        {
                            byte[] finalData = file.Bytes;
                            string _description = " ";
                            // The editor text is read again for every photo, so all of them start
                            // with the same description; SaveCommunication later empties it on all
                            // but the first.
                            if (DescriptionEntry.Text != "" && DescriptionEntry.Text != "Type Here")
                            {
                                _description = DescriptionEntry.Text;
                            }
                            AttachmentList.Add(new eCommunications_Trans()
                            {
                                content_type = "Image",
                                description = _description,
                                content_url = file.Path,
                                fileBytes = finalData,
                                fileName = file.Path,
                                slno = i,
                                content_ext = Path.GetExtension(file.Path)
                            });
                            i++;
                        }
                    }
                    // One preview per attachment is buffered in mvlist, and the null view model
                    // passed next tells SaveCommunication to take these buffered previews instead
                    // of a single one. A message with no photos leaves AttachmentList empty and
                    // ends in the content-not-found alert.
                    foreach (eCommunications_Trans item in AttachmentList)
                    {
                        mvlist.Add(new MessageViewModel
                        {
                            Subject = item.description,
                            IsIncoming = false,
                            MessagDateTime = DateTime.Now,
                            Text = "Photo",
                            Batch_Ref_Id = 0,
                            HideImg = true,
                            HideContent = false,
                            HideVideoSymbol = true,
                            DownloadIcon = "download.png",
                            AttachementUrl = item.fileName,
                            BoxBackground = Constants.photo_bg_color,
                            TextColor = Constants.photo_text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = false,
                            Extension = item.content_ext,
                            FileType = "Images",
                            Id = 0,
                            LoadingIcon = ""
                        });
                    }
                    SaveCommunication(false, "Photo", null);
                    // Unsubscribing right after the send starts lets the next tap on the gallery
                    // button register a fresh handler.
                    MessagingCenter.Unsubscribe<App, List<PhotoFile>>(App.Current, "ImagesSelected");
                });
                // The await covers only opening the gallery; the chosen photos arrive later
                // through the message handler registered above.
                await DependencyService.Get<IMediaService>().OpenGallery();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Shows the video page modally and reacts to it closing through its Disappearing event;
        /// the push itself is not awaited.
        /// </summary>
        private void VideoButton_Clicked()
        {
            VideoNewPage pg = new VideoNewPage();
            pg.Disappearing += ModelPage_Disappearing;
            Navigation.PushModalAsync(pg);
        }
        /// <summary>
        /// Runs when the video page closes. Only a true Constants.PhotoTypeSaved makes it send
        /// Constants.VideoRecord as one item; the flag is reset at the end in both cases, so a
        /// later close without saving sends nothing.
        /// </summary>
        void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if (Constants.PhotoTypeSaved)
            {
                string _description = " ";
                if (DescriptionEntry.Text != "" && DescriptionEntry.Text != "Type Here")
                {
                    _description = DescriptionEntry.Text;
                }
                // slno is set on the shared record first and then copied into the new item, so the
                // sent item is numbered 1.
                Constants.VideoRecord.slno = 1;
                AttachmentList = new List<eCommunications_Trans>();
                // Only the link and the type are taken from the shared record; the item carries no
                // bytes, file name or extension, so the server receives the link, not a video
                // file.
                AttachmentList.Add(new eCommunications_Trans()
                {
                    content_url = Constants.VideoRecord.content_url,
                    content_type = Constants.VideoRecord.content_type,
                    slno = Constants.VideoRecord.slno,
                    description = _description,
                    content_ext = "",
                    fileBytes = new byte[] { },
                    fileName = ""
                });
                // The preview shows a YouTube thumbnail whose video id is the link with the
                // short-link prefix removed; a link with that prefix followed by abc gives a
                // thumbnail path ending in abc/mqdefault.jpg, while a link of any other form is
                // kept whole inside the path.
                SaveCommunication(false, _description, new MessageViewModel
                {
                    Subject = Constants.VideoRecord.content_url,
                    IsIncoming = false,
                    MessagDateTime = DateTime.Now,
                    Text = _description,
                    Batch_Ref_Id = 0,
                    HideImg = true,
                    HideContent = false,
                    HideVideoSymbol = true,
                    DownloadIcon = "videoplay.png",
                    AttachementUrl = "http://img.youtube.com/vi/" + Constants.VideoRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                    BoxBackground = Constants.video_bg_color,
                    TextColor = Constants.video_text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = false,
                    Extension = "",
                    FileType = "",
                    Id = 0,
                    LoadingIcon = ""
                });
            }
            Constants.PhotoTypeSaved = false;
        }
        /// <summary>
        /// Builds one eCommunications record from AttachmentList and the static user and student
        /// data, posts it, and on a success result adds the preview to the top of the list.
        /// TextOnly also clears the editor, and a null mvm makes it take the buffered previews from
        /// mvlist instead.
        /// </summary>
        private async void SaveCommunication(bool TextOnly, string description, MessageViewModel mvm)
        {
            // Nothing is posted when the list is empty; each sender fills it first, so this is
            // reached when, for example, a gallery message carried no photos.
            if (AttachmentList.Count==0)
            {
                await DisplayAlert("", "Content information not found", "OK");
                return;
            }
            // The send button stays disabled while the record is built and posted, so a second tap
            // cannot start a parallel send; the no-connection path and the path after the server
            // call turn it back on.
            NextButton.IsEnabled = false;
            CommunicationRecord = new eCommunications();
            CommunicationRecord.title = this.Title;
            CommunicationRecord.tdate = Constants.CommDate;
            // Only one student is sent: the selected student's id, turned into a string by joining
            // it to an empty string.
            CommunicationRecord.students = "" + Constants.SelStudentRecord.Student_Id;
            // emp_id and communication_id are filled from the logged-in user's StudentId and
            // SchoolId exactly as they stand, together with campus and category.
            CommunicationRecord.emp_id = Constants.UserInfo.StudentId;
            CommunicationRecord.campusId = Constants.UserInfo.CampusId;
            CommunicationRecord.category_Id = Constants.CategoryId;
            CommunicationRecord.communication_id = Constants.UserInfo.SchoolId;
            CommunicationRecord.Attachments = new List<eCommunications_Trans>();
            List<eCommunications_Trans> lstTransRecord = new List<eCommunications_Trans>();
            bool ctext_only = false;
            int tcnt = 1;
            // Text items are numbered first, starting at 1, and all other items continue the same
            // count. ctext_only becomes true as soon as at least one Text item exists.
            foreach (eCommunications_Trans item in AttachmentList.Where(a => a.content_type=="Text"))
            {
                ctext_only = true;
                item.slno = tcnt;
                lstTransRecord.Add(item);
                tcnt++;
            }
            int t = 0;
            // The first non-text item keeps its description only when there is no Text item; every
            // later one, and all of them when a Text item exists, gets an empty description.
            // Images A and B give A slno 1 with its text and B slno 2 with an empty one; Text T
            // plus image A gives T 1 and A 2 with an empty one.
            foreach (eCommunications_Trans item in AttachmentList.Where(a => a.content_type != "Text"))
            {
                item.slno = tcnt;
                // A single '&' on two bool values gives the same result as '&&' here; both sides
                // are simply evaluated.
                if ((!ctext_only) & (t == 0))
                {
                    lstTransRecord.Add(item);
                }
                else
                {
                    item.description = "";
                    lstTransRecord.Add(item);
                }
                tcnt++;
                t++;
            }
            CommunicationRecord.Attachments = lstTransRecord;
            // The connection check comes after the record is built, so the button must be turned
            // back on here because no post is made.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                NextButton.IsEnabled = true;
                return;
            }
            // The loading overlay covers only the server call and is hidden before the result is
            // read.
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // CommunicationRecord is replaced by the object the server returns, and only its
            // result string is read afterwards.
            CommunicationRecord = await App.TodoManager.SaveeCommunicationStudentAsync(CommunicationRecord);
            UserDialogs.Instance.HideLoading();
            NextButton.IsEnabled = true;
            // The result must equal success exactly, in lower case; any other text, including an
            // empty one, is shown to the user as the message of an alert.
            if (CommunicationRecord.result == "success")
            {
                if (TextOnly)
                {
                    // Inserting at index 0 keeps the newest item at the top. The editor is set to
                    // an empty string, not to the hint text, so the hint returns only when the
                    // editor loses focus while empty.
                    mpvm.Messages.Insert(0, mvm);
                    DescriptionEntry.Text = "";
                }
                else
                {
                    // The gallery path inserts each buffered preview at index 0 in turn, so the
                    // last picked photo ends up on top, and then starts a new empty buffer.
                    if (mvm==null)
                    {
                        if (mvlist.Count > 0)
                        {
                            foreach (MessageViewModel m in mvlist)
                            {
                                mpvm.Messages.Insert(0, m);
                            }
                            mvlist = new List<MessageViewModel>();
                        }
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, mvm);
                    }
                }
            }
            else
            {
                // The server's result text is shown as is, with an empty title, and nothing is
                // added to the list.
                await DisplayAlert("", CommunicationRecord.result, "OK");
            }
        }
        /// <summary>
        /// Sends the editor text as a single Text item. An empty string or the hint text is refused.
        /// </summary>
        private async void OnNextButtonClicked()
        {
            // Text made only of spaces is not refused and is sent exactly as typed.
            if (DescriptionEntry.Text == "" || DescriptionEntry.Text == "Type Here")
            {
                await DisplayAlert("", "Message not entered.", "OK");
                return;
            }
            string _description = DescriptionEntry.Text;
            // The item carries no bytes, URL or file name; as the only Text item it is numbered 1
            // and keeps its description in SaveCommunication.
            AttachmentList = new List<eCommunications_Trans>();
            AttachmentList.Add(new eCommunications_Trans()
            {
                content_type = "Text",
                description = _description,
                slno = 1,
                content_ext = "",
                content_url = "",
                fileBytes = new byte[] { },
                fileName = ""
            });
            // TextOnly is true, so a success result also clears the editor. The preview uses the
            // page title as its text and the typed message as its Subject.
            SaveCommunication(true, _description, new MessageViewModel
            {
                Subject = _description,
                IsIncoming = false,
                MessagDateTime = DateTime.Now,
                Text = this.Title,
                Batch_Ref_Id = 0,
                HideImg = false,
                HideContent = true,
                HideVideoSymbol = false,
                AttachementUrl = "",
                BoxBackground = Constants.text_bg_color,
                TextColor = Constants.text_color,
                RowType = LayoutOptions.FillAndExpand,
                IsDownload = true,
                Extension = "",
                FileType = "",
                Id = 0,
                LoadingIcon = ""
            });
        }
        /// <summary>
        /// Joins the Id of every shown message whose HideImg is true into a comma list and sends it
        /// for approval with the flag Y; on a response containing Success it confirms and leaves
        /// the page. The ids come from whatever Messages currently holds.
        /// </summary>
        [Obsolete]
        private async void UploadPhoto()
        {
            string CommunicationIds = "";
            foreach (MessageViewModel m in mpvm.Messages)
            {
                if (m.HideImg)
                {
                    // Each id is followed by a comma and the last comma is cut off after the loop:
                    // ids 12 and 15 give 12,15, with a trailing comma, which becomes 12,15 before
                    // sending.
                    CommunicationIds += m.Id.ToString() + ",";
                }
            }
            // An empty string means no shown message had HideImg set, so an alert is shown and
            // nothing is sent.
            if (CommunicationIds.Length == 0)
            {
                await DisplayAlert("", "Communications not selected", "OK");
                return;
            }
            CommunicationIds = CommunicationIds.Substring(0, CommunicationIds.Length - 1);
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            string response = await App.TodoManager.eCommApproveAsync(Constants.UserInfo.SchoolId, CommunicationIds, "Y");
            UserDialogs.Instance.HideLoading();
            // Contains is case-sensitive, so the response must hold Success with a capital S for
            // the confirmation and navigation to run.
            if (response.Contains("Success"))
            {
                await DisplayAlert("", "eCommunication information successfully approved.", "OK");
                // On Android the major version is the text before the first dot: 4.4.2 gives 4,
                // which pushes a new home page, while 5.0 or above returns to the root page. Other
                // platforms go to the root page. Convert.ToInt32 throws if that first part is not
                // a number.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    {
                        App.GoToRoot();
                    }
                    else
                    {
                        if (Constants.UserInfo.IsStudent)
                        {
                            Navigation.PushAsync(new HomePageNew());
                        }
                        else
                        {
                            Navigation.PushAsync(new HomePageNew());
                        }
                    }
                }
                else
                {
                    App.GoToRoot();
                }
            }
        }
        /// <summary>
        /// Polls the local database every 180 seconds and puts messages newer than the highest
        /// shown Id at the top of the list, until the shared token source is cancelled. Starting it
        /// replaces the static source, so a source taken earlier through getToken no longer stops
        /// this loop.
        /// </summary>
        private async Task timer()
        {
            CancellationToken = new CancellationTokenSource();
            while (!CancellationToken.IsCancellationRequested)
            {
                try
                {
                    CancellationToken.Token.ThrowIfCancellationRequested();
                    // The delay is cancellable, and ContinueWith runs whether the delay finished
                    // or was cancelled. On cancel the continuation skips the refresh, the awaited
                    // continuation ends normally, and the while condition then exits the loop.
                    // Errors inside the loop are swallowed and the loop goes on.
                    await Task.Delay(180 * 1000, CancellationToken.Token).ContinueWith(arg =>
                    {
                        if (!CancellationToken.Token.IsCancellationRequested)
                        {
                            CancellationToken.Token.ThrowIfCancellationRequested();
                            // List and view changes must run on the main thread, so the refresh is
                            // posted there; the loop does not wait for it and starts the next
                            // delay at once.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // The highest Id among the shown items is the starting point, 0
                                // when the list is empty. Loaded items carry comm_trans_id as Id,
                                // while previews added by the send methods carry 0, so sent items
                                // never raise this value.
                                int max_comm_id = 0;
                                if (mpvm.Messages.Count > 0)
                                {
                                    max_comm_id = mpvm.Messages.Max(m => m.Id);
                                }
                                List<eCommunicationsLocal> nList = App.Database.Get_eCommunicationsFromId(max_comm_id).ToList();
                                foreach (eCommunicationsLocal item in nList)
                                {
                                    // Rows with no student list are taken as meant for the current
                                    // user, so the filter below keeps them.
                                    if (item.students == null)
                                    {
                                        item.students = Constants.UserInfo.StudentId.ToString();
                                    }
                                    else if (item.students == "")
                                    {
                                        item.students = Constants.UserInfo.StudentId.ToString();
                                    }
                                }
                                // Only rows whose students text equals the user's id exactly are
                                // added; a row naming several students, such as 12,15, is left
                                // out. IsTimer true makes AddRecord insert each one at the top.
                                foreach (eCommunicationsLocal StudentRecord in nList.Where(s => s.students == Constants.UserInfo.StudentId.ToString()))
                                {
                                    AddRecord(StudentRecord, nList,true);
                                }
                                // Assigned again after the adds so the list view shows the current
                                // collection.
                                MessagesListView.ItemsSource = mpvm.Messages;
                            });
                        }
                    });
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Reloads the thread. GetStudentList is async void and not awaited, so this catch only
        /// sees errors raised before its first await.
        /// </summary>
        private async void RefreshCommunications()
        {
            try
            {
                GetStudentList();
            }
            catch (Exception e)
            {
                await DisplayAlert("Error", e.Message, "OK");
            }
        }
        /// <summary>
        /// Loads the last two months of messages for the school, the selected student and the
        /// category, rebuilds Messages from them, and then reports the highest communication_id
        /// back with the flag Y. The loading dialog is shown first and hidden before that final
        /// status call.
        /// </summary>
        private async void GetStudentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            int CommuincationId_Max = 0;
            List<eCommunicationsLocal> StudentList = new List<eCommunicationsLocal>();
            // The start is two calendar months before now, counted with AddMonths rather than a
            // fixed number of days.
            List<eCommunications> r = await App.TodoManager
                    .GetMessageList3Async(Constants.UserInfo.SchoolId, Constants.SelStudentRecord.Student_Id, Constants.CategoryId, DateTime.Now.AddMonths(-2));
            // A null answer leaves the local list empty, so Messages ends up empty and 0 is
            // reported as the highest id.
            if (r != null)
            {
                foreach (eCommunications item in r)
                {
                    // Each server row is copied field by field into the local type that AddRecord
                    // takes; students is set to the current user's id in every case, whatever the
                    // server sent.
                    TeachersApp.Models.eCommunicationsLocal t = new TeachersApp.Models.eCommunicationsLocal();
                    t.category_Id = item.category_Id;
                    t.campusId = item.campusId;
                    t.communication_id = item.communication_id;
                    t.comm_trans_id = item.comm_trans_id;
                    t.content_ext = item.content_ext;
                    t.content_thumb_url = item.content_thumb_url;
                    t.content_thumb_url_local = item.content_thumb_url_local;
                    t.content_type = item.content_type;
                    t.content_url = item.content_url;
                    t.content_url_local = item.content_url_local;
                    t.description = item.description;
                    t.emp_id = item.emp_id;
                    t.fileBytes = item.fileBytes;
                    t.fileName = item.fileName;
                    t.isDownload = item.isDownload;
                    t.isRead = item.isRead;
                    t.isReadUpload = item.isReadUpload;
                    t.result = item.result;
                    t.slno = item.slno;
                    t.students = "" + Constants.UserInfo.StudentId;
                    t.tdate = item.tdate;
                    t.title = item.title;
                    StudentList.Add(t);
                    // Tracks the highest communication_id seen: rows 40, 42 and 41 leave 42, which
                    // goes to the status call at the end.
                    if (item.communication_id > CommuincationId_Max)
                    {
                        CommuincationId_Max = item.communication_id;
                    }
                }
            }
            // Fills empty student fields with the user's id and turns a null result into an empty
            // string, so the comma test in the second filter below always works on text.
            foreach (eCommunicationsLocal item in StudentList)
            {
                if (item.students == null)
                {
                    item.students = Constants.UserInfo.StudentId.ToString();
                }
                else if (item.students == "")
                {
                    item.students = Constants.UserInfo.StudentId.ToString();
                }
                if (item.result == null)
                {
                    item.result = "";
                }
            }
            // A new collection replaces the old one rather than being cleared, which is why
            // ItemsSource is assigned again below.
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            // Rows for the current user are added in server order with IsTimer false, so each one
            // goes to the end of the list.
            foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => s.students == Constants.UserInfo.StudentId.ToString()))
            {
                AddRecord(StudentRecord, StudentList, false);
            }
            // Rows for other students are added when result names this user in a comma list. A
            // comma is put in front so the first id can match: 12,15, becomes ,12,15, which holds
            // ,15, for user 15, while user 1 finds no ,1,. An id at the very end only matches when
            // followed by a comma.
            foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => (s.students != Constants.UserInfo.StudentId.ToString() && ("," + s.result).Contains("," + Constants.UserInfo.StudentId.ToString() + ","))))
            {
                AddRecord(StudentRecord, StudentList, false);
            }
            MessagesListView.ItemsSource = mpvm.Messages;
            UserDialogs.Instance.HideLoading();
            // Awaited after the dialog is hidden, so the list is already visible while the status
            // call runs; its return value is not read.
            await App.TodoManager.eCommUpdateStatusTwoWayAsync(Constants.UserInfo.SchoolId, Constants.SelStudentRecord.Student_Id, Constants.CategoryId, CommuincationId_Max, "Y");
        }
        /// <summary>
        /// Builds one homework item gathering every record of the current user with the same tdate
        /// as StudentRecord, grouped by title into ten numbered slots. It then adds the item to the
        /// list and marks that date's Text records as read in the local database.
        /// </summary>
        private void AddHWRecord(eCommunicationsLocal StudentRecord,List<eCommunicationsLocal> StudentList,bool IsTimer)
        {
            MessageViewModel m = new MessageViewModel
            {
                Subject = StudentRecord.description,
                IsIncoming = true,
                MessagDateTime = StudentRecord.tdate,
                Text = "Home Work",
                Batch_Ref_Id = 0,
                HideImg = false,
                HideContent = true,
                HideVideoSymbol = false,
                AttachementUrl = StudentRecord.content_url,
                BoxBackground = Constants.hw_bg_color,
                TextColor = Constants.text_color,
                RowType = LayoutOptions.FillAndExpand,
                IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                Extension = "",
                FileType = "",
                Id = StudentRecord.comm_trans_id,
                LoadingIcon = "",
            };
            // All ten attachment lists are created up front so the slot code can call Add on any
            // of them, and every slot starts with the subject background color.
            m.HW_Attachments_1 = new List<Attachment_Info>();
            m.HW_Attachments_2 = new List<Attachment_Info>();
            m.HW_Attachments_3 = new List<Attachment_Info>();
            m.HW_Attachments_4 = new List<Attachment_Info>();
            m.HW_Attachments_5 = new List<Attachment_Info>();
            m.HW_Attachments_6 = new List<Attachment_Info>();
            m.HW_Attachments_7 = new List<Attachment_Info>();
            m.HW_Attachments_8 = new List<Attachment_Info>();
            m.HW_Attachments_9 = new List<Attachment_Info>();
            m.HW_Attachments_10 = new List<Attachment_Info>();
            m.HW_BG_1 = Constants.subj_bg_color;
            m.HW_BG_2 = Constants.subj_bg_color;
            m.HW_BG_3 = Constants.subj_bg_color;
            m.HW_BG_4 = Constants.subj_bg_color;
            m.HW_BG_5 = Constants.subj_bg_color;
            m.HW_BG_6 = Constants.subj_bg_color;
            m.HW_BG_7 = Constants.subj_bg_color;
            m.HW_BG_8 = Constants.subj_bg_color;
            m.HW_BG_9 = Constants.subj_bg_color;
            m.HW_BG_10 = Constants.subj_bg_color;
            // The distinct titles, in the order they first appear among that date's records,
            // decide the slot order.
            List<string> title_list = new List<string>();
            foreach (eCommunicationsLocal data in StudentList.Where(s => s.tdate == StudentRecord.tdate & s.students == Constants.UserInfo.StudentId.ToString()))
            {
                if (!title_list.Contains(data.title))
                {
                    title_list.Add(data.title);
                }
            }
            // i counts records, not titles: it grows after every record, so one title with two
            // records fills two slots. Math with a Text and an Image, then Science with a Text,
            // puts the Math text in 1, the Math image in 2 and the Science text in 3. Records past
            // the tenth get no slot.
            int i = 1;
            foreach (string title in title_list)
            {
                foreach (eCommunicationsLocal data in StudentList.Where(s => s.tdate == StudentRecord.tdate & s.title == title & s.students == Constants.UserInfo.StudentId.ToString()))
                {
                    // A Text record fills the slot's title and description and sets its show flag;
                    // the other types add one Attachment_Info to the slot's list and set the
                    // attach flag plus a type flag. Since i grows per record, each slot number
                    // receives at most one record.
                    if (data.content_type == "Text")
                    {
                        if (i == 1)
                        {
                            m.HW_Show_1 = true;
                            m.HW_Text_1 = data.title;
                            m.HW_Desc_1 = data.description;
                        }
                        else if (i == 2)
                        {
                            m.HW_Show_2 = true;
                            m.HW_Text_2 = data.title;
                            m.HW_Desc_2 = data.description;
                        }
                        else if (i == 3)
                        {
                            m.HW_Show_3 = true;
                            m.HW_Text_3 = data.title;
                            m.HW_Desc_3 = data.description;
                        }
                        else if (i == 4)
                        {
                            m.HW_Show_4 = true;
                            m.HW_Text_4 = data.title;
                            m.HW_Desc_4 = data.description;
                        }
                        else if (i == 5)
                        {
                            m.HW_Show_5 = true;
                            m.HW_Text_5 = data.title;
                            m.HW_Desc_5 = data.description;
                        }
                        else if (i == 6)
                        {
                            m.HW_Show_6 = true;
                            m.HW_Text_6 = data.title;
                            m.HW_Desc_6 = data.description;
                        }
                        else if (i == 7)
                        {
                            m.HW_Show_7 = true;
                            m.HW_Text_7 = data.title;
                            m.HW_Desc_7 = data.description;
                        }
                        else if (i == 8)
                        {
                            m.HW_Show_8 = true;
                            m.HW_Text_8 = data.title;
                            m.HW_Desc_8 = data.description;
                        }
                        else if (i == 9)
                        {
                            m.HW_Show_9 = true;
                            m.HW_Text_9 = data.title;
                            m.HW_Desc_9 = data.description;
                        }
                        else if (i == 10)
                        {
                            m.HW_Show_10 = true;
                            m.HW_Text_10 = data.title;
                            m.HW_Desc_10 = data.description;
                        }
                    }
                    
                    else if (data.content_type == "Document")
                    {
                        if (i == 1)
                        {
                            // A read document points at its local copy and an unread one at the
                            // server URL, IsDownload is true only while unread, and the preview
                            // text is the extension without its dot.
                            m.HW_Attach_Show_1 = true;
                            m.HW_Doc_Show_1 = true;
                            m.HW_Attachments_1.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 2)
                        {
                            m.HW_Attach_Show_2 = true;
                            m.HW_Doc_Show_2 = true;
                            m.HW_Attachments_2.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 3)
                        {
                            m.HW_Attach_Show_3 = true;
                            m.HW_Doc_Show_3 = true;
                            m.HW_Attachments_3.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 4)
                        {
                            m.HW_Attach_Show_4 = true;
                            m.HW_Doc_Show_4 = true;
                            m.HW_Attachments_4.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 5)
                        {
                            m.HW_Attach_Show_5 = true;
                            m.HW_Doc_Show_5 = true;
                            m.HW_Attachments_5.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 6)
                        {
                            m.HW_Attach_Show_6 = true;
                            m.HW_Doc_Show_6 = true;
                            m.HW_Attachments_6.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 7)
                        {
                            m.HW_Attach_Show_7 = true;
                            m.HW_Doc_Show_7 = true;
                            m.HW_Attachments_7.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 8)
                        {
                            m.HW_Attach_Show_8 = true;
                            m.HW_Doc_Show_8 = true;
                            m.HW_Attachments_8.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 9)
                        {
                            m.HW_Attach_Show_9 = true;
                            m.HW_Doc_Show_9 = true;
                            m.HW_Attachments_9.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 10)
                        {
                            m.HW_Attach_Show_10 = true;
                            m.HW_Doc_Show_10 = true;
                            m.HW_Attachments_10.Add(new Attachment_Info()
                            {
                                Subject = (data.isRead == "Y") ? data.content_url_local : data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = data.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Documents",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                    }
                    else if (data.content_type == "Image")
                    {
                        if (i == 1)
                        {
                            // An image shows its local copy once read and the server thumbnail
                            // before that; its description becomes the Subject.
                            m.HW_Attach_Show_1 = true;
                            m.HW_Img_Show_1 = true;
                            m.HW_Attachments_1.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 2)
                        {
                            m.HW_Attach_Show_2 = true;
                            m.HW_Img_Show_2 = true;
                            m.HW_Attachments_2.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 3)
                        {
                            m.HW_Attach_Show_3 = true;
                            m.HW_Img_Show_3 = true;
                            m.HW_Attachments_3.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 4)
                        {
                            m.HW_Attach_Show_4 = true;
                            m.HW_Img_Show_4 = true;
                            m.HW_Attachments_4.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 5)
                        {
                            m.HW_Attach_Show_5 = true;
                            m.HW_Img_Show_5 = true;
                            m.HW_Attachments_5.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 6)
                        {
                            m.HW_Attach_Show_6 = true;
                            m.HW_Img_Show_6 = true;
                            m.HW_Attachments_6.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 7)
                        {
                            m.HW_Attach_Show_7 = true;
                            m.HW_Img_Show_7 = true;
                            m.HW_Attachments_7.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 8)
                        {
                            m.HW_Attach_Show_8 = true;
                            m.HW_Img_Show_8 = true;
                            m.HW_Attachments_8.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 9)
                        {
                            m.HW_Attach_Show_9 = true;
                            m.HW_Img_Show_9 = true;
                            m.HW_Attachments_9.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 10)
                        {
                            m.HW_Attach_Show_10 = true;
                            m.HW_Img_Show_10 = true;
                            m.HW_Attachments_10.Add(new Attachment_Info()
                            {
                                Subject = data.description,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = (data.isRead == "Y") ? data.content_url_local : data.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = data.content_ext,
                                FileType = "Images",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                    }
                    else if (data.content_type == "video")
                    {
                        // Only the lower-case type video matches here, since the comparison is
                        // case-sensitive. A record of any unmatched type still uses up a slot
                        // number, because i grows after every record.
                        if (i == 1)
                        {
                            // The thumbnail path is built from the link in the same way as for
                            // sent videos, by removing the short-link prefix and using the rest as
                            // the video id.
                            m.HW_Attach_Show_1 = true;
                            m.HW_Video_Show_1 = true;
                            m.HW_Attachments_1.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 2)
                        {
                            m.HW_Attach_Show_2 = true;
                            m.HW_Video_Show_2 = true;
                            m.HW_Attachments_2.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 3)
                        {
                            m.HW_Attach_Show_3 = true;
                            m.HW_Video_Show_3 = true;
                            m.HW_Attachments_3.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 4)
                        {
                            m.HW_Attach_Show_4 = true;
                            m.HW_Video_Show_4 = true;
                            m.HW_Attachments_4.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 5)
                        {
                            m.HW_Attach_Show_5 = true;
                            m.HW_Video_Show_5 = true;
                            m.HW_Attachments_5.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 6)
                        {
                            m.HW_Attach_Show_6 = true;
                            m.HW_Video_Show_6 = true;
                            m.HW_Attachments_6.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 7)
                        {
                            m.HW_Attach_Show_7 = true;
                            m.HW_Video_Show_7 = true;
                            m.HW_Attachments_7.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 8)
                        {
                            m.HW_Attach_Show_8 = true;
                            m.HW_Video_Show_8 = true;
                            m.HW_Attachments_8.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 9)
                        {
                            m.HW_Attach_Show_9 = true;
                            m.HW_Video_Show_9 = true;
                            m.HW_Attachments_9.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                        else if (i == 10)
                        {
                            m.HW_Attach_Show_10 = true;
                            m.HW_Video_Show_10 = true;
                            m.HW_Attachments_10.Add(new Attachment_Info()
                            {
                                Subject = data.content_url,
                                IsIncoming = true,
                                MessagDateTime = data.tdate,
                                Text = data.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + data.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = (data.isRead == "Y") ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = data.comm_trans_id,
                                LoadingIcon = ""
                            });
                        }
                    }

                    i = i + 1;
                }
            }
            // IsTimer decides where the item goes: false appends in load order, true inserts it at
            // the top for newly polled records.
            if (!IsTimer)
            {
                mpvm.Messages.Add(m);
            }
            else
            {
                mpvm.Messages.Insert(0, m);
            }

            // After the item is added, each Text record of that date for this user is looked up by
            // comm_trans_id and saved with isRead Y and an empty local URL; ids with no local row
            // are skipped. Attachment records are not marked here.
            foreach (eCommunicationsLocal data in StudentList.Where(s => s.tdate == StudentRecord.tdate & s.students == Constants.UserInfo.StudentId.ToString()))
            {
                if (data.content_type == "Text")
                {
                    TeachersApp.Models.eCommunicationsLocal StudentUpdate = App.Database.Get_eCommunicationById(data.comm_trans_id);
                    if (StudentUpdate != null)
                    {
                        StudentUpdate.content_url_local = "";
                        StudentUpdate.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(StudentUpdate);
                    }
                }
            }
        }
        /// <summary>
        /// Turns one record into one list item chosen by content type and appends it, or inserts it
        /// at the top when IsTimer is true. Types other than Text, Document, Image and the
        /// lower-case video add nothing.
        /// </summary>
        private void AddRecord(eCommunicationsLocal StudentRecord, List<eCommunicationsLocal> StudentList, bool IsTimer)
        {
            if (StudentRecord.content_type == "Text")
            {
                // A Text record whose emp_id differs from the user's StudentId is shown with
                // IsIncoming false and photo colors; one whose emp_id matches is shown with
                // IsIncoming true and text colors. Both ids are compared as strings.
                if (StudentRecord.emp_id.ToString() != Constants.UserInfo.StudentId.ToString())
                {
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = false,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                    else
                    {
                        // The timer path inserts at the top, so the records of one poll end up in
                        // the reverse of the order in which they were processed.
                        mpvm.Messages.Insert(0,new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = false,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                }
                else
                {
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0,new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                }
                // The Text record is marked read in the local database only when its communication
                // has no unread non-text record for this user in StudentList. If communication 40
                // holds a Text and an unread Image, the text stays unread until the image is read
                // and the list is built again.
                if (StudentList.Where(c => ((c.communication_id == StudentRecord.communication_id) && (c.students == Constants.UserInfo.StudentId.ToString()) && (c.isRead != "Y") && (c.content_type != "Text"))).Count()==0)
                {
                    TeachersApp.Models.eCommunicationsLocal StudentUpdate = App.Database.Get_eCommunicationById(StudentRecord.comm_trans_id);
                    if (StudentUpdate != null)
                    {
                        StudentUpdate.content_url_local = "";
                        StudentUpdate.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(StudentUpdate);
                    }
                }
            }
            else
            {
                // A read document points at its local copy and an unread one at the server URL;
                // the preview shows the extension without its dot, as in the homework slots.
                if (StudentRecord.content_type == "Document")
                {
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject =(StudentRecord.isRead=="Y") ? StudentRecord.content_url_local : StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.content_ext.Replace(".", ""),
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Documents",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, new MessageViewModel
                    {
                        Subject = (StudentRecord.isRead == "Y") ? StudentRecord.content_url_local : StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.content_ext.Replace(".", ""),
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Documents",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                }
                else if (StudentRecord.content_type == "Image")
                {
                    // An image shows its local copy once read and the server thumbnail before
                    // that; IsDownload is true only while the record is unread.
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                        {
                            Subject = StudentRecord.description,
                            IsIncoming = true,
                            MessagDateTime = StudentRecord.tdate,
                            Text = StudentRecord.title,
                            Batch_Ref_Id = 0,
                            HideImg = true,
                            HideContent = false,
                            HideVideoSymbol = true,
                            DownloadIcon = "download.png",
                            AttachementUrl = (StudentRecord.isRead == "Y") ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                            BoxBackground = Constants.photo_bg_color,
                            TextColor = Constants.photo_text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                            Extension = StudentRecord.content_ext,
                            FileType = "Images",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0,new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = (StudentRecord.isRead == "Y") ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                }
                else if (StudentRecord.content_type == "video")
                {
                    // A video always shows a thumbnail path built from its link by removing the
                    // short-link prefix, whether or not it has been read.
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "videoplay.png",
                        AttachementUrl = "http://img.youtube.com/vi/" + StudentRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                        BoxBackground = Constants.video_bg_color,
                        TextColor = Constants.video_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0,new MessageViewModel
                    {
                        Subject = StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "videoplay.png",
                        AttachementUrl = "http://img.youtube.com/vi/" + StudentRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                        BoxBackground = Constants.video_bg_color,
                        TextColor = Constants.video_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""});
                    }
                }
            }
        }
        private void MessagesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
        private void MessagesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
         }
        /// <summary>
        /// Sends a delete request for CommunicationId with 0 as the third argument and, on a
        /// response containing Success, confirms and pushes a new home page. Errors from the alert
        /// or the navigation are caught and dropped.
        /// </summary>
        [Obsolete]
        public async void DeleteItem(int CommunicationId, int Id)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            string response = await App.TodoManager.eCommDeleteAsync(Constants.UserInfo.SchoolId, CommunicationId, 0);
            UserDialogs.Instance.HideLoading();
            if (response.Contains("Success"))
            {
                try
                {
                    await DisplayAlert("", "Communication information deleted.", "OK");
                    Navigation.PushAsync(new HomePageNew());
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Clears the hint and switches to black text when the editor gets focus; text the user
        /// typed earlier is left as is.
        /// </summary>
        private void DescriptionEntry_Focused(object sender, FocusEventArgs e)
        {
            if (this.DescriptionEntry.Text.Equals("Type Here"))
            {
                this.DescriptionEntry.Text = "";
                this.DescriptionEntry.TextColor = Color.Black;
            }
        }
        /// <summary>
        /// Puts the gray hint back only when the editor is left empty, so the senders once more
        /// treat the editor as holding no text.
        /// </summary>
        private void DescriptionEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (this.DescriptionEntry.Text.Equals(""))
            {
                this.DescriptionEntry.Text = "Type Here";
                this.DescriptionEntry.TextColor = Color.Gray;
            }
        }
        /// <summary>
        /// Pops this page with animation; the pop is not awaited.
        /// </summary>
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        /// <summary>
        /// Sets the spacer height to the stored safe-area inset whenever the page size changes, but
        /// only when that setting is turned on.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
