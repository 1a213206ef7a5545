using Xamarin.Forms;
using TeachersApp.Helpers;
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using TeachersApp.Models;
using System.Collections.ObjectModel;

namespace TeachersApp
{
    public partial class CommunicationPreviewPage : ContentPage
    {
        /// <summary>
        /// Holds the Messages collection that GetCommunicationList rebuilds and binds; each load
        /// replaces the collection rather than clearing it.
        /// </summary>
        public MainPageViewModel mpvm = new MainPageViewModel();
        [Obsolete]
        public CommunicationPreviewPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Preview";
            // The Approve action is added only if the flag is set when the page is built; changing
            // the flag later neither adds nor removes the button.
            if (Constants.NotApprove)
                this.ToolbarItems.Add(new ToolbarItem("Approve", "", UploadPhoto, ToolbarItemOrder.Primary, 0));
            // The selector is set before any items arrive so that each MessageViewModel is given
            // its template as it is added.
            MessagesListView.ItemTemplate = new HWSentDataTemplateSelector();
            // This call is not awaited, so the constructor returns while the fetch is still
            // running behind the loading dialog.
            GetCommunicationList();
        }
        [Obsolete]
        async void UploadPhoto()
        {
            // An id of zero or below means there is nothing to approve, so the action does nothing
            // and shows no message.
            if (Constants.CommunicationId > 0)
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                var status = await App.TodoManager.eCommApproveAsync(Constants.UserInfo.SchoolId, Constants.CommunicationId.ToString(), "Y");
                UserDialogs.Instance.HideLoading();
                // Any status text containing "Success" counts as approval; any other response
                // falls through silently once the loading dialog has closed.
                if (status.Contains("Success"))
                {
                    // Reset so that later pages do not treat this communication as the current
                    // one.
                    Constants.CommunicationId = 0;
                    await DisplayAlert("", "eCommunication information successfully approved.", "OK");
                    // Pushes a new home page on top of the navigation stack instead of popping
                    // back to an earlier page.
                    await Navigation.PushAsync(new HomePageNew());
                }
            }
        }
        public async void GetCommunicationList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // Fetches the items for the user's school and the current communication id; each item
            // becomes at most one message.
            var AllMediaList = await App.TodoManager.GetCommunicationListAsync(Constants.UserInfo.SchoolId, Constants.CommunicationId);
            // A new collection is filled completely and only then assigned to ItemsSource, so the
            // list is rebound once per load.
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            foreach (var StudentRecord in AllMediaList)
            {
                AddRecord(StudentRecord, AllMediaList);
            }
            MessagesListView.ItemsSource = mpvm.Messages;
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Maps one record to a MessageViewModel by an exact, case-sensitive match on content_type;
        /// a record with any other type adds nothing. The list parameter is not read. In every
        /// branch IsDownload is true unless isRead is "Y".
        /// </summary>
        private void AddRecord(TeachersApp.Models.eCommunications StudentRecord, List<TeachersApp.Models.eCommunications> StudentList)
        {
            if (StudentRecord.content_type == "Text")
            {
                mpvm.Messages.Add(new MessageViewModel()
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
                    LoadingIcon = "",
                    IsDelete = true,
                    CommunicationId = StudentRecord.communication_id
                });
            }
            else if (StudentRecord.content_type == "Document")
            {
                // Once read, a document shows its local path as Subject, otherwise its remote URL;
                // AttachementUrl holds the extension with its dots removed, so ".pdf" becomes
                // "pdf".
                mpvm.Messages.Add(new MessageViewModel()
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
                    LoadingIcon = "",
                    IsDelete = true,
                    CommunicationId = StudentRecord.communication_id
                });
            }
            else if (StudentRecord.content_type == "Image")
            {
                // A read image points at its local copy; an unread one shows the thumbnail URL
                // until it is downloaded.
                mpvm.Messages.Add(new MessageViewModel()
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
                    LoadingIcon = "",
                    IsDelete = true,
                    CommunicationId = StudentRecord.communication_id
                });
            }
            else if (StudentRecord.content_type == "video")
            {
                // Builds a YouTube thumbnail address by stripping the short-link prefix from
                // content_url, which leaves the video id. A link in any other form is inserted
                // whole and unchanged.
                mpvm.Messages.Add(new MessageViewModel()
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
                    LoadingIcon = "",
                    IsDelete = true,
                    CommunicationId = StudentRecord.communication_id
                });
            }
        }
        /// <summary>
        /// Deletes item Id of the given communication for the user's school. On success the only
        /// visible effect is an alert, and any exception raised while showing that alert is
        /// swallowed.
        /// </summary>
        public async void DeleteItem(int CommunicationId, int Id)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            var status = await App.TodoManager.eCommDeleteAsync(Constants.UserInfo.SchoolId, CommunicationId, Id);
            UserDialogs.Instance.HideLoading();
            if (status.Contains("Success"))
            {
                try
                {
                    await DisplayAlert("", "Communication information deleted.", "OK");
                }
                catch (Exception)
                { }
            }
        }
        #region "Navigation"      
        /// <summary>
        /// Pops this page with animation; the returned task is not awaited.
        /// </summary>
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        #endregion
        /// <summary>
        /// On each size change, sets the iOSSafeArea element's height to the stored safe-area
        /// height when that setting is enabled; otherwise the element's height is left unchanged.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
