using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Rg.Plugins.Popup.Services;
using TeachersApp.Models;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class LearnChaptersPage : ContentPage
    {
        /// <summary>
        /// Kept from the constructor because both the chapter request and StatusButton_Clicked need
        /// them later.
        /// </summary>
        int SubjectId;
        int classId;
        public LearnChaptersPage(int subjectId, string SubjectName, int ClassId, string ClassName)
        {
            InitializeComponent();
            SubjectId = subjectId;
            classId = ClassId;
            if (Constants.UserInfo.IsStudent)
            {
                Title = "Learn - " + SubjectName;
                TitleLabel.Text = "Learn - " + SubjectName;
            }
            else
            {
                Title = "Learn - " + ClassName + " - " + SubjectName;
                TitleLabel.Text = "Learn - " + ClassName + " - " + SubjectName;
            }
            // This is an async void call that is not awaited, so the page appears before the list
            // arrives.
            GetChaptersList();
        }

        private async void GetChaptersList()
        {

            // The offline check returns before ShowLoading, so there is no loading indicator to
            // hide on this path.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            int studentId = Constants.UserInfo.StudentId;
            if (!Constants.UserInfo.IsStudent)
            {
                // Subtracting the value from itself gives 0 for non-students, for example 57 - 57
                // = 0.
                studentId = studentId - Constants.UserInfo.StudentId;
            }
            List<eCommunications> list = await App.TodoManager.GetLearnListAsync(Constants.UserInfo.SchoolId, studentId, Constants.CategoryId, Constants.UserInfo.CampusId, classId, SubjectId);
            // A null result is reported as a connection problem, and HideLoading below still runs
            // after either branch.
            if (list == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                foreach (var l in list)
                {
                    foreach (var t in l.Attachments)
                    {
                        t.EnableButton = true;
                    }
                    if (!Constants.UserInfo.IsStudent)
                    {
                        // Only non-students get IsVisible set; students keep whatever value the
                        // service returned.
                        l.IsVisible = true;
                    }
                }
                ChaptersListView.ItemsSource = list;
            }
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }

        async void ChapterButton_OnClicked(object sender, EventArgs e)
        {
            var attachment = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as eCommunications_Trans;
            if (attachment != null)
            {
                attachment.content_type = "Youtube2";
                // The check is case-insensitive because the URL is lowered first, so both
                // "ch1.PDF" and "ch1.pdf" match.
                if (attachment.content_url.ToLower().EndsWith("pdf"))
                {
                    Constants.PdfUrl = attachment.content_url;
                    // This takes the file name after the last '/', for example
                    // ".../UserUploads/ch1.pdf" gives "ch1.pdf".
                    var docsDirectory = Constants.PdfUrl.Substring(Constants.PdfUrl.LastIndexOf('/') + 1);
                    var pathfile = DependencyService.Get<IPicture_Details>().FileExistsToDisk("Documents", docsDirectory);
                    // A non-empty path means a copy already exists under Documents, and the shared
                    // Constants.PdfUrl is switched to that local path. The page below still
                    // receives the remote URL.
                    if (pathfile != "")
                    {
                        Constants.PdfUrl = pathfile;
                    }
                    var pdfPage = new CommunicationPdfPage(attachment.content_url);
                    // Neither the navigation nor the status call is awaited, so the status report
                    // runs while the page opens.
                    Navigation.PushAsync(pdfPage);
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        try
                        {
                            // This reports status "R", labelled "Document-" plus the URL with the
                            // fixed upload-folder prefix removed, for example "Document-ch1.pdf".
                            App.TodoManager.LearnUpdateStatusAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, attachment.communication_id, "R", "Document-" + attachment.content_url.Replace("http://demo.schoolportal.example/UserUploads/", ""), attachment.comm_trans_id);
                        }
                        catch (Exception ex) { }
                    }
                }
                else if (attachment.content_type == "Youtube" || attachment.content_type == "Video")
                {
                    // The video id is the last path segment, so a URL ending in "/abc123" gives
                    // "abc123".
                    string videoId = attachment.content_url;
                    int index = videoId.LastIndexOf("/");
                    videoId = videoId.Substring(index + 1);
                    // This asks for a stream within the range from 144p up to high quality.
                    var video = await TeachersApp.Models.YouTube.GetVideoUriAsync(videoId, TeachersApp.Models.YouTubeQuality.Quality144P, TeachersApp.Models.YouTubeQuality.QualityHigh);
                    if (video != null)
                    {
                        if (video.Uri != null)
                        {
                            var popup = new YoutubePopupPage(video, App.DisplaySettings.GetWidth());
                            PopupNavigation.Instance.PushAsync(popup);
                            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                            {
                                try
                                {
                                    App.TodoManager.LearnUpdateStatusAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, attachment.communication_id, "R", "Video-" + videoId, attachment.comm_trans_id);
                                }
                                catch (Exception ex) { }
                            }
                        }
                        else
                        {
                            // If no stream URI is resolved, the original URL is handed to the
                            // device instead.
                            Device.OpenUri(new Uri(attachment.content_url));
                        }
                    }
                    else
                    {
                        Device.OpenUri(new Uri(attachment.content_url));
                    }
                }
                else
                {
                    // Any other attachment that is not a PDF is opened by the device's own
                    // handler.
                    Device.OpenUri(new Uri(attachment.content_url));
                }
            }
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void StatusButton_Clicked(object sender, EventArgs e)
        {
            // Here the binding context is the chapter (eCommunications), not an attachment,
            // because the status button sits on the chapter row.
            var attachment = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as eCommunications;
            if (attachment != null)
            {
                Navigation.PushAsync(new LearnStudentsPage(attachment, classId));
            }
        }

        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // This resizes the iOSSafeArea element to the stored safe-area height on every size
            // change, only while that setting is enabled.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
