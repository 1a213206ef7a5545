using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TeachersApp.DataService;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using ImageCircle.Forms.Plugin.Abstractions;
using FFImageLoading.Forms;
using Syncfusion.XForms.Buttons;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        ObservableCollection<ChatDetail> ChatItems;
        ObservableCollection<ChatDetail> ChatItems_Pending;
        ObservableCollection<ChatDetail> ChatItems_Viewed;
        ObservableCollection<ChatDetail> ChatItems_Submit;
        eCommunications hwRecord;
        public CommunicationHWStudentsPage(eCommunications HWRecord)
        {
            InitializeComponent();
            hwRecord = HWRecord;
            TitleLabel.Text = "Home Work - Students";
            Title = "Home Work - Students";
            ChapterLabel_Pending.Text = HWRecord.title;
            ChapterLabel_Viewed.Text = HWRecord.title;
            ChapterLabel_Submit.Text = HWRecord.title;
            // This runs async void from the constructor, so the page appears before the lists are
            // filled. Tabs stay empty until the call returns.
            GetStudentsList();
        }
        /// <summary>
        /// Fetches the class's students for this homework and splits them into the three tabs by
        /// status.
        /// </summary>
        private async void GetStudentsList()
        {
            if(!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                List<StudentReport> StudentList = await App.TodoManager.GetHomeWorkStudentsByCommIdAsync(
                                    Constants.UserInfo.SchoolId,
                                    Constants.UserInfo.SessionId,
                                    Constants.UserInfo.CampusId,
                                    "All", "All", "Y", "Y", "Y", "", Constants.SelClsIds, 0, "Admission No|" + Constants.CategoryId.ToString(), hwRecord.communication_id);
                // A null list is reported as a connection problem. The loading overlay is hidden
                // on both branches so it never stays on screen.
                if (StudentList != null)
                {
                    ChatItems = new ObservableCollection<ChatDetail>();
                    ChatItems_Pending = new ObservableCollection<ChatDetail>();
                    ChatItems_Viewed = new ObservableCollection<ChatDetail>();
                    ChatItems_Submit = new ObservableCollection<ChatDetail>();
                    foreach (StudentReport student in StudentList)
                    {
                        // This overwrites Course on the fetched record; the combined "Course -
                        // Section" text becomes the row's message.
                        student.Course = student.Course + " - " + student.Section;
                        student.IsSelect = true;
                        ChatDetail ChatItem = new ChatDetail();
                        // The ts query changes at most once an hour (e.g. "...09" at 9:45), so the
                        // image loader refetches a photo no more than hourly instead of on every
                        // load.
                        ChatItem.ImagePath = @"http://demo.school-photos.example/Photos/" + Constants.UserInfo.SchoolId.ToString() + @"/" + student.Student_Id.ToString() + @".jpg" + "?ts=" + DateTime.Now.ToString("yyyyMMddhh");
                        ChatItem.StudentId = student.Student_Id;
                        ChatItem.MessageType = "Text";
                        ChatItem.SenderName = student.Student_Name;
                        ChatItem.Message = student.Course;
                        // The call button dials whatever is stored in Mobile; an empty value
                        // disables dialing.
                        ChatItem.Mobile = student.Father_Name;
                        ChatItem.NotificationType = "";
                        // Mother_Name carries the homework status here: "N" is pending; "Y", "R"
                        // and "S" count as viewed; "C" is submitted. Any other code gets a time
                        // but lands in the pending tab.
                        if (student.Mother_Name == "N")
                        {
                            ChatItem.Time = "Pending";
                            ChatItem.NotificationType = "";
                        }
                        else
                        {
                            // For example, 14:05 on 3 March shows as "03/03 14:05".
                            ChatItem.Time = student.tDate.ToString("dd/MM HH:mm");
                            if (student.Mother_Name == "Y" | student.Mother_Name == "R")
                            {
                                ChatItem.NotificationType = "";
                            }
                            else if (student.Mother_Name == "C")
                            {
                                // The selection handler opens a submission only when
                                // NotificationType contains "Submit", so only "C" entries can be
                                // tapped through. For example, roll number 12 gives "Submit(12)".
                                ChatItem.NotificationType = "Submit(" + student.Roll_No + ")";
                            }
                            // Every item points to this same hwRecord object, so isRead ends up
                            // holding the status of the last non-pending student in the list.
                            hwRecord.isRead = student.Mother_Name;
                        }
                        ChatItem.HWRecord = hwRecord;

                        // The "Pending" check keeps "N" rows out of the other tabs. "S" rows go to
                        // the viewed tab but keep an empty NotificationType, so they cannot be
                        // opened.
                        if ((student.Mother_Name == "Y" | student.Mother_Name == "R" | student.Mother_Name == "S") & ChatItem.Time != "Pending")
                        {
                            ChatItems_Viewed.Add(ChatItem);
                        }
                        else if (student.Mother_Name == "C" & ChatItem.Time != "Pending")
                        {
                            ChatItems_Submit.Add(ChatItem);
                        }
                        else
                        {
                            ChatItems_Pending.Add(ChatItem);
                        }
                    }
                    StudentsPendingListView.ItemsSource = ChatItems_Pending;
                    StudentsViewedListView.ItemsSource = ChatItems_Viewed;
                    StudentsSubmitListView.ItemsSource = ChatItems_Submit;
                    // Tab indexes 0, 1 and 2 must match the pending, viewed and submitted lists,
                    // in that order.
                    tabView.Items[0].Title = "Pending (" + ChatItems_Pending.Count.ToString() + ")";
                    tabView.Items[1].Title = "View (" + ChatItems_Viewed.Count.ToString() + ")";
                    tabView.Items[2].Title = "Submit (" + ChatItems_Submit.Count.ToString() + ")";
                    UserDialogs.Instance.HideLoading();
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
            }
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Only in landscape, the open search box of the current tab is stretched to the full
            // page width.
            if (width > height)
            {
                if (tabView.SelectedIndex == 0)
                {
                    if (SearchBox_Pending.IsVisible)
                    {
                        SearchBox_Pending.WidthRequest = width;
                    }
                }
                else if (tabView.SelectedIndex == 1)
                {
                    if (SearchBox_Viewed.IsVisible)
                    {
                        SearchBox_Viewed.WidthRequest = width;
                    }
                }
                else if (tabView.SelectedIndex == 2)
                {
                    if (SearchBox_Submit.IsVisible)
                    {
                        SearchBox_Submit.WidthRequest = width;
                    }
                }
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the shrink animation so the profile header reappears only once the search box
        /// has collapsed.
        /// </summary>
        private void SearchBoxAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchBox_Pending.IsVisible = false;
                ProfileView_Pending.IsVisible = true;
            }
            else if (tabView.SelectedIndex == 1)
            {
                SearchBox_Viewed.IsVisible = false;
                ProfileView_Viewed.IsVisible = true;
            }
            else if (tabView.SelectedIndex == 2)
            {
                SearchBox_Submit.IsVisible = false;
                ProfileView_Submit.IsVisible = true;
            }
        }

        private void SearchButton_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focus waits until the expand finishes, so the keyboard opens on a fully sized entry.
        /// </summary>
        private void SearchExpandAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchEntry_Pending.Focus();
            }
            if (tabView.SelectedIndex == 1)
            {
                SearchEntry_Viewed.Focus();
            }
            if (tabView.SelectedIndex == 2)
            {
                SearchEntry_Submit.Focus();
            }
        }

        private void StudentsListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ChatDetail ChatItem=null;
            // Deselection events have no added items, so nothing is opened then.
            if (e.AddedItems.Count>0)
            {
                ChatItem = e.AddedItems[0] as ChatDetail;
            }

            if (ChatItem != null)
            {
                if (ChatItem.NotificationType.Contains("Submit"))
                {
                    // emp_id is set just before navigating because the record is shared by all
                    // items. It holds whichever student was tapped last.
                    ChatItem.HWRecord.emp_id = ChatItem.StudentId;
                    Navigation.PushAsync(new CommunicationHWStatusPage(ChatItem.HWRecord));
                }
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            // The three list views are disposed before the page is popped; they are not usable
            // after this.
            StudentsPendingListView.Dispose();
            StudentsViewedListView.Dispose();
            StudentsSubmitListView.Dispose();
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                // The spacer is only sized when the safe area is enabled; otherwise it keeps its
                // layout height.
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private void VoiceCallSfButton_Clicked(object sender, EventArgs e)
        {
            var button = sender as SfButton;
            var chatItem = button.BindingContext as ChatDetail;
            if(chatItem!=null)
            {
                if (chatItem.Mobile!="")
                {
                    PhoneDialer.Open(chatItem.Mobile);
                }
            }
        }

        private void BackButton_Pending_Clicked(object sender, EventArgs e)
        {

            // With no title bar there is no animation, so the search box stays visible and only
            // its text is cleared.
            if (TitleBarPending != null)
            {

                // Width runs from the title bar width down to 0 over 250 ms in 16 ms steps.
                // Opacity is width divided by bar width, e.g. 0.5 at half width.
                new Animation(property =>
                {
                    SearchBox_Pending.WidthRequest = property;
                    var opacity = property / TitleBarPending.Width;
                    SearchBox_Pending.Opacity = opacity;

                }, TitleBarPending.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Pending, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            // The text is cleared at once, not after the animation ends.
            SearchEntry_Pending.Text = string.Empty;
        }

        private void SearchButton_Pending_Clicked(object sender, EventArgs e)
        {
            // The box is made visible before it expands from 0, so the growth can be seen.
            SearchBox_Pending.IsVisible = true;
            ProfileView_Pending.IsVisible = false;
            if (TitleBarPending != null)
            {
                new Animation(property =>
                {
                    SearchBox_Pending.WidthRequest = property;
                    var opacity = property / TitleBarPending.Width;
                    SearchBox_Pending.Opacity = opacity;

                }, 0, TitleBarPending.Width, Easing.Linear)
                    .Commit(SearchBox_Pending, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }

        private void BackButton_Viewed_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Viewed != null)
            {

                new Animation(property =>
                {
                    SearchBox_Viewed.WidthRequest = property;
                    var opacity = property / TitleBar_Viewed.Width;
                    SearchBox_Viewed.Opacity = opacity;

                }, TitleBar_Viewed.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Viewed, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            SearchEntry_Viewed.Text = string.Empty;
        }

        private void SearchButton_Viewed_Clicked(object sender, EventArgs e)
        {
            SearchBox_Viewed.IsVisible = true;
            ProfileView_Viewed.IsVisible = false;
            if (TitleBar_Viewed != null)
            {
                new Animation(property =>
                {
                    SearchBox_Viewed.WidthRequest = property;
                    var opacity = property / TitleBar_Viewed.Width;
                    SearchBox_Viewed.Opacity = opacity;

                }, 0, TitleBar_Viewed.Width, Easing.Linear)
                    .Commit(SearchBox_Viewed, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }

        private void BackButton_Submit_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Submit != null)
            {

                new Animation(property =>
                {
                    SearchBox_Submit.WidthRequest = property;
                    var opacity = property / TitleBar_Submit.Width;
                    SearchBox_Submit.Opacity = opacity;

                }, TitleBar_Submit.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Submit, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            SearchEntry_Submit.Text = string.Empty;
        }

        private void SearchButton_Submit_Clicked(object sender, EventArgs e)
        {
            SearchBox_Submit.IsVisible = true;
            ProfileView_Submit.IsVisible = false;
            if (TitleBar_Submit != null)
            {
                new Animation(property =>
                {
                    SearchBox_Submit.WidthRequest = property;
                    var opacity = property / TitleBar_Submit.Width;
                    SearchBox_Submit.Opacity = opacity;

                }, 0, TitleBar_Submit.Width, Easing.Linear)
                    .Commit(SearchBox_Submit, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }
    }
}
