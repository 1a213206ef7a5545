/*
 * Shows the messages of one communication category, reading the selected category and the
 * signed-in user from the shared static Constants. The constructor first sets the title, the row
 * template and the binding context. Then it starts one of two asynchronous loads: GetStudentList
 * for students, GetSentList for staff. GetStudentList syncs from the web, reads the local database
 * and passes each record through AddRecord, or through AddHWRecord when the category is home work.
 * Both methods fill the mpvm.Messages collection. AddHWRecord merges all of one date's records
 * into a single card with up to fifteen titled slots. Both methods also mark Text records as read
 * in the local database, and each load ends by handing mpvm.Messages to MessagesListView as its
 * ItemsSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewPage : ContentPage
    {
        /// <summary>
        /// Holds the Messages collection that every list-building method in this page writes to.
        /// GetStudentList and GetSentList each replace it with a new ObservableCollection before
        /// filling it. AddRecord and AddHWRecord append to it, or insert at index 0 when their
        /// timer flag is set. On that timer path AddHWRecord also searches this collection for an
        /// existing card and removes it. The same collection object is then assigned as
        /// MessagesListView.ItemsSource, so later Add, Insert and Remove calls on it reach the list
        /// on screen.
        /// </summary>
        MainPageViewModel mpvm = new MainPageViewModel();
        /// <summary>
        /// Set once in the constructor from Constants.CategoryId and only read by AddRecord for
        /// Text records. When it is true and a record's emp_id, as a string, differs from the
        /// user's StudentId, the message is built with IsIncoming false and the photo colours. In
        /// every other Text case the message is incoming, with the text colours. It must be set
        /// before GetStudentList runs, which the constructor's order of steps guarantees.
        /// </summary>
        bool IsTwoWayCategory;

        /// <summary>
        /// The order of steps matters. The controls must exist before they are touched. The
        /// category values must be in Constants before the template selector is built. The template
        /// must be set before the binding context. The two-way flag and the category number must be
        /// set before the list load reads them. Both loads are async void, so the constructor
        /// returns while they are still waiting, and the rows appear only after the awaited calls
        /// finish.
        /// </summary>
        public CommunicationViewPage()
        {

            // Creates the controls declared in the XAML, such as TitleLabel, MessagesListView,
            // DescriptionEntry and the four images. Every later line that names one of these
            // controls, or looks one up with FindByName, depends on this call having run first.
            InitializeComponent();

            // Any exception in the setup below is only written to debug output, and the rest of
            // the block is skipped. For example, a failure while setting the ItemTemplate would
            // leave the page without a binding context, without the ScrollToBottom subscription
            // and without any list load. The page would still be shown, with whatever state was
            // reached before the throw.
            try
            {
              
                // The selector reads CategoryNo when it is built.
                Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
                // Read here, before the list load below, because AddRecord checks this flag for
                // every Text record. A change made to the category afterwards does not reach this
                // page, since the value is kept in the instance field.
                IsTwoWayCategory = Constants.GetCategoryTwoWayComm(Constants.CategoryId);
                // The category title goes to both the page Title and the TitleLabel inside the
                // layout, so the same text shows wherever either is displayed.
                Title = Constants.CategoryTitle;
                TitleLabel.Text = Constants.CategoryTitle;
                // Set before the binding context, so rows built from the model's items already use
                // the selector. Staff see their sent list in SentView cells.
                this.MessagesListView.ItemTemplate = Constants.UserInfo.IsStudent ? new CustomConversationViewTemplateSelector() : new DataTemplate(typeof(CustomCells.SentView));
                // The page model gets a reference to this page. Anything that model later does
                // with the page relies on the template and subscriptions set around this line.
                this.BindingContext = new CommunicationViewPageModel(this);
                // The navigation bar's own back button is hidden. BackButtonPressed below does the
                // popping when it is invoked.
                NavigationPage.SetHasBackButton(this, false);

                // Any code that sends the "ScrollToBottom" message with a CommunicationViewPage as
                // the sender makes this page jump to the last row of its list. The callback
                // ignores the sender argument, so it acts on this page's list whichever page
                // instance sent the message.
                MessagingCenter.Subscribe<CommunicationViewPage>(this, "ScrollToBottom", (sender) =>
                {
                    ScrollToLatestItem();
                });
               

                // Four tap recognizers are built and attached to the Camera, Video, Attach and
                // Photos images, each found by its x:Name. FindByName returns null when no element
                // has that name, and the following GestureRecognizers access would then throw.
                // That exception would be caught below, and the rest of the setup, including the
                // list load, would not run.
                var camera_button_tap = new TapGestureRecognizer();
                camera_button_tap.Tapped += (s, e) =>
                {
                };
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

                // Students read the messages they received, staff the list of what they sent.
                if (Constants.UserInfo.IsStudent)
                {
                    // Started without await. GetStudentList shows a loading overlay until the web
                    // sync and the local read are done, and only then sets the list's items.
                    GetStudentList();
                }
                else
                {
                    // Staff get a summary row for each sent communication instead of the
                    // conversation rows. The row template chosen above for non-students is
                    // SentView.
                    GetSentList();
                }

            }
            catch (Exception e)
            {
                // Only the exception message is kept, with no stack trace. The user sees no error,
                // and the page stays in whatever partial state it reached.
                Debug.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Builds one home-work card for the date of StudentRecord from every record in StudentList
        /// with exactly the same tdate. The time part must match as well, since DateTime equality
        /// compares the full value. The first pass collects distinct titles, in the order they
        /// first appear, and each title gets a numbered slot from 1 to 15. Every slot shows its
        /// Text descriptions together with a list of document, image and video attachments. The
        /// finished card is then appended, or inserted at the top when IsTimer is set. Text records
        /// addressed directly to the student are marked read in the database.
        /// </summary>
        void AddHWRecord(eCommunicationsLocal StudentRecord, List<eCommunicationsLocal> StudentList, bool IsTimer)
        {
            // For category number 101 the timer flag is cleared. The card is then built new and
            // appended at the end, as on a first load, instead of replacing an existing card and
            // going to the top.
            if (Constants.CategoryNo == 101) { IsTimer = false; }
            // A local that is set to true and never changed. The fifteen attachment lists are
            // therefore created on each call, and the timer path ends with the card inserted at
            // index 0.
            bool IsHomeWork = true;
            MessageViewModel oMessage;
            // On a first load a new card is created. Its Text label is "Home Work - " plus tdate
            // formatted dd/MM/yyyy, so day and month get two digits each and the year gets four.
            // The "/" in a .NET custom format is replaced by the current culture's date separator,
            // so the label can differ between device cultures. IsDownload is true for any isRead
            // value other than "Y", including null.
            if (!IsTimer)
            {
                oMessage = new MessageViewModel
                {
                    Subject = StudentRecord.description,
                    IsIncoming = true,
                    MessagDateTime = StudentRecord.tdate,
                    Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                    Batch_Ref_Id = 0,
                    HideImg = false,
                    HideContent = true,
                    HideVideoSymbol = false,
                    AttachementUrl = StudentRecord.content_url,
                    BoxBackground = Constants.hw_bg_color,
                    TextColor = Constants.text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = StudentRecord.isRead == "Y" ? false : true,
                    Extension = "",
                    FileType = "",
                    Id = StudentRecord.comm_trans_id,
                    LoadingIcon = "",
                };
            }
            else
            {
                // On the timer path, the first existing card whose Text equals the label this date
                // would get is found and removed. The label is built with the same expression used
                // when the card was created, so the lookup finds it. When no card matches,
                // FirstOrDefault gives null and Remove(null) removes nothing. The reference is
                // then cleared, so the block below builds a fresh card, and any earlier slot
                // contents are dropped rather than added to.
                oMessage = mpvm.Messages.Where(m => m.Text == "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy")).FirstOrDefault();
                mpvm.Messages.Remove(oMessage);
                oMessage = null;
            }
            // The non-timer branch always leaves oMessage non-null, and the timer branch always
            // sets it to null. So this block runs exactly when the card is being rebuilt by the
            // timer path. It builds a card with the same field values as the first-load card
            // above.
            if (oMessage == null)
            {
                oMessage = new MessageViewModel
                {
                    Subject = StudentRecord.description,
                    IsIncoming = true,
                    MessagDateTime = StudentRecord.tdate,
                    Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                    Batch_Ref_Id = 0,
                    HideImg = false,
                    HideContent = true,
                    HideVideoSymbol = false,
                    AttachementUrl = StudentRecord.content_url,
                    BoxBackground = Constants.hw_bg_color,
                    TextColor = Constants.text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = StudentRecord.isRead == "Y" ? false : true,
                    Extension = "",
                    FileType = "",
                    Id = StudentRecord.comm_trans_id,
                    LoadingIcon = "",
                };
            }
            // The fifteen attachment lists have to exist before the slot loop below calls Add on
            // them. Because they are created new here, a rebuilt card starts with empty lists.
            if (IsHomeWork)
            {
                oMessage.HW_Attachments_1 = new List<Attachment_Info>();
                oMessage.HW_Attachments_2 = new List<Attachment_Info>();
                oMessage.HW_Attachments_3 = new List<Attachment_Info>();
                oMessage.HW_Attachments_4 = new List<Attachment_Info>();
                oMessage.HW_Attachments_5 = new List<Attachment_Info>();
                oMessage.HW_Attachments_6 = new List<Attachment_Info>();
                oMessage.HW_Attachments_7 = new List<Attachment_Info>();
                oMessage.HW_Attachments_8 = new List<Attachment_Info>();
                oMessage.HW_Attachments_9 = new List<Attachment_Info>();
                oMessage.HW_Attachments_10 = new List<Attachment_Info>();
                oMessage.HW_Attachments_11 = new List<Attachment_Info>();
                oMessage.HW_Attachments_12 = new List<Attachment_Info>();
                oMessage.HW_Attachments_13 = new List<Attachment_Info>();
                oMessage.HW_Attachments_14 = new List<Attachment_Info>();
                oMessage.HW_Attachments_15 = new List<Attachment_Info>();
            }

            // Every slot starts with the same subject background colour. Nothing later in this
            // method changes these values, so all fifteen slots share it.
            oMessage.HW_BG_1 = Constants.subj_bg_color;
            oMessage.HW_BG_2 = Constants.subj_bg_color;
            oMessage.HW_BG_3 = Constants.subj_bg_color;
            oMessage.HW_BG_4 = Constants.subj_bg_color;
            oMessage.HW_BG_5 = Constants.subj_bg_color;
            oMessage.HW_BG_6 = Constants.subj_bg_color;
            oMessage.HW_BG_7 = Constants.subj_bg_color;
            oMessage.HW_BG_8 = Constants.subj_bg_color;
            oMessage.HW_BG_9 = Constants.subj_bg_color;
            oMessage.HW_BG_10 = Constants.subj_bg_color;
            oMessage.HW_BG_11 = Constants.subj_bg_color;
            oMessage.HW_BG_12 = Constants.subj_bg_color;
            oMessage.HW_BG_13 = Constants.subj_bg_color;
            oMessage.HW_BG_14 = Constants.subj_bg_color;
            oMessage.HW_BG_15 = Constants.subj_bg_color;

            // Slot titles in order of first appearance. List.Contains on strings is an ordinal,
            // case-sensitive match. For example, records titled "Maths", "English", "Maths" give
            // ["Maths", "English"], which become slots 1 and 2. "Maths" and "maths" would take two
            // separate slots.
            List<string> categories = new List<string>();

            // First pass: records for this date whose students field is exactly the user's
            // StudentId as a string. Their titles come first, so direct recipients decide the
            // lowest slot numbers.
            foreach (eCommunicationsLocal scmstd in StudentList.Where(s => s.tdate == StudentRecord.tdate && s.students == Constants.UserInfo.StudentId.ToString()))
            {
                if (!categories.Contains(scmstd.title))
                {
                    categories.Add(scmstd.title);
                }
            }
            // Second pass: records whose result list contains the student. A match needs the id
            // followed by a comma. For id 12, "4,12," matches and "4,12" does not, so the last id
            // in a list needs a trailing comma. The id must also start the list or follow a
            // comma, so "112," does not match id 12.
            foreach (eCommunicationsLocal scmstd in StudentList.Where(s => s.tdate == StudentRecord.tdate && ("," + s.result).Contains("," + Constants.UserInfo.StudentId.ToString() + ",")))
            {
                if (!categories.Contains(scmstd.title))
                {
                    categories.Add(scmstd.title);
                }
            }
            // The slot number starts at 1 and goes up by one for each title (at the end of the
            // loop), even when a title adds no visible content. A sixteenth or later title matches
            // none of the slot checks, so its records add nothing to the card.
            int i = 1;
            // Each title goes through the same per-slot branches. Only the block whose number
            // equals i writes anything, so each title's content lands in exactly one slot.
            foreach (string title in categories)
            {
                // For each title, records addressed directly to the student are used first. Only
                // when there are none does the result-list match below supply the records. So a
                // title that has both kinds shows only the direct ones.
                List<eCommunicationsLocal> examStudents = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title && s.students == Constants.UserInfo.StudentId.ToString()).ToList();
                if (examStudents.Count == 0)
                {
                    examStudents = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title && ("," + s.result).Contains("," + Constants.UserInfo.StudentId.ToString() + ",")).ToList();
                }
                // Each record of the title is handled by its content_type, compared
                // case-sensitively against "Text", "Document", "Image" and lowercase "video". A
                // record with any other type adds nothing. Several types can add to the same slot,
                // and each one sets its own show flag.
                foreach (eCommunicationsLocal scmstd in examStudents)
                {
                    // Text records set the slot's header and description. They add nothing to the
                    // slot's attachment list.
                    if (scmstd.content_type == "Text")
                    {
                        // Slot 1 shows the title as its header. The descriptions of several Text
                        // records with the same title are joined with Environment.NewLine in
                        // record order. For example, "Read chapter 1" followed by "Do exercise 2"
                        // becomes two lines. A null description on the first record leaves the
                        // field null, so the next record's description starts it again.
                        if (i == 1)
                        {
                            oMessage.HW_Show_1 = true;
                            oMessage.HW_Text_1 = scmstd.title;
                            if (oMessage.HW_Desc_1 != null)
                                oMessage.HW_Desc_1 = oMessage.HW_Desc_1 + Environment.NewLine + scmstd.description;
                            else
                                oMessage.HW_Desc_1 = scmstd.description;
                        }
                        // Slots 2 to 15 repeat slot 1's rule with a conditional expression instead
                        // of an if/else: the description is appended on a new line when one is
                        // already set, and assigned otherwise.
                        if (i == 2)
                        {
                            oMessage.HW_Show_2 = true;
                            oMessage.HW_Text_2 = scmstd.title;
                            oMessage.HW_Desc_2 = oMessage.HW_Desc_2 != null ? oMessage.HW_Desc_2 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        // The third distinct title lands here. Its slot number depends on the
                        // order in which titles were first met in the two collection passes, not
                        // on any order of the titles themselves.
                        if (i == 3)
                        {
                            oMessage.HW_Show_3 = true;
                            oMessage.HW_Text_3 = scmstd.title;
                            oMessage.HW_Desc_3 = oMessage.HW_Desc_3 != null ? oMessage.HW_Desc_3 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 4)
                        {
                            oMessage.HW_Show_4 = true;
                            oMessage.HW_Text_4 = scmstd.title;
                            oMessage.HW_Desc_4 = oMessage.HW_Desc_4 != null ? oMessage.HW_Desc_4 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 5)
                        {
                            oMessage.HW_Show_5 = true;
                            oMessage.HW_Text_5 = scmstd.title;
                            oMessage.HW_Desc_5 = oMessage.HW_Desc_5 != null ? oMessage.HW_Desc_5 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 6)
                        {
                            oMessage.HW_Show_6 = true;
                            oMessage.HW_Text_6 = scmstd.title;
                            oMessage.HW_Desc_6 = oMessage.HW_Desc_6 != null ? oMessage.HW_Desc_6 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 7)
                        {
                            oMessage.HW_Show_7 = true;
                            oMessage.HW_Text_7 = scmstd.title;
                            oMessage.HW_Desc_7 = oMessage.HW_Desc_7 != null ? oMessage.HW_Desc_7 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 8)
                        {
                            oMessage.HW_Show_8 = true;
                            oMessage.HW_Text_8 = scmstd.title;
                            oMessage.HW_Desc_8 = oMessage.HW_Desc_8 != null ? oMessage.HW_Desc_8 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 9)
                        {
                            oMessage.HW_Show_9 = true;
                            oMessage.HW_Text_9 = scmstd.title;
                            oMessage.HW_Desc_9 = oMessage.HW_Desc_9 != null ? oMessage.HW_Desc_9 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 10)
                        {
                            oMessage.HW_Show_10 = true;
                            oMessage.HW_Text_10 = scmstd.title;
                            oMessage.HW_Desc_10 = oMessage.HW_Desc_10 != null ? oMessage.HW_Desc_10 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 11)
                        {
                            oMessage.HW_Show_11 = true;
                            oMessage.HW_Text_11 = scmstd.title;
                            oMessage.HW_Desc_11 = oMessage.HW_Desc_11 != null ? oMessage.HW_Desc_11 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 12)
                        {
                            oMessage.HW_Show_12 = true;
                            oMessage.HW_Text_12 = scmstd.title;
                            oMessage.HW_Desc_12 = oMessage.HW_Desc_12 != null ? oMessage.HW_Desc_12 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 13)
                        {
                            oMessage.HW_Show_13 = true;
                            oMessage.HW_Text_13 = scmstd.title;
                            oMessage.HW_Desc_13 = oMessage.HW_Desc_13 != null ? oMessage.HW_Desc_13 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        if (i == 14)
                        {
                            oMessage.HW_Show_14 = true;
                            oMessage.HW_Text_14 = scmstd.title;
                            oMessage.HW_Desc_14 = oMessage.HW_Desc_14 != null ? oMessage.HW_Desc_14 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                        // Slot 15 is the last one this method fills. With more than fifteen
                        // distinct titles on one date, the records of the extra titles are not
                        // shown on the card.
                        if (i == 15)
                        {
                            oMessage.HW_Show_15 = true;
                            oMessage.HW_Text_15 = scmstd.title;
                            oMessage.HW_Desc_15 = oMessage.HW_Desc_15 != null ? oMessage.HW_Desc_15 + Environment.NewLine + scmstd.description : scmstd.description;
                        }
                    }
                    else if (scmstd.content_type == "Document")
                    {
                        // Once isRead is "Y", the entry's Subject is the local file path; until
                        // then it is the remote content_url. AttachementUrl holds the extension
                        // with every dot removed. For example, ".pdf" gives "pdf", and ".tar.gz"
                        // would give "targz". Extension keeps the original value with its dot.
                        // IsDownload is true until the record is marked read.
                        if (i == 1)
                        {
                            oMessage.HW_Attach_Show_1 = true;
                            oMessage.HW_Doc_Show_1 = true;
                            oMessage.HW_Attachments_1.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // The second slot takes its documents in the order the records appear in
                        // StudentList. Several documents under one title all go into
                        // HW_Attachments_2 as separate entries.
                        if (i == 2)
                        {
                            oMessage.HW_Attach_Show_2 = true;
                            oMessage.HW_Doc_Show_2 = true;
                            oMessage.HW_Attachments_2.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 3)
                        {
                            oMessage.HW_Attach_Show_3 = true;
                            oMessage.HW_Doc_Show_3 = true;
                            oMessage.HW_Attachments_3.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 4)
                        {
                            oMessage.HW_Attach_Show_4 = true;
                            oMessage.HW_Doc_Show_4 = true;
                            oMessage.HW_Attachments_4.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 5)
                        {
                            oMessage.HW_Attach_Show_5 = true;
                            oMessage.HW_Doc_Show_5 = true;
                            oMessage.HW_Attachments_5.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 6)
                        {
                            oMessage.HW_Attach_Show_6 = true;
                            oMessage.HW_Doc_Show_6 = true;
                            oMessage.HW_Attachments_6.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 7)
                        {
                            oMessage.HW_Attach_Show_7 = true;
                            oMessage.HW_Doc_Show_7 = true;
                            oMessage.HW_Attachments_7.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 8)
                        {
                            oMessage.HW_Attach_Show_8 = true;
                            oMessage.HW_Doc_Show_8 = true;
                            oMessage.HW_Attachments_8.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 9)
                        {
                            oMessage.HW_Attach_Show_9 = true;
                            oMessage.HW_Doc_Show_9 = true;
                            oMessage.HW_Attachments_9.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 10)
                        {
                            oMessage.HW_Attach_Show_10 = true;
                            oMessage.HW_Doc_Show_10 = true;
                            oMessage.HW_Attachments_10.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 11)
                        {
                            oMessage.HW_Attach_Show_11 = true;
                            oMessage.HW_Doc_Show_11 = true;
                            oMessage.HW_Attachments_11.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 12)
                        {
                            oMessage.HW_Attach_Show_12 = true;
                            oMessage.HW_Doc_Show_12 = true;
                            oMessage.HW_Attachments_12.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 13)
                        {
                            oMessage.HW_Attach_Show_13 = true;
                            oMessage.HW_Doc_Show_13 = true;
                            oMessage.HW_Attachments_13.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 14)
                        {
                            oMessage.HW_Attach_Show_14 = true;
                            oMessage.HW_Doc_Show_14 = true;
                            oMessage.HW_Attachments_14.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // Documents of the fifteenth title end up in the last attachment list.
                        // Documents of any later title are not added anywhere.
                        if (i == 15)
                        {
                            oMessage.HW_Attach_Show_15 = true;
                            oMessage.HW_Doc_Show_15 = true;
                            oMessage.HW_Attachments_15.Add(new Attachment_Info
                            {
                                Subject = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.content_ext.Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Documents",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                    }
                    else if (scmstd.content_type == "Image")
                    {
                        // Until the image is read, AttachementUrl points at the thumbnail,
                        // content_thumb_url. Once isRead is "Y", it points at the local copy.
                        // Extension and the FileType "Images" travel with the entry, and the image
                        // show flag for this slot is set.
                        if (i == 1)
                        {
                            oMessage.HW_Attach_Show_1 = true;
                            oMessage.HW_Img_Show_1 = true;
                            oMessage.HW_Attachments_1.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // As in slot 1, one image entry is added for each Image record under this
                        // slot's title, each with its own Id taken from comm_trans_id.
                        if (i == 2)
                        {
                            oMessage.HW_Attach_Show_2 = true;
                            oMessage.HW_Img_Show_2 = true;
                            oMessage.HW_Attachments_2.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 3)
                        {
                            oMessage.HW_Attach_Show_3 = true;
                            oMessage.HW_Img_Show_3 = true;
                            oMessage.HW_Attachments_3.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 4)
                        {
                            oMessage.HW_Attach_Show_4 = true;
                            oMessage.HW_Img_Show_4 = true;
                            oMessage.HW_Attachments_4.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 5)
                        {
                            oMessage.HW_Attach_Show_5 = true;
                            oMessage.HW_Img_Show_5 = true;
                            oMessage.HW_Attachments_5.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 6)
                        {
                            oMessage.HW_Attach_Show_6 = true;
                            oMessage.HW_Img_Show_6 = true;
                            oMessage.HW_Attachments_6.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 7)
                        {
                            oMessage.HW_Attach_Show_7 = true;
                            oMessage.HW_Img_Show_7 = true;
                            oMessage.HW_Attachments_7.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 8)
                        {
                            oMessage.HW_Attach_Show_8 = true;
                            oMessage.HW_Img_Show_8 = true;
                            oMessage.HW_Attachments_8.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 9)
                        {
                            oMessage.HW_Attach_Show_9 = true;
                            oMessage.HW_Img_Show_9 = true;
                            oMessage.HW_Attachments_9.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 10)
                        {
                            oMessage.HW_Attach_Show_10 = true;
                            oMessage.HW_Img_Show_10 = true;
                            oMessage.HW_Attachments_10.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 11)
                        {
                            oMessage.HW_Attach_Show_11 = true;
                            oMessage.HW_Img_Show_11 = true;
                            oMessage.HW_Attachments_11.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 12)
                        {
                            oMessage.HW_Attach_Show_12 = true;
                            oMessage.HW_Img_Show_12 = true;
                            oMessage.HW_Attachments_12.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 13)
                        {
                            oMessage.HW_Attach_Show_13 = true;
                            oMessage.HW_Img_Show_13 = true;
                            oMessage.HW_Attachments_13.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 14)
                        {
                            oMessage.HW_Attach_Show_14 = true;
                            oMessage.HW_Img_Show_14 = true;
                            oMessage.HW_Attachments_14.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // The last image slot. The rule for choosing between the thumbnail and the
                        // local copy is the same as in every other image slot.
                        if (i == 15)
                        {
                            oMessage.HW_Attach_Show_15 = true;
                            oMessage.HW_Img_Show_15 = true;
                            oMessage.HW_Attachments_15.Add(new Attachment_Info
                            {
                                Subject = scmstd.description,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = scmstd.isRead == "Y" ? scmstd.content_url_local : scmstd.content_thumb_url,
                                BoxBackground = Constants.photo_bg_color,
                                TextColor = Constants.photo_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = scmstd.content_ext,
                                FileType = "Images",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                    }
                    else if (scmstd.content_type == "video")
                    {
                        // Subject keeps the full content_url. The thumbnail address is built by
                        // removing the youtu.be short-link prefix, which leaves the video id, and
                        // putting that id into an img.youtube.com path that ends in mqdefault.jpg.
                        // A content_url in any other form is left whole inside that path.
                        // Extension and FileType stay empty for videos.
                        if (i == 1)
                        {
                            oMessage.HW_Attach_Show_1 = true;
                            oMessage.HW_Video_Show_1 = true;
                            oMessage.HW_Attachments_1.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // Slot 2 videos use the same thumbnail construction as slot 1. The play
                        // icon, videoplay.png, replaces the download icon used by documents and
                        // images.
                        if (i == 2)
                        {
                            oMessage.HW_Attach_Show_2 = true;
                            oMessage.HW_Video_Show_2 = true;
                            oMessage.HW_Attachments_2.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 3)
                        {
                            oMessage.HW_Attach_Show_3 = true;
                            oMessage.HW_Video_Show_3 = true;
                            oMessage.HW_Attachments_3.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 4)
                        {
                            oMessage.HW_Attach_Show_4 = true;
                            oMessage.HW_Video_Show_4 = true;
                            oMessage.HW_Attachments_4.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 5)
                        {
                            oMessage.HW_Attach_Show_5 = true;
                            oMessage.HW_Video_Show_5 = true;
                            oMessage.HW_Attachments_5.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 6)
                        {
                            oMessage.HW_Attach_Show_6 = true;
                            oMessage.HW_Video_Show_6 = true;
                            oMessage.HW_Attachments_6.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 7)
                        {
                            oMessage.HW_Attach_Show_7 = true;
                            oMessage.HW_Video_Show_7 = true;
                            oMessage.HW_Attachments_7.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 8)
                        {
                            oMessage.HW_Attach_Show_8 = true;
                            oMessage.HW_Video_Show_8 = true;
                            oMessage.HW_Attachments_8.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 9)
                        {
                            oMessage.HW_Attach_Show_9 = true;
                            oMessage.HW_Video_Show_9 = true;
                            oMessage.HW_Attachments_9.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 10)
                        {
                            oMessage.HW_Attach_Show_10 = true;
                            oMessage.HW_Video_Show_10 = true;
                            oMessage.HW_Attachments_10.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 11)
                        {
                            oMessage.HW_Attach_Show_11 = true;
                            oMessage.HW_Video_Show_11 = true;
                            oMessage.HW_Attachments_11.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 12)
                        {
                            oMessage.HW_Attach_Show_12 = true;
                            oMessage.HW_Video_Show_12 = true;
                            oMessage.HW_Attachments_12.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 13)
                        {
                            oMessage.HW_Attach_Show_13 = true;
                            oMessage.HW_Video_Show_13 = true;
                            oMessage.HW_Attachments_13.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        if (i == 14)
                        {
                            oMessage.HW_Attach_Show_14 = true;
                            oMessage.HW_Video_Show_14 = true;
                            oMessage.HW_Attachments_14.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                        // The last video slot. Like the document and image branches, it only
                        // changes the card when the record's title holds the fifteenth position.
                        if (i == 15)
                        {
                            oMessage.HW_Attach_Show_15 = true;
                            oMessage.HW_Video_Show_15 = true;
                            oMessage.HW_Attachments_15.Add(new Attachment_Info
                            {
                                Subject = scmstd.content_url,
                                IsIncoming = true,
                                MessagDateTime = scmstd.tdate,
                                Text = scmstd.title,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "videoplay.png",
                                AttachementUrl = "http://img.youtube.com/vi/" + scmstd.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                                BoxBackground = Constants.video_bg_color,
                                TextColor = Constants.video_text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = scmstd.isRead == "Y" ? false : true,
                                Extension = "",
                                FileType = "",
                                Id = scmstd.comm_trans_id,
                                LoadingIcon = "",
                            });
                        }
                    }
                }
                // Goes up once per title, after all of that title's records are placed, so the
                // next title goes into the next slot.
                i++;
            }
            // A first-load card is appended, which keeps the order in which GetStudentList meets
            // the dates. A timer rebuild goes to index 0, because IsHomeWork is always true here.
            // A timer-path card therefore moves to the top, even though its earlier copy may have
            // been lower in the list.
            if (!IsTimer)
            {
                mpvm.Messages.Add(oMessage);
            }
            else if (IsHomeWork)
            {
                mpvm.Messages.Insert(0, oMessage);
            }
                // Only Text records addressed directly to the student on this date are marked
                // read. Each is fetched again from the database by comm_trans_id, its local path
                // is cleared and isRead is set to "Y". Documents, images, videos and records
                // matched only through the result list are left as they are. The card already
                // built keeps the IsDownload values it was given.
                foreach (eCommunicationsLocal scmstd in StudentList.Where(s => s.tdate == StudentRecord.tdate && s.students == Constants.UserInfo.StudentId.ToString()))
                {
                    if (scmstd.content_type == "Text")
                    {
                        eCommunicationsLocal oComm = App.Database.Get_eCommunicationById(scmstd.comm_trans_id);
                        if (oComm != null)
                        {
                            oComm.content_url_local = "";
                            oComm.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(oComm);
                        }
                    }
                }
            
        }
        /// <summary>
        /// Adds one list row for a single record, shaped by its content_type: Text, Document, Image
        /// or lowercase "video". Any other type adds nothing. IsTimer chooses between appending the
        /// row and inserting it at index 0. Only the Text branch writes to the database; the other
        /// branches only add the row.
        /// </summary>
        private void AddRecord(Models.eCommunicationsLocal StudentRecord, List<Models.eCommunicationsLocal> StudentList, bool IsTimer)
        {
            if (StudentRecord.content_type == "Text")
            {
                // In a two-way category, a Text record whose emp_id differs from the user's
                // StudentId, compared as strings, becomes a row with IsIncoming false and the
                // photo colours. A record whose emp_id equals the StudentId falls to the else
                // branch and is shown as incoming, with the text colours.
                if (IsTwoWayCategory && StudentRecord.emp_id.ToString() != Constants.UserInfo.StudentId.ToString())
                {
                    if (!IsTimer)
                    {

                        // The row carries the description as Subject and the title as Text. Its
                        // IsDownload flag comes from the record's isRead at this moment, so a
                        // database write made afterwards in this method does not change the row.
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
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, new MessageViewModel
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
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                }
                else
                {
                    // The one-way case, or a record whose emp_id matches the user: an incoming row
                    // with the text colours, appended on first load and put at the top on the
                    // timer path.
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
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, new MessageViewModel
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
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }

                }


                // The Text record is marked read only when the loaded StudentList holds no unread,
                // non-Text record of the same communication_id addressed to this student. For
                // example, if a communication has a text and an unread image, the text stays
                // unread in the database until the image's isRead is "Y". The check uses the list
                // as it was loaded, not fresh database values.
                if (StudentList.Where(c => c.communication_id == StudentRecord.communication_id && (c.students == Constants.UserInfo.StudentId.ToString()
                            && c.isRead != "Y" && c.content_type != "Text")).Count() == 0)
                {
                    // The record is fetched again by comm_trans_id, so the database copy is the
                    // one updated. When nothing is found under that id, the write is skipped.
                    Models.eCommunicationsLocal StudentRecord_ = App.Database.Get_eCommunicationById(StudentRecord.comm_trans_id);
                    if (StudentRecord_ != null)
                    {
                        StudentRecord_.content_url_local = "";
                        StudentRecord_.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(StudentRecord_);
                    }

                }
            }
            else if (StudentRecord.content_type == "Document")
            {
                // A document row. Subject is the local path once read and the remote URL before
                // that. AttachementUrl is the extension without its dots, as in the home-work
                // slots, and FileType "Documents" goes with it.
                if (!IsTimer)
                {
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_url,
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
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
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
                        Subject = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_url,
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
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Documents",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
            else if (StudentRecord.content_type == "Image")
            {
                // An image row. It shows the thumbnail until it is read and the local copy after
                // that. It uses the photo colours, FileType "Images" and the record's extension.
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
                        AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Insert(0, new MessageViewModel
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
                        AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
            else if (StudentRecord.content_type == "video")
            {
                // A video row. Subject keeps the full link, and AttachementUrl is the thumbnail
                // address built from the id left after removing the short-link prefix. Extension
                // and FileType stay empty.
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
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Insert(0, new MessageViewModel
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
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
        }
        /// <summary>
        /// Covers the whole student load. A black-masked loading overlay is shown, the web sync is
        /// awaited, and the local database is then read, either for one notification's
        /// communication or for everything. Rows are built into a new Messages collection, which
        /// becomes the ListView's items, and the overlay is hidden. Because the method is async
        /// void, callers cannot await it, so the constructor carries on before the rows exist.
        /// </summary>
        async void GetStudentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            await App.GeteCommunicationsWeb();
            // A tapped notification opens its own message only, once.
            List<eCommunicationsLocal> StudentList = (Constants.IsNotificationClicked
                ? App.Database.Get_eCommunicationsForSingle(Constants.NotificationCommunicationId)
                : App.Database.Get_eCommunications()).ToList();
            // Cleared straight after the read, so the next load of this page shows the full list
            // again unless another notification sets the flag.
            Constants.IsNotificationClicked = false;
            // A new collection is started on each load, so rows from an earlier load are not kept.
            // It is given to the ListView only after the loop, so the list receives every row at
            // once.
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            // Only records whose students field equals the StudentId start a row or a card.
            // Records matched only through their result list can still show up inside a home-work
            // card, because AddHWRecord searches the whole StudentList.
            foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => s.students == Constants.UserInfo.StudentId.ToString()))
            {
                // Home work is shown as one card a day, everything else message by message.
                if (Constants.CategoryNo != (int)UserRights.CategoryType.HomeWork)
                {
                    AddRecord(StudentRecord, StudentList, false);
                }
                else if (!mpvm.Messages.Any(m => m.MessagDateTime == StudentRecord.tdate))
                {
                    AddHWRecord(StudentRecord, StudentList, false);
                }
            }
            // Handing over the populated collection shows the rows. Later Add, Insert or Remove
            // calls on mpvm.Messages update the list directly, because this is the same object.
            MessagesListView.ItemsSource = mpvm.Messages;
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Loads the staff member's sent communications for the current category. When
        /// Constants.NotApprove is set, the not-approved endpoint is called with the selected class
        /// ids and ShowApprove is turned on; otherwise the plain sent list is requested. Each
        /// result becomes a summary row, and a null result leaves the list empty rather than
        /// failing.
        /// </summary>
        async void GetSentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            bool ShowApprove = false;
            List<Models.eCommunicationView> results;
            if (Constants.NotApprove)
            {
                results = await App.TodoManager.GetSentListNotApproveAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId, Constants.SelClsIds);
                // Only this branch sets ShowApprove. The row built below uses it to set
                // HideVideoSymbol, so this flag is the only field that differs between the two
                // modes.
                ShowApprove = true;
            }
            else
            {
                results = await App.TodoManager.GetSentListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId);
            }
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            if (results != null)
            {
                foreach (var item in results)
                {
                    // Counts go into spare text fields of the row as labelled strings: FileType
                    // "Sent: n", Extension "Reach: n", AttachementUrl "Read: n", Subject "UnRead:
                    // n" and Title "Class: …". For example, NoofStudents 30 and NoofRead 12 give
                    // "Sent: 30" and "Read: 12". Id holds communication_id, not a per-recipient
                    // id.
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Text = item.title,
                        IsIncoming = true,
                        MessagDateTime = item.tdate,
                        FileType = "Sent: " + item.NoofStudents,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = false,
                        HideVideoSymbol = ShowApprove ? true : false,
                        Extension = "Reach: " + item.NoofSent,
                        AttachementUrl = "Read: " + item.NoofRead,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        Subject = "UnRead: " + item.NoofUnRead,
                        Id = item.communication_id,
                        Title = "Class: " + item.Course,
                    });
                }
            }
            // As in the student load, the finished collection is given to the ListView in one
            // step, and the loading overlay closes after it.
            MessagesListView.ItemsSource = mpvm.Messages;
            UserDialogs.Instance.HideLoading();
        }
        private void MessagesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private void MessagesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
        [Obsolete]
        public async void DeleteItem(int CommunicationId, int Id)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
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
        /// Together with the Unfocused handler below, this makes the entry act as if it had a
        /// placeholder: the text "Type Here" in gray stands for empty. On focus the text is cleared
        /// and turned black, but only when it is exactly "Type Here". Any other text, including a
        /// different case, stays.
        /// </summary>
        private void DescriptionEntry_Focused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals("Type Here"))
            {
                DescriptionEntry.Text = "";
                DescriptionEntry.TextColor = Color.Black;
            }
        }

        /// <summary>
        /// When focus leaves an empty entry, the gray "Type Here" text is put back. Entries
        /// containing only spaces are not counted as empty, so they keep their spaces.
        /// </summary>
        private void DescriptionEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals(""))
            {
                DescriptionEntry.Text = "Type Here";
                DescriptionEntry.TextColor = Color.Gray;
            }
        }
        /// <summary>
        /// Pops this page with animation. The call is not awaited, so this handler returns before
        /// the pop finishes.
        /// </summary>
        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// Jumps to the last row without animation. The cast succeeds for the ObservableCollection
        /// set by either loader, because that type implements IList. With a null source, a source
        /// of another type or an empty list, nothing happens. Rows that the timer paths insert at
        /// index 0 sit at the top, not at the row this scrolls to.
        /// </summary>
        private void ScrollToLatestItem()
        {
            var items = MessagesListView.ItemsSource as System.Collections.IList;
            if (items != null && items.Count > 0)
                MessagesListView.ScrollTo(items[items.Count - 1], ScrollToPosition.End, false);
        }
    }
}
