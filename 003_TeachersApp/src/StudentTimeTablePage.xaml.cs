using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentTimeTablePage : ContentPage
    {
        #region Constructor
        public StudentTimeTablePage()
        {
            InitializeComponent();
            TitleLabel.Text = "Time Table";
            // This call is not awaited, so the constructor carries on from its first await.
            GetTimeTableList();
            // Today's lessons all get today's date in content_type, so they form a single group
            // headed by that date.
            PendingListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "content_type"
            });
            // content_ext holds the lesson's day, so the week list gets one group per day.
            CompletedListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "content_ext"
            });

        }

        #endregion

        #region Private Methods

        private async void GetTimeTableList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            // The connection check comes first, so an early return leaves no loading dialog open.
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            List<TimeTableBO> _timetable = await App.TodoManager.GetTimeTableListAsync(
                Constants.UserInfo.StudentId,
                   Constants.UserInfo.SchoolId,
                   Constants.UserInfo.ClassId,
                   Constants.UserInfo.LFourId,
                   Constants.UserInfo.CampusId,
                   Constants.UserInfo.SessionId);

            List<eCommunications> _TodayTimeTable = new List<eCommunications>();
            List<eCommunications> _weekTimeTable = new List<eCommunications>();
            foreach (var item in _timetable)
            {
                eCommunications _timetable1 = new eCommunications();
                _timetable1.title = item.PTime;
                _timetable1.content_url_local = item.Subject;
                _timetable1.description = item.Faculty;
                _timetable1.message_Id = item.Link;
                // The live-class button shows only when the link is not an empty string.
                if (item.Link == "")
                {
                    _timetable1.IsVisible = false;
                }
                else
                {
                    _timetable1.IsVisible = true;
                }
                _timetable1.isDownload = "";
                _timetable1.content_ext = item.Day;
                _timetable1.fileName = "#f54e5e";
                _timetable1.remarks1 = "LIVE";
                _timetable1.remarks2 = "#f54e5e";
                _timetable1.remarks3 = "#e83f94";
                _weekTimeTable.Add( _timetable1);

                // The device culture gives the day name, upper-cased, and a lesson counts as
                // today's if its Day contains it, so Day must use the same language. On a Monday,
                // "MONDAY" matches a Day of "Monday".
                string day = DateTime.Now.ToString("dddd").ToUpper();
                if (item.Day.ToUpper().Contains(day))
                {
                    // The same object is in both lists, so today's lessons also keep their day in
                    // content_ext.
                    _timetable1.content_type =DateTime.Now.ToString("dd/MMM/yyyy");
                    _TodayTimeTable.Add(_timetable1);
                }

            }

            if (_TodayTimeTable == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                PendingListView.ItemsSource = _TodayTimeTable;
                CompletedListView.ItemsSource = _weekTimeTable;
            }


            UserDialogs.Instance.HideLoading();
        }

        private void tabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
        }



        #endregion

        #region Button_Clicks

        private void StatusButton_Clicked(object sender, EventArgs e)
        {
            var item = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as eCommunications;

            if (item != null)
            {
                // message_Id holds the lesson link, and a string that is not an absolute URI makes
                // this constructor throw.
                Device.OpenUri(new Uri(item.message_Id));
            }

        }
          

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private async void StopButton_Clicked(object sender, EventArgs e)
        {
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        #endregion
    }
}
