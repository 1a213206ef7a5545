/*
 * A popup page that starts a class session for one communication record, which the constructor
 * takes. The record's content_thumb_url picks the mode: "Live" loads a channel list into the
 * StatePicker combo box, while any other value hides it and asks for a typed URL. On save, the
 * chosen channel or typed URL is sent to LiveClassStartAsync. On success the page stores the
 * session details in static Constants fields and closes all popups. On a failure code it alerts
 * and, in Live mode, reloads the channel list.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rimm = Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.XForms.Buttons;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.ComboBox;
using TeachersApp.Models;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveStartPage : PopupPage
    {
        /// <summary>
        /// Channels fetched in Live mode; stays null in the other modes.
        /// </summary>
        List<ClassIds> ClassList;
        /// <summary>
        /// Record passed to the constructor; its content_thumb_url is read again at save time to
        /// pick the branch.
        /// </summary>
        eCommunications hwRecord;

        public LiveStartPage(eCommunications HWRecord)
        {
            InitializeComponent();
            hwRecord = HWRecord;
            ClassLabel.Text = hwRecord.title;
            DateLabel.Text = hwRecord.content_url_local;
            SubjectLabel.Text = hwRecord.description;
            // Only the exact string "Live" shows the channel picker; "Record" and every other
            // value take a typed URL, with only the placeholder differing.
            if (HWRecord.content_thumb_url != "Live")
            {
                ClassBorder.IsVisible = false;
                usernameEntry.IsVisible = true;
                if(HWRecord.content_thumb_url == "Record")
                    usernameEntry.Placeholder = "Youtube Url";
                else
                    usernameEntry.Placeholder = "Google Meet Url";
            } 
            else
                GetChannelList();
        }

        async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            // Pops every popup on the stack, not only this one.
            await Rimm.PopupNavigation.Instance.PopAllAsync(true);
        }

        async void GetChannelList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            ClassList = await App.TodoManager.GetChannelListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            // A null list is treated the same as no connection.
            if (ClassList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                UserDialogs.Instance.HideLoading();
                return;
            }
            string FirstClassName = "";
            int FirstClassId = 0;
            List<SfComboBoxItem> CompIteem = new List<SfComboBoxItem>();
            foreach (ClassIds _cls in ClassList)
            {
                CompIteem.Add(new SfComboBoxItem(_cls.Lone, ""));
                // Each keeps the first non-empty name or non-zero id, so they can come from
                // different items, e.g. ids 0 then 7 give FirstClassId 7.
                if (FirstClassName == "")
                    FirstClassName = _cls.Lone;
                if (FirstClassId == 0)
                    FirstClassId = _cls.cls_id;
            }
            StatePicker.DataSource = ClassList;
            // CompIteem has one entry per channel, so only its count is used here.
            if(CompIteem.Count == 1)
                StatePicker.SelectedValue = FirstClassId;
            else
            {
                StatePicker.SelectedValue = null;
                StatePicker.SelectedIndex = -1;
                StatePicker.Watermark = "Choose Channel";
                StatePicker.Text = "Choose Channel";

                // With several channels, the first id is still selected after the watermark is
                // set.
                StatePicker.SelectedValue = FirstClassId;
            }
            UserDialogs.Instance.HideLoading();
        }

        void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
        }

        async void SaveButtonClicked(object sender, System.EventArgs e)
        {
            // SelectedIndex -1 means nothing is picked, which is only checked in Live mode.
            if (hwRecord.content_thumb_url == "Live" && StatePicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Channel not selected", "OK");
                return;
            }

            ClassIds SelectedItem = StatePicker.SelectedItem as ClassIds;
            int ChannelId = 0;
            string ChannelCode;
            if (hwRecord.content_thumb_url == "Live")
            {
                if (SelectedItem == null)
                {
                    UserDialogs.Instance.HideLoading();
                    return;
                }
                // In the other modes ChannelId stays 0 and the entry text is sent as the code.
                ChannelId = Convert.ToInt32(StatePicker.SelectedValue);
                ChannelCode = SelectedItem.CategoryName;
            }
            else
                ChannelCode = usernameEntry.Text;
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            int DataStatus = await App.TodoManager.LiveClassStartAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, hwRecord.communication_id, ChannelId, ChannelCode);
            UserDialogs.Instance.HideLoading();
            // -2 and -1 are the failure codes; any other value counts as success.
            if (DataStatus == -2)
            {
                await DisplayAlert("Alert", "Channel not available", "OK");
                if (hwRecord.content_thumb_url == "Live")
                    GetChannelList();
            }
            else if (DataStatus == -1)
            {
                await DisplayAlert("Alert", "Channel schedule not saved", "OK");
                if (hwRecord.content_thumb_url == "Live")
                    GetChannelList();
            }
            else
            {
                // These static values carry the started session out of this popup after it closes.
                Constants.LiveClassScheduleId = hwRecord.communication_id;
                Constants.LiveClassUrl = ChannelCode;
                Constants.LiveChannelId = ChannelId;
                Constants.IsLiveSave = true;
                await Rimm.PopupNavigation.Instance.PopAllAsync(true);
            }
        }
    }
}
