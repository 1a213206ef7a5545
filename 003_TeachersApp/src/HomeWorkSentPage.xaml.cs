/*
 * Loads communication records and shows them as a chat-style list of message rows. The list uses
 * HWSentDataTemplateSelector to pick a layout for each row. Each loader checks or fetches data,
 * rebuilds mpvm.Messages from scratch, binds it to MessagesListView and hides the loading dialog
 * it opened. Search later filters whatever mpvm.Messages holds at that moment. Navigation goes
 * back with the back button. When safe-area support is on, a spacer is sized to the safe area.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeWorkSentPage : ContentPage
    {
        /// <summary>
        /// Holds the single Messages collection that every loader replaces and that Search_List
        /// filters.
        /// </summary>
        MainPageViewModel mpvm = new MainPageViewModel();
		public HomeWorkSentPage ()
		{
			// Must run first, because TitleLabel, MessagesListView and the other named XAML
			// elements exist only after it.
			InitializeComponent ();

            TitleLabel.Text = "Home Work - Sent List";
            MessagesListView.ItemTemplate = new HWSentDataTemplateSelector();
            // Runs without being awaited, so the constructor returns and the page can appear while
            // data is still loading.
            GetStudentList();
        }
        /// <summary>
        /// Despite its name, it loads eCommunications records. It refreshes them from the web, then
        /// reads the local database copy, so the list reflects whatever App.GeteCommunicationsWeb
        /// stored.
        /// </summary>
        async void GetStudentList()
        {


            // With no connection it only shows an alert and returns. No loading dialog has been
            // opened yet, so nothing needs hiding.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

           
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            // Awaited before the database read, so the local query sees the refreshed data rather
            // than the previous copy.
            await App.GeteCommunicationsWeb();

            List<eCommunicationsLocal> resource = App.Database.Get_eCommunications().ToList();


            // A fresh collection is built on every load, so rows from an earlier load are not
            // kept.
            mpvm.Messages = new System.Collections.ObjectModel.ObservableCollection<MessageViewModel>();
            foreach (eCommunicationsLocal vg in resource)
            {
                // Content types are matched exactly and case-sensitively ("Text", "Document",
                // "Image", "video"). A record with any other content_type produces no row.
                if (vg.content_type == "Text")
                {
                    // Text rows show the inline content and hide the attachment area. IsDownload
                    // is true unless isRead is exactly "Y".
                    mpvm.Messages.Add(new MessageViewModel()
                    {
                        Subject = vg.description,
                        IsIncoming = true,
                        MessagDateTime = vg.tdate,
                        Text = vg.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = vg.content_url,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = vg.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = vg.comm_trans_id

                    });
                }
                else if (vg.content_type == "Document")
                {
                    // For documents, AttachementUrl holds the extension with its dots removed,
                    // e.g. ".pdf" becomes "pdf", rather than a web address.
                    mpvm.Messages.Add(new MessageViewModel()
                    {
                        Subject = vg.description,
                        IsIncoming = true,
                        MessagDateTime = vg.tdate,
                        Text = vg.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = vg.content_ext.Replace(".", ""),
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = vg.isRead == "Y" ? false : true,
                        Extension = vg.content_ext,
                        FileType = "Documents",
                        Id = vg.comm_trans_id

                    });
                }
                else if (vg.content_type == "Image")
                {
                    // An image already read ("Y") points at its local copy. An unread one shows
                    // the remote thumbnail until downloaded.
                    mpvm.Messages.Add(new MessageViewModel()
                    {
                        Subject = vg.description,
                        IsIncoming = true,
                        MessagDateTime = vg.tdate,
                        Text = vg.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = (vg.isRead == "Y") ? vg.content_url_local : vg.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = vg.isRead == "Y" ? false : true,
                        Extension = vg.content_ext,
                        FileType = "Images",
                        Id = vg.comm_trans_id

                    });
                }
                else if (vg.content_type == "video")
                {
                    // For videos, Subject carries the video address itself, and the thumbnail is
                    // built from the id left after stripping the YouTube short-link prefix.
                    mpvm.Messages.Add(new MessageViewModel()
                    {

                        Subject = vg.content_url,
                        IsIncoming = true,
                        MessagDateTime = vg.tdate,
                        Text = vg.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "videoplay.png",
                        AttachementUrl = "http://img.youtube.com/vi/" + (vg.content_url.Replace("https://youtu.be/", "")) + "/mqdefault.jpg",
                        BoxBackground = Constants.video_bg_color,
                        TextColor = Constants.video_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = vg.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = vg.comm_trans_id

                    });
                }
            }

            // The list is bound only after every row has been added.
            MessagesListView.ItemsSource = mpvm.Messages;

            UserDialogs.Instance.HideLoading();
        }

          
        /// <summary>
        /// Builds rows from three server sources in turn: the homework sent list, the photo gallery
        /// and the video gallery. It awaits each request before moving on. It shows a loading
        /// dialog but does not check connectivity first.
        /// </summary>
        async void GetSentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            // The student and campus ids come from the shared Constants.UserInfo, which must be
            // filled before this runs.
            List<z_from_school> resource = await App.TodoManager.GetHomeWorkSentListAsync(Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);


            mpvm.Messages = new System.Collections.ObjectModel.ObservableCollection<MessageViewModel>();
            for (int i = 1; i <= 3; i++)
            {
                foreach (z_from_school hs in resource)
                {
                    bool HideImg = false, HideContent = false;
                    string Thumbpath = "";

                    HideImg = false;
                    HideContent = true;
                    Thumbpath = "";
                 
                    mpvm.Messages.Add(new MessageViewModel()
                    {
                        Subject = hs.title,
                        IsIncoming = true,
                        MessagDateTime = hs.tdate,
                        Text = hs.sname,
                        Batch_Ref_Id = hs.reg_id,
                        HideImg = HideImg,
                        HideContent = HideContent,
                        AttachementUrl = Thumbpath,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand

                    });
                }
            }

            // The photo query passes SchoolId and CampusId plus a third argument of 0.
            List<PhotoGallery> pg = await App.TodoManager.GetPhotosListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId, 0);


            // Photo rows use the large image path as their picture and the caption as their text,
            // with an empty subject.
            foreach (PhotoGallery vg in pg)
            {
                bool HideImg = true, HideContent = false;
                mpvm.Messages.Add(new MessageViewModel()
                {

                    Subject = "",
                    IsIncoming = true,
                    MessagDateTime = vg.EntryDate,
                    Text = vg.PhotoCaption,
                    Batch_Ref_Id = 0,
                    HideImg = HideImg,
                    HideContent = HideContent,
                    AttachementUrl = vg.Path_Large,
                    HideVideoSymbol = false,
                    BoxBackground = Constants.photo_bg_color,
                    TextColor = Constants.photo_text_color,
                    RowType = LayoutOptions.FillAndExpand

                });
            }


            List<VideoGallery> vgs = await App.TodoManager.GetVideosListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId);


            // Each video row's thumbnail depends on its host. A YouTube short link gets a
            // thumbnail address built from its id. A Vimeo link has the host prefix stripped and
            // that id is looked up. Any other address leaves the thumbnail empty.
            foreach (VideoGallery vg in vgs)
            {
                string thumb = "";
                string title = "";
                if (vg.VideoPath.Contains("https://youtu.be/"))
                {

                    thumb = "http://img.youtube.com/vi/" + (vg.VideoPath.Replace("https://youtu.be/", "")) + "/mqdefault.jpg";


                }
                else if (vg.VideoPath.Contains("https://vimeo.com"))
                {
                    thumb = vg.VideoPath.Replace("https://vimeo.com/", "");
                    Vimeo vm = await App.TodoManager.GetVimeoAsync(thumb);
                    // If the lookup returns null, thumb keeps the stripped Vimeo path instead of
                    // an image address.
                    if (vm != null)
                    {
                        thumb = vm.thumbnail_medium;
                    }
                }



                // Video rows always get an empty Text and the current time as their date, because
                // the gallery item supplies neither here.
                bool HideImg = true, HideContent = false;
                mpvm.Messages.Add(new MessageViewModel()
                {

                    Subject = vg.VideoPath,
                    IsIncoming = true,
                    MessagDateTime = DateTime.Now,
                    Text = title,
                    Batch_Ref_Id = 0,
                    HideImg = HideImg,
                    HideContent = HideContent,
                    AttachementUrl = thumb,
                    HideVideoSymbol = true,
                    BoxBackground = Constants.video_bg_color,
                    TextColor = Constants.video_text_color,
                    RowType = LayoutOptions.FillAndExpand

                });
            }

            MessagesListView.ItemsSource = mpvm.Messages;

            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// The filter is a case-sensitive substring match on Text. An empty or null entry matches
        /// every row with non-null Text, and rows with null Text are always excluded.
        /// </summary>
        void Search_List()
        {
            string keyword = SearchEntry.Text ?? "";
            // Where is evaluated lazily over mpvm.Messages, so the list shows the filtered rows
            // without replacing the stored collection. Running the search again with an empty
            // entry brings back every row with Text.
            MessagesListView.ItemsSource = mpvm.Messages.Where(m => m.Text != null && m.Text.Contains(keyword));
        }
        void MyListView_OnItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            MessagesListView.SelectedItem = null; //Keeps the cellview from being highlight after being clicked.
        }

        void MyListView_OnItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            MessagesListView.SelectedItem = null; //Keeps the cellview from being highlight after being clicked.
        }

        /// <summary>
        /// Search runs only when the button is pressed, not as the entry text changes.
        /// </summary>
        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            Search_List();
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops with animation. The returned task is not awaited, so the handler returns before
            // the transition finishes.
            Navigation.PopAsync(true);
        }
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When safe-area support is off, the spacer keeps whatever height it already has.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }


    
    }
}
