using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentsPage : ContentPage
    {
        ObservableCollection<ChatDetail> ChatItems;
        ObservableCollection<ChatDetail> ChatItems_Pending;
        ObservableCollection<ChatDetail> ChatItems_Viewed;
        eCommunications hwRecord;
        int classId;

        public LearnStudentsPage(eCommunications HWRecord, int ClassId)
        {
            InitializeComponent();
            hwRecord = HWRecord;
            classId = ClassId;

            TitleLabel.Text = "Learn - Students";
            this.Title = "Learn - Students";

            ChapterLabel_Pending.Text = HWRecord.title;
            ChapterLabel_Viewed.Text = HWRecord.title;

            GetStudentsList();
        }

        /// <summary>
        /// Started from the constructor without awaiting, so the page appears before the lists are
        /// filled.
        /// </summary>
        async void GetStudentsList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            List<StudentReport> studentReport = await App.TodoManager.GetHomeWorkStudentsByCommIdAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId, "All", "All", "Y", "Y", "Y", "", classId.ToString(), 0, "Admission No|" + Constants.CategoryId.ToString(), hwRecord.communication_id);

            if (studentReport != null)
            {
                ChatItems = new ObservableCollection<ChatDetail>();
                ChatItems_Pending = new ObservableCollection<ChatDetail>();
                ChatItems_Viewed = new ObservableCollection<ChatDetail>();
                foreach (StudentReport sr in studentReport)
                {
                    // This changes the StudentReport itself, so course "5" and section "A" become
                    // "5 - A".
                    sr.Course = sr.Course + " - " + sr.Section;

                    sr.IsSelect = true;
                    ChatDetail cd = new ChatDetail();
                    // The ts value uses a 12-hour "hh", so the key changes hourly and repeats
                    // twelve hours later on the same day.
                    cd.ImagePath = "http://demo.school.example/Photos/" + Constants.UserInfo.SchoolId.ToString() + "/" + sr.Student_Id.ToString() + ".jpg?ts=" + DateTime.Now.ToString("yyyyMMddhh");
                    cd.StudentId = sr.Student_Id;
                    cd.MessageType = "Text";
                    cd.SenderName = sr.Student_Name;
                    cd.Message = sr.Course;
                    // Mobile takes Father_Name, and the call button dials this value.
                    cd.Mobile = sr.Father_Name;
                    // Any value other than "N" puts the student in the Viewed tab and reads tDate,
                    // so null or unexpected values count as viewed.
                    if (sr.Mother_Name == "N")
                    {
                        cd.Time = "Pending";
                        cd.NotificationType = "Sent";
                    }
                    else
                    {
                        cd.Time = sr.tDate.ToString("dd/MM HH:mm");
                        cd.NotificationType = "Viewed";
                    }
                    // Every item shares the one hwRecord instance passed to the constructor, not a
                    // copy per student.
                    cd.HWRecord = hwRecord;
                    if(cd.NotificationType == "Viewed")
                    {
                        ChatItems_Viewed.Add(cd);
                    }
                    else
                    {
                        ChatItems_Pending.Add(cd);
                    }
                }
                Students_PendingListView.ItemsSource = ChatItems_Pending;
                Students_ViewedListView.ItemsSource = ChatItems_Viewed;
                // Index 0 must be the Pending tab and 1 the Viewed tab; three pending students
                // give "Pending (3)".
                tabView.Items[0].Title = "Pending (" + ChatItems_Pending.Count.ToString() + ")";
                tabView.Items[1].Title = "View (" + ChatItems_Viewed.Count.ToString() + ")";

            }
            else
            {
                // A null result is reported as a connectivity failure, and the lists keep whatever
                // they held before.
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            // Runs on both branches; the offline return above exits before ShowLoading, so there
            // is nothing to hide there.
            UserDialogs.Instance.HideLoading();

        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Only in landscape, and only the visible search box of the selected tab is stretched
            // to the page width.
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
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts on the tab selected when the animation ends, not the one where it started.
        /// </summary>
        private void SearchBoxAnimationCompleted()
        {
            // Shared completion step for both shrink animations; it swaps the search box back to
            // the profile view.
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

        }

        private void SearchButton_Clicked(object sender, EventArgs e)
        {
        }

        private void SearchExpandAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchEntry_Pending.Focus();
            }
            else if (tabView.SelectedIndex == 1)
            {
                SearchEntry_Viewed.Focus();
            }
        }

        void StudentsListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ChatDetail item = null;
            if (e.AddedItems.Count > 0)
            {
                item = e.AddedItems[0] as ChatDetail;
            }
            if (item != null)
            {
                // Pending students cannot be opened; selecting one does nothing.
                if (item.NotificationType == "Viewed")
                {
                    // Because hwRecord is shared, this overwrites emp_id for every item on the
                    // page, leaving the last selected student's id.
                    item.HWRecord.emp_id = item.StudentId;
                    Navigation.PushAsync(new LearnStudentViewsPage(item.HWRecord.communication_id, item.StudentId));
                }
            }
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // Sizes the iOS spacer from the app setting on every page size change.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        void VoiceCallSfButton_Clicked(object sender, EventArgs e)
        {
            ChatDetail cd = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as ChatDetail;
            if (cd != null)
            {
                // Skips an empty string only; a null Mobile still reaches the dialer.
                if (cd.Mobile != "")
                {
                    Xamarin.Essentials.PhoneDialer.Open(cd.Mobile);
                }
            }
        }

        private void BackButton_Viewed_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Viewed != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Viewed.WidthRequest = property;
                        // Opacity tracks width; with a 360-wide title bar, a width of 180 gives
                        // opacity 0.5.
                        opacity = property / (TitleBar_Viewed.Width);
                        SearchBox_Viewed.Opacity = opacity;
                    },
                    TitleBar_Viewed.Width, 0, Easing.Linear);
                // Steps every 16 ms for 250 ms, shrinking from the full title bar width to zero.
                animation.Commit(SearchBox_Viewed, "Shrink", 16, 250, Easing.Linear, (p, q) => SearchBoxAnimationCompleted());
            }
            // Cleared at once, before the shrink finishes.
            SearchEntry_Viewed.Text = string.Empty;
        }

        private void SearchButton_Viewed_Clicked(object sender, EventArgs e)
        {
            // Shown before animating so the box visibly grows from zero width.
            SearchBox_Viewed.IsVisible = true;
            ProfileView_Viewed.IsVisible = false;
            if (TitleBar_Viewed != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Viewed.WidthRequest = property;
                        opacity = property / (TitleBar_Viewed.Width);
                        SearchBox_Viewed.Opacity = opacity;
                    },
                    0, TitleBar_Viewed.Width, Easing.Linear);
                // When the box reaches full width, the completion step focuses the entry of the
                // current tab.
                animation.Commit(SearchBox_Viewed, "Expand", 16, 250, Easing.Linear, (p, q) => SearchExpandAnimationCompleted());
            }
        }

        private void BackButton_Pending_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Pending != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Pending.WidthRequest = property;
                        opacity = property / (TitleBar_Pending.Width);
                        SearchBox_Pending.Opacity = opacity;
                    },
                    TitleBar_Pending.Width, 0, Easing.Linear);
                animation.Commit(SearchBox_Pending, "Shrink", 16, 250, Easing.Linear, (p, q) => SearchBoxAnimationCompleted());
            }
            SearchEntry_Pending.Text = string.Empty;
        }

        private void SearchButton_Pending_Clicked(object sender, EventArgs e)
        {
            SearchBox_Pending.IsVisible = true;
            ProfileView_Pending.IsVisible = false;
            if (TitleBar_Pending != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Pending.WidthRequest = property;
                        opacity = property / (TitleBar_Pending.Width);
                        SearchBox_Pending.Opacity = opacity;
                    },
                    0, TitleBar_Pending.Width, Easing.Linear);
                animation.Commit(SearchBox_Pending, "Expand", 16, 250, Easing.Linear, (p, q) => SearchExpandAnimationCompleted());
            }
        }

    }
}
