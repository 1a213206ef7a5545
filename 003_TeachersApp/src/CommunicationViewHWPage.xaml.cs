using TeachersApp.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using System.Net.Http;
using Plugin.Connectivity;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Button = Syncfusion.XForms.Buttons.SfButton;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewHWPage : ContentPage
    {
        int SubjectId;
        /// <summary>
        /// Sets the title from static Constants, starts the load, and then adds day grouping to
        /// both lists. GetStudentList is async void, so the constructor resumes at its first await.
        /// On the student path without a web refresh, that await can come only after ItemsSource
        /// has been assigned.
        /// </summary>
        public CommunicationViewHWPage()
        {
            InitializeComponent();
            // For students the category number is resolved from CategoryId before the title is
            // chosen.
            if (Constants.UserInfo.IsStudent)
            {
                Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
            }
            // A CategoryId of 0 falls back to the school name for both the page title and the
            // header label.
            if (Constants.CategoryId == 0)
            {
                TitleLabel.Text = Constants.SchoolName;
                Title = Constants.SchoolName;
            }
            else
            {
                Title = Constants.CategoryTitle;
                TitleLabel.Text = Constants.CategoryTitle;
            }

            GetStudentList();

            // Groups cards by calendar day. .Date drops the time of day, so items at 09:10 and
            // 15:30 on the same day share one header. The key becomes the group's Key, which the
            // header template formats. A bound item that isn't an eCommunications would make the
            // cast return null and throw.
            PendingListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    return (obj1 as Models.eCommunications).tdate.Date;
                }
            });
            // Same day grouping for the second tab, so both tabs show identical date headers.
            CompletedListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    var eve = (obj1 as Models.eCommunications);
                    return eve.tdate.Date;
                }
            });
        }

        /// <summary>
        /// Builds the card lists in four stages: load the raw rows, normalise their student fields,
        /// merge rows that share a communication_id into one eCommunications card each, then split
        /// the cards into the two tabs. A loading indicator covers all of this once the
        /// connectivity check has passed.
        /// </summary>
        private async void GetStudentList()
        {
            // Returns before ShowLoading, so this early exit has no indicator to hide.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            List<eCommunicationsLocal> StudentList;
            if (Constants.UserInfo.IsStudent)
            {
                // The web refresh runs only on the first load. IsFirst is cleared either way, so
                // later visits read only the local database.
                if (Constants.IsFirst)
                {
                    await App.GeteCommunicationsWeb();
                }
                Constants.IsFirst = false;
                StudentList = App.Database.Get_eCommunications().ToList<eCommunicationsLocal>();
            }
            else
            {
                DateTime FromDate = new DateTime(2020, 4, 1);
                int limit = 1;
                // Non-student path: the list starts empty, so a null response below yields two
                // empty tabs.
                StudentList = new List<eCommunicationsLocal>();
                List<eCommunications> objlist = await App.TodoManager.GetMessageList4Async(Constants.UserInfo.SchoolId,
                    -Constants.UserInfo.StudentId, Constants.CategoryId, FromDate, limit);
                if (objlist != null)
                {
                    foreach (eCommunications ws in objlist)
                    {
                        eCommunicationsLocal eLocal = new eCommunicationsLocal();
                        eLocal.category_Id = ws.category_Id;
                        eLocal.campusId = ws.campusId;
                        eLocal.communication_id = ws.communication_id;
                        eLocal.comm_trans_id = ws.comm_trans_id;
                        eLocal.content_ext = ws.content_ext;
                        eLocal.content_thumb_url = ws.content_thumb_url;
                        eLocal.content_thumb_url_local = ws.content_thumb_url_local;
                        eLocal.content_type = ws.content_type;
                        eLocal.content_url = ws.content_url;
                        eLocal.content_url_local = ws.content_url_local;
                        eLocal.description = ws.description;
                        eLocal.emp_id = ws.emp_id;
                        eLocal.fileBytes = ws.fileBytes;
                        eLocal.fileName = ws.fileName;
                        eLocal.isDownload = ws.isDownload;
                        eLocal.isRead = ws.isRead;
                        eLocal.isReadUpload = ws.isReadUpload;
                        eLocal.result = ws.result;
                        eLocal.slno = ws.slno;
                        // Stamps every row with the current StudentId, so all of them pass the
                        // filter that selects rows for merging.
                        eLocal.students = Constants.UserInfo.StudentId.ToString();
                        eLocal.tdate = ws.tdate;
                        eLocal.title = ws.title;
                        StudentList.Add(eLocal);
                    }
                }
            }

            #region Initial
            // Normalises rows before filtering. A null or empty students field is treated as
            // belonging to the current user, and a null result becomes "" so the Contains test
            // below never sees null.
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
            // Claims rows addressed to other students whose comma-separated result list includes
            // this user. Adding a leading comma and requiring a trailing one matches whole ids
            // only. With id 12, result "5,12," becomes ",5,12,", which contains ",12,". Result
            // "112," becomes ",112,", which does not. The id must be followed by a comma to match.
            foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => s.students != Constants.UserInfo.StudentId.ToString() 
            && ("," + s.result).Contains("," + Constants.UserInfo.StudentId.ToString() + ",")))
            {
                StudentRecord.students = Constants.UserInfo.StudentId.ToString();
            }
            // One card per communication_id. The first matching row creates the card, and later
            // rows with the same id add to it.
            List<eCommunications> Modified = new List<eCommunications>();
            foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => s.students == Constants.UserInfo.StudentId.ToString()))
            {
                // Linear search through the cards built so far, so the cost grows with the number
                // of rows times the number of cards.
                eCommunications Recordd = Modified.Where(h => h.communication_id == StudentRecord.communication_id).FirstOrDefault();
                if (Recordd == null)
                {
                    eCommunications Record = new eCommunications();
                    Record.communication_id = StudentRecord.communication_id;
                    Record.title = StudentRecord.title;
                    Record.tdate = StudentRecord.tdate;
                    Record.emp_id = StudentRecord.emp_id;
                    Record.description = StudentRecord.description;
                    Record.isRead = StudentRecord.isRead;
                    // The status codes "Y", "R" and "C" count as done. Each card's fields are
                    // reused for display: fileName holds a color, remarks1 the button caption,
                    // remarks2 and remarks3 the gradient colors, and IsVisible marks a pending
                    // card.
                    if (StudentRecord.isRead == "Y" || StudentRecord.isRead == "R" || StudentRecord.isRead == "C")
                    {
                        Record.fileName = "White";
                        if (Constants.UserInfo.IsStudent)
                        {
                            Record.remarks1 = "COMPLETED";
                        }
                        else
                        {
                            Record.remarks1 = "STUDENTS";
                        }

                        Record.remarks2 = "#2f72e4";
                        Record.remarks3 = "#00acff";
                        Record.IsVisible = false;
                    }
                    else
                    {
                        Record.fileName = "#f54e5e";
                        if (Constants.UserInfo.IsStudent)
                        {
                            Record.remarks1 = "SUBMIT";
                        }
                        else
                        {
                            Record.remarks1 = "STUDENTS";
                        }

                        Record.remarks2 = "#f54e5e";
                        Record.remarks3 = "#e83f94";
                        Record.IsVisible = true;
                    }
                    // The attachment list is created once per card, and every later row with the
                    // same id appends to this same list.
                    Record.Attachments = new List<eCommunications_Trans>();
                    // Only these four content types produce an attachment button. Rows of any
                    // other type contribute only their description. Lowercase "video" is shown as
                    // "Video", and content_ext is set to an icon name: video gets the YouTube
                    // icon, Image the photo icon, and Document and Link the PDF icon.
                    if ((StudentRecord.content_type == "Image" || StudentRecord.content_type == "video"
                            || StudentRecord.content_type == "Document" || StudentRecord.content_type == "Link"))
                    {
                        Record.Attachments.Add(new eCommunications_Trans
                        {
                            content_type = (StudentRecord.content_type == "video" ? "Video" : StudentRecord.content_type),
                            content_ext = (StudentRecord.content_type == "video" ? "youtube_learn.png" : (StudentRecord.content_type == "Image" ? "photogallery_phone.png" : "pdf_learn.png")),
                            content_url = StudentRecord.content_url,
                            content_url_local = StudentRecord.content_url_local,
                            content_thumb_url = StudentRecord.content_thumb_url,
                            content_thumb_url_local = StudentRecord.content_thumb_url_local,
                            slno = StudentRecord.slno,
                            isRead = StudentRecord.isRead,
                            communication_id = StudentRecord.communication_id,
                            comm_trans_id = StudentRecord.comm_trans_id,
                            isDownload = StudentRecord.isDownload,
                            isReadUpload = StudentRecord.isReadUpload,
                            fileName = StudentRecord.fileName,
                            EnableButton = true,
                            remarks2 = Record.remarks2,
                            remarks3 = Record.remarks3
                        });
                    }
                    // A card's read state and colors come only from the first row seen for its
                    // communication_id.
                    Modified.Add(Record);
                }
                else
                {
                    // Later rows append non-empty descriptions after a blank line. An empty
                    // existing description is replaced rather than starting with blank lines.
                    if (StudentRecord.description != "")
                    {
                        if (Recordd.description != "")
                        {
                            Recordd.description = Recordd.description + "\n\n" + StudentRecord.description;
                        }
                        else
                        {
                            Recordd.description = StudentRecord.description;
                        }
                    }
                    if ((StudentRecord.content_type == "Image" || StudentRecord.content_type == "video"
                            || StudentRecord.content_type == "Document" || StudentRecord.content_type == "Link"))
                    {
                        // Attachments from later rows copy the card's colors, so every button on a
                        // card matches the first row's state.
                        Recordd.Attachments.Add(new eCommunications_Trans
                        {
                            content_type = (StudentRecord.content_type == "video" ? "Video" : StudentRecord.content_type),
                            content_ext = (StudentRecord.content_type == "video" ? "youtube_learn.png" : (StudentRecord.content_type == "Image" ? "photogallery_phone.png" : "pdf_learn.png")),
                            content_url = StudentRecord.content_url,
                            content_url_local = StudentRecord.content_url_local,
                            content_thumb_url = StudentRecord.content_thumb_url,
                            content_thumb_url_local = StudentRecord.content_thumb_url_local,
                            slno = StudentRecord.slno,
                            isRead = StudentRecord.isRead,
                            communication_id = StudentRecord.communication_id,
                            comm_trans_id = StudentRecord.comm_trans_id,
                            isDownload = StudentRecord.isDownload,
                            isReadUpload = StudentRecord.isReadUpload,
                            fileName = StudentRecord.fileName,
                            EnableButton = true,
                            remarks2 = Recordd.remarks2,
                            remarks3 = Recordd.remarks3
                        });
                    }
                }
            }
            #endregion
            List<eCommunications> PendingModified;
            List<eCommunications> CompletedList;
            if (Modified == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                // slno is reused here as 100 per started group of four attachments. Decimal
                // division keeps the fraction for Math.Ceiling: 5 attachments give 5/4 = 1.25,
                // rounded up to 2, so slno = 200. 4 attachments give 100, and 0 gives 0.
                foreach (eCommunications item in Modified)
                {
                    if (item.Attachments.Count == 0)
                    {
                        item.slno = 0;
                    }
                    else
                    {
                        decimal devd = Convert.ToDecimal(item.Attachments.Count) / Convert.ToDecimal(4);
                        devd = Math.Ceiling(devd);
                        item.slno = Convert.ToInt32(100 * devd);
                    }
                }
                // Students split by the caption chosen above: "SUBMIT" cards go to the first tab
                // and "COMPLETED" cards to the second.
                if (Constants.UserInfo.IsStudent)
                {
                    PendingModified = Modified.Where(h => h.remarks1 == "SUBMIT").ToList();
                    CompletedList = Modified.Where(h => h.remarks1 == "COMPLETED").ToList();

                    // Walks pending cards newest first. countt rises by one each time a card's day
                    // differs from the previous one; the first card is compared with the current
                    // time. A card is visible while countt is at most 1 when it is reached.
                    // Example with cards dated today, today, yesterday and two days ago: countt is
                    // 0, 0, 0 and 1 at each card, so all four are visible, and any older card
                    // would be hidden.
                    DateTime pdate = DateTime.Now;
                    int countt = 0;
                    foreach (eCommunications commm in PendingModified.OrderByDescending(h => h.tdate))
                    {
                        if (countt <= 1)
                        {
                            commm.IsVisible = true;
                        }
                        else
                        {
                            commm.IsVisible = false;
                        }
                        // Comparing "ddMMyyyy" strings compares calendar days and ignores the time
                        // of day.
                        if (pdate.ToString("ddMMyyyy") != commm.tdate.ToString("ddMMyyyy"))
                        {
                            countt = countt + 1;
                        }
                        pdate = commm.tdate;
                    }
                }
                else
                {
                    // Non-students get the same day counting with a limit of 7. Cards reached
                    // while countt is at most 7 go to the first tab, and all later ones go to the
                    // second. IsVisible is cleared for every card.
                    PendingModified = new List<eCommunications>();
                    CompletedList = new List<eCommunications>();

                    DateTime pdate = DateTime.Now;
                    int countt = 0;
                    foreach (eCommunications commm in Modified.OrderByDescending(h => h.tdate))
                    {
                        commm.IsVisible = false;
                        if (countt <= 7)
                        {
                            PendingModified.Add(commm);
                        }
                        else
                        {
                            CompletedList.Add(commm);
                        }
                        if (pdate.ToString("ddMMyyyy") != commm.tdate.ToString("ddMMyyyy"))
                        {
                            countt = countt + 1;
                        }
                        pdate = commm.tdate;
                    }
                    // The two tabs are renamed for non-student users.
                    tabView.Items[0].Title = "Recent";
                    tabView.Items[1].Title = "Old";
                }

                PendingListView.ItemsSource = PendingModified;
                CompletedListView.ItemsSource = CompletedList;
            }
            // Closes the indicator opened before loading began.
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Handles a tap on an attachment button. The button's BindingContext is the
        /// eCommunications_Trans it was bound to, and a null cast does nothing. The URL suffix is
        /// checked before content_type, so a link ending in "pdf" opens as a PDF whatever its type.
        /// </summary>
        private async void ChapterButton_OnClicked(object sender, EventArgs e)
        {
            var ChapterRecord = (sender as SfButton).BindingContext as eCommunications_Trans;
            if (ChapterRecord != null)
            {
                if (ChapterRecord.content_url.ToLower().EndsWith("pdf"))
                {
                    Constants.PdfUrl = ChapterRecord.content_url;
                    // The file name is the text after the last '/'. If the Documents folder
                    // already holds that file, PdfUrl points to the local copy, while
                    // CommunicationPdfPage still receives the remote URL as its argument.
                    var fileName = Constants.PdfUrl.Substring(Constants.PdfUrl.LastIndexOf('/') + 1);

                    string pathh = DependencyService.Get<IPicture_Details>().FileExistsToDisk("Documents", fileName);
                    if (pathh != "")
                    {
                        Constants.PdfUrl = pathh;
                    }
                    CommunicationPdfPage newEnquiryPage1 = new CommunicationPdfPage(ChapterRecord.content_url);
                    // Navigation is not awaited, so the status report below runs while the page
                    // opens.
                    _ = Navigation.PushAsync(newEnquiryPage1);
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        try
                        {
                            // Reports status "R" for this communication and transaction, labelled
                            // "Document-" plus the URL with a fixed host prefix removed. The
                            // returned task is not awaited.
                            var resp = App.TodoManager.LearnUpdateStatusAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, ChapterRecord.communication_id,
                                "R", "Document-" + ChapterRecord.content_url.Replace("http://demo.caldaria.com/UserUploads/", ""), ChapterRecord.comm_trans_id);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (ChapterRecord.content_type == "Youtube" || ChapterRecord.content_type == "Video")
                {
                    // The video id is the text after the last '/', so "a/b/xyz" gives "xyz".
                    string VideoId = ChapterRecord.content_url;
                    int lastest = VideoId.LastIndexOf("/");
                    VideoId = VideoId.Substring(lastest + 1);

                    // Asks for a stream between 240p and 480p. A null result does nothing. A
                    // result without a Uri falls back to opening the original URL externally.
                    var video = await YouTube.GetVideoUriAsync(VideoId, YouTubeQuality.Quality240P, YouTubeQuality.Quality480P);
                    if (video != null)
                    {
                        if (video.Uri == null)
                        {
                            Device.OpenUri(new Uri(ChapterRecord.content_url));
                        }
                        else
                        {
                            // The popup is sized to the display width, and the read status "R" is
                            // reported only after it has been shown.
                            YoutubePopupPage popup = new YoutubePopupPage(video, App.DisplaySettings.GetWidth());
                            _ = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, true);
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                try
                                {
                                    var resp = App.TodoManager.LearnUpdateStatusAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, ChapterRecord.communication_id,
                                        "R", "Video-" + VideoId, ChapterRecord.comm_trans_id);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
                else if (ChapterRecord.content_type == "Image")
                {
                    // "N" means no full-size copy has been fetched yet. Otherwise the image is
                    // shown from its stored path.
                    if (ChapterRecord.isDownload == "N")
                    {
                        try
                        {
                            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                            using (var client = new HttpClient())
                            {
                                // The full-size URL is derived from the thumbnail URL by turning
                                // "]thumb" into "]". Its last path segment becomes the cache file
                                // name.
                                string FilePath = ChapterRecord.content_thumb_url.Replace("]thumb", "]");
                                byte[] content;

                                var fileName = FilePath.Substring(FilePath.LastIndexOf('/') + 1);

                                string path = DependencyService.Get<IPicture_Details>().FileExistsToDisk("Images", fileName);
                                // When the last five characters of the URL contain no '.', the URL
                                // is treated as having no extension. The cache hit is discarded
                                // and a timestamped name ending in content_ext is used instead.
                                // For example "pic.jpeg" keeps its name, while "img/abcdef" gets
                                // the generated name.
                                if (!(FilePath.Substring(FilePath.Length - 5).Contains(".")))
                                {
                                    path = "";
                                    fileName = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + ChapterRecord.content_ext;
                                }
                                // Cache hit: the local record is updated with the path and marked
                                // read "Y" before the photo is shown.
                                if (path != "")
                                {
                                    eCommunicationsLocal Record = App.Database.Get_eCommunicationById(ChapterRecord.comm_trans_id);
                                    if (Record != null)
                                    {
                                        Record.content_url_local = path;
                                        Record.isRead = "Y";
                                        App.Database.Modify_eCommunication_Read(Record);
                                    }
                                    ChapterRecord.content_url_local = path;
                                    Show_Photo(ChapterRecord);
                                    ChapterRecord.isDownload = "Y";
                                }
                                else
                                {
                                    // EnsureSuccessStatusCode throws on a non-success status,
                                    // which lands in the catch and opens the remote URL
                                    // externally.
                                    using (var response = await client.GetAsync(FilePath, HttpCompletionOption.ResponseHeadersRead))
                                    {
                                        response.EnsureSuccessStatusCode();
                                        content = await response.Content.ReadAsByteArrayAsync();
                                    }
                                    var finalPath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(content,
                                        ChapterRecord.content_ext, "Images",
                                        fileName);
                                    // When saving returns null, control falls through to
                                    // HideLoading below and no photo is shown.
                                    if (finalPath != null)
                                    {
                                        eCommunicationsLocal Record = App.Database.Get_eCommunicationById(ChapterRecord.comm_trans_id);
                                        if (Record != null)
                                        {
                                            Record.content_url_local = finalPath;
                                            Record.isRead = "Y";
                                            App.Database.Modify_eCommunication_Read(Record);
                                            ChapterRecord.isDownload = "Y";
                                        }
                                        else
                                        {
                                            ChapterRecord.isDownload = "Y";
                                        }
                                        ChapterRecord.content_url_local = finalPath;
                                        UserDialogs.Instance.HideLoading();
                                        Show_Photo(ChapterRecord);
                                        // Returns after hiding the indicator itself, so the
                                        // HideLoading after the using block is skipped.
                                        return;
                                    }
                                }
                            }
                            UserDialogs.Instance.HideLoading();
                        }
                        catch (Exception)
                        {
                            UserDialogs.Instance.HideLoading();
                            var uri = new Uri(ChapterRecord.content_url);
                            Device.OpenUri(uri);
                        }
                    }
                    else
                    {
                        try
                        {
                            // A null or empty local path falls back to the remote URL. Show_Photo
                            // then downloads it because the path starts with "http".
                            if (ChapterRecord.content_url_local == null)
                            {
                                ChapterRecord.content_url_local = ChapterRecord.content_url;
                            }
                            else if (ChapterRecord.content_url_local == "")
                            {
                                ChapterRecord.content_url_local = ChapterRecord.content_url;
                            }
                            Show_Photo(ChapterRecord);
                        }
                        catch (Exception)
                        {
                            var uri = new Uri(ChapterRecord.content_url);
                            Device.OpenUri(uri);
                        }
                    }
                }
                else
                {
                    // Any other type, including Link and non-PDF documents, opens in the system
                    // browser.
                    var uri = new Uri(ChapterRecord.content_url);
                    Device.OpenUri(uri);
                }
            }
        }
        /// <summary>
        /// Fetches the full-size image the same way the image branch of ChapterButton_OnClicked
        /// does, but returns the path instead of showing it. It returns the cached or saved local
        /// path, or "" if saving fails or any step throws. The throwing case also opens the remote
        /// URL externally. Show_Photo treats "" as a signal to stop.
        /// </summary>
        private async System.Threading.Tasks.Task<string> DownloadPhoto(eCommunications_Trans ChapterRecord)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                using (var client = new HttpClient())
                {
                    string FilePath = ChapterRecord.content_thumb_url.Replace("]thumb", "]");
                    byte[] content;

                    var fileName = FilePath.Substring(FilePath.LastIndexOf('/') + 1);
                    string path = DependencyService.Get<IPicture_Details>().FileExistsToDisk("Images", fileName);
                    // A URL with no '.' in its last five characters never uses the cache and is
                    // saved under a timestamped name.
                    if (!(FilePath.Substring(FilePath.Length - 5).Contains(".")))
                    {
                        path = "";
                        fileName = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + ChapterRecord.content_ext;
                    }
                    // Cache hit: the local record is marked read and the existing path is returned
                    // without any network call.
                    if (path != "")
                    {
                        eCommunicationsLocal Record = App.Database.Get_eCommunicationById(ChapterRecord.comm_trans_id);
                        if (Record != null)
                        {
                            Record.content_url_local = path;
                            Record.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(Record);
                        }
                        ChapterRecord.content_url_local = path;
                        ChapterRecord.isDownload = "Y";

                        UserDialogs.Instance.HideLoading();
                        return ChapterRecord.content_url_local;
                    }

                    using (var response = await client.GetAsync(FilePath, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        content = await response.Content.ReadAsByteArrayAsync();
                    }
                    var finalPath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(content,
                        ChapterRecord.content_ext, "Images",
                        fileName);
                    // The database record is updated only when a local row exists for
                    // comm_trans_id, but the in-memory attachment is marked downloaded either way.
                    if (finalPath != null)
                    {
                        eCommunicationsLocal Record = App.Database.Get_eCommunicationById(ChapterRecord.comm_trans_id);
                        if (Record != null)
                        {
                            Record.content_url_local = finalPath;
                            Record.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(Record);
                            ChapterRecord.isDownload = "Y";
                        }
                        else
                        {
                            ChapterRecord.isDownload = "Y";
                        }
                        ChapterRecord.content_url_local = finalPath;

                        UserDialogs.Instance.HideLoading();
                        return ChapterRecord.content_url_local;
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        return "";
                    }
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                var uri = new Uri(ChapterRecord.content_url);
                Device.OpenUri(uri);
                return "";
            }
        }

        /// <summary>
        /// Shows one image. A path that still starts with "http" is downloaded first, and an empty
        /// result aborts. PhotosHomeWork and PhotosHWList are static state read by the photo pages.
        /// </summary>
        private async void Show_Photo(eCommunications_Trans obj)
        {

            if (obj.content_url_local.StartsWith("http"))
            {
                obj.content_url_local = await DownloadPhoto(obj);
                if (obj.content_url_local == "")
                {
                    return;
                }
            }

            Constants.PhotosHomeWork = true;
            Constants.PhotosHWList = new List<PhotoGallery>();
            Constants.PhotosHWList.Add(new PhotoGallery
            {
                Path_Small = obj.content_url_local
            });
            // More than one entry routes to the gallery. A single entry takes the preview branch
            // below.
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
                        _ = Navigation.PushAsync(new PhotosPage());
                    }
                }
                else
                {
                    (Application.Current.MainPage as eMasterPage).NavigateTo(new PhotosPage());
                }
            }
            else
            {
                // The preview path goes through Constants.PreviewImage. Android uses the native
                // viewer and other platforms push PhotoViewPage.
                Constants.PreviewImage = obj.content_url_local;
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
                }
                else
                {
                    _ = Navigation.PushAsync(new PhotoViewPage());
                }
            }
        }

        /// <summary>
        /// Opens the detail page for a card. Students get their own status page, and other users
        /// get the per-student page for the same record. A button without an eCommunications
        /// context does nothing.
        /// </summary>
        void StatusButton_Clicked(System.Object sender, System.EventArgs e)
        {
            var record = (sender as SfButton).BindingContext as eCommunications;
            if (record != null)
            {
                if (Constants.UserInfo.IsStudent)
                {
                    Navigation.PushAsync(new CommunicationHWStatusPage(record));
                }
                else
                {
                    Navigation.PushAsync(new CommunicationHWStudentsPage(record));
                }
            }
        }

        /// <summary>
        /// Pops this page with animation when the custom back button is tapped.
        /// </summary>
        void BackButtonPressed(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// Re-applies the safe-area spacer height on each size change when the setting is enabled.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        // Group header showing the date of the grouped homework entries.
        private DataTemplate CreateDateGroupHeaderTemplate()
        {
            // The label binds to the group's Key, which is the day set by the KeySelectors in the
            // constructor, and formats it through DateTimeToStringConverter. A missing font
            // resource leaves FontFamily null, so the default font is used.
            return new DataTemplate(() =>
            {
                var headerLabel = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    FontFamily = GetResource("Montserrat-Medium") as string,
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineHeight = 1.5
                };
                headerLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: GetResource("DateTimeToStringConverter") as IValueConverter));
                headerLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return headerLabel;
            });
        }

        /// <summary>
        /// Looks up a resource on the page first, then in the application. It returns null when
        /// neither has the key.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Builds one attachment tile bound to an eCommunications_Trans: an 80-wide grid holding a
        /// button with an icon from content_ext, a caption from content_type, and a gradient from
        /// remarks2 to remarks3. Taps go to ChapterButton_OnClicked, which reads the same binding
        /// context.
        /// </summary>
        private View CreateContentTypeItemView ()
        {
            var grid = new Grid
            {
                WidthRequest = 80d,
                BackgroundColor = Color.FromHex ("#F0F0F0")
            };

            var chapterButton = new Button
            {
                CornerRadius = new Thickness (4d)
            };
            chapterButton.SetBinding (Button.TextProperty, "content_type");
            chapterButton.Clicked += ChapterButton_OnClicked;

            var contentLayout = new StackLayout
            {
                Spacing = 8d,
                Padding = new Thickness (0d, 12d)
            };

            var contentImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 32d,
                HeightRequest = 32d
            };
            contentImage.SetBinding (Image.SourceProperty, "content_ext");
            contentLayout.Children.Add (contentImage);

            var contentLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center
            };
            contentLabel.SetDynamicResource (Label.TextColorProperty, "Gray-White");
            // -1 leaves the platform's default line height on non-Android devices.
            contentLabel.LineHeight = Device.RuntimePlatform == Device.Android ? 1.25d : -1d;

            object fontFamily;
            // Same page-then-application lookup as GetResource, written inline for the font
            // family.
            if (!Resources.TryGetValue ("Montserrat-SemiBold", out fontFamily) && Application.Current != null)
                Application.Current.Resources.TryGetValue ("Montserrat-SemiBold", out fontFamily);
            contentLabel.FontFamily = fontFamily as string;

            contentLabel.FontSize = 12d;
            contentLabel.SetBinding (Label.TextProperty, "content_type");
            contentLayout.Children.Add (contentLabel);

            chapterButton.Content = contentLayout;

            // The gradient runs from offset 0 to offset 1, with its two colors bound to remarks2
            // and remarks3, which GetStudentList fills per card state.
            var gradientBrush = new SfLinearGradientBrush ();

            var startStop = new SfGradientStop { Offset = 0d };
            startStop.SetBinding (SfGradientStop.ColorProperty, "remarks2");
            gradientBrush.GradientStops.Add (startStop);

            var endStop = new SfGradientStop { Offset = 1d };
            endStop.SetBinding (SfGradientStop.ColorProperty, "remarks3");
            gradientBrush.GradientStops.Add (endStop);

            chapterButton.BackgroundGradient = gradientBrush;

            grid.Children.Add (chapterButton);
            return grid;
        }
    }
}
