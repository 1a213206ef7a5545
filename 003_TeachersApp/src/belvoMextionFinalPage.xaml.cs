using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using static Xamarin.Forms.Device;
using String = System.String;
using System.Linq;
using System.Resources;
using Acr.UserDialogs;
using Environment = System.Environment;
using TeachersApp.Models;

namespace TeachersApp
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class belvoMextionFinalPage : ContentPage
  {
    /// <summary>
    /// Comma-joined recipient numbers, filled only on the ContactsBook path; the other paths send
    /// it empty.
    /// </summary>
    private string mobilenos = "";
    /// <summary>
    /// Flag set by one switch handler just before it flips the other switch, so the other handler's
    /// Toggled event clears it and returns instead of reacting.
    /// </summary>
    private string IsRadio = "";

    /// <summary>
    /// SMSAvail is the parsed credit balance; SMSReq is the recipient count, one SMS per recipient.
    /// </summary>
    int SMSAvail, SMSReq;
    public belvoMextionFinalPage()
    {
      InitializeComponent();

      TitleLabel.Text = "Send SMS";
      
      NowSwitch.IsToggled = true;

      // Runs concurrently with the rest of the constructor, so the language picker may be filled
      // before the balance and counts arrive.
      GetBalance();

      #region lanaguages

      string lang = "English";
      if (Constants.UserInfo.Categories != null)
      {
        lang = Constants.UserInfo.Categories;
      }
      // For example, "English|Hindi" gives two picker items.
      string[] langitems = lang.Split('|');
      foreach (var item in langitems)
      {
        LanguagePicker.Items.Add(item);
      }
      if (LanguagePicker.Items.Count > 0)
      {
        // Setting the index raises LanguagePicker_SelectedIndexChanged, which recomputes the
        // required-count label.
        LanguagePicker.SelectedIndex = 0;
      }
      #endregion
    }
    private async void GetBalance()
    {
      UserDialogs.Instance.ShowLoading("Loading");
      if (Constants.First_InvitationType.Contains("SMS"))
      {
        string res = await App.TodoManager.GetSMSBalanceAsync(Constants.UserInfo.Agency_ID);
        if (res.Contains("|"))
        {
          // Drops the first and last characters, then keeps the part before the first pipe. For
          // example, "\"250|7\"" becomes "250|7" and then "250". If parsing fails, SMSAvail
          // becomes 0.
          int.TryParse(res.Substring(1, res.Length - 2).Split('|')[0], out SMSAvail);
          TextSMSAvailLabel.Text = SMSAvail.ToString();
        }
          // The Contacts and Import paths both count the selected entries in
          // Constants.UploadContacts.
          if (Constants.First_ContactsType == "Contacts")
          {
            SMSReq = Constants.UploadContacts.Where(m => m.IsSelect == true).Count();
            TextSMSReqLabel.Text = SMSReq.ToString();
          }
          else if (Constants.First_ContactsType == "Import")
          {
            SMSReq = Constants.UploadContacts.Where(m => m.IsSelect == true).Count();
            TextSMSReqLabel.Text = SMSReq.ToString();
          }
          else if (Constants.First_ContactsType == "ContactsBook")
          {
          // The ContactsBook path fetches students for Constants.SelClsIds and joins their contact
          // numbers.
          List<StudentReport> contacts = await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, 
            Constants.UserInfo.SessionId, Constants.SMS_BranchId,
             "All", "All", "Y", "Y", "Y", "",   Constants.SelClsIds, 0, "Admission No");
            mobilenos = "";
            foreach (var item in contacts)
            {
              mobilenos = mobilenos + item.Perf_Contact + ",";
            }
            // Removes the trailing comma, for example "a,b," becomes "a,b".
            if (mobilenos.Length > 1)
            {
              mobilenos = mobilenos.Substring(0, mobilenos.Length - 1);
            }
            string result = contacts.Count.ToString();
            result = result.Replace('"', ' ');
            SMSReq = Convert.ToInt32(result.Trim().ToString());
            TextSMSReqLabel.Text = SMSReq.ToString();
        }
          List<SenderIDs> senderids = await App.TodoManager.GetSenderIdsAsync(Constants.UserInfo.Emp_ID);
          foreach (var item in senderids)
          {
            SenderIdPicker.Items.Add(item.SenderID);
        }
          // A sender is auto-selected only when exactly one exists; otherwise the Next handler
          // requires the user to choose.
          if (senderids.Count == 1) SenderIdPicker.SelectedIndex = 0;
      }
      else
      {
        // Without SMS in the invitation type, the credit labels are hidden and the sender picker
        // stays empty.
        TextSMSLabel.IsVisible = false;
        TextSMSReqLabel.IsVisible = false;
        TextSMSAvailLabel.IsVisible = false;
      }
      UserDialogs.Instance.HideLoading();
    }
    /// <summary>
    /// Acts only when Schedule is on, switching it off and hiding the date and time inputs. This
    /// can leave both switches off.
    /// </summary>
    private void NowSwitch_Toggled(object sender, ToggledEventArgs e)
    {
      if (IsRadio == "Schedule")
      {
        IsRadio = "";
        return;
      }
      if (ScheduleSwitch.IsToggled == true)
      {
        IsRadio = "Now";
        ScheduleSwitch.IsToggled = false;
        DateLabel.IsVisible = false;
        TimeLabel.IsVisible = false;
        ScheduleDatePicker.IsVisible = false;
        ScheduleTimePicker.IsVisible = false;
      }
    }

    /// <summary>
    /// Mirror of NowSwitch_Toggled: it switches Now off and shows the date and time inputs.
    /// </summary>
    private void ScheduleSwitch_Toggled(object sender, ToggledEventArgs e)
    {
      if (IsRadio == "Now")
      {
        IsRadio = "";
        return;
      }
      if (NowSwitch.IsToggled == true)
      {
        IsRadio = "Schedule";
        NowSwitch.IsToggled = false;
        DateLabel.IsVisible = true;
        TimeLabel.IsVisible = true;
        ScheduleDatePicker.IsVisible = true;
        ScheduleTimePicker.IsVisible = true;
      }
    }

    /// <summary>
    /// Non-English text is converted first, and its length is split into 160-character parts. For
    /// example, 350 characters gives ceil(350/160) = 3, so the label shows SMSReq × 3. For English,
    /// res stays empty, so SMSReq is shown as is. Only the label changes, not SMSReq.
    /// </summary>
    private async void LanguagePicker_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      string selectedlanguage = LanguagePicker.Items[LanguagePicker.SelectedIndex];
      string res = "";
      if (selectedlanguage != "English")
      {
        res = await App.TodoManager.GetUnicodeSMSAsync(selectedlanguage, Constants.TextMessage);
        res = res.Replace('"', ' ').Trim();
      }

      decimal noofsms = Math.Ceiling(Convert.ToDecimal(res.Length) / 160);
      if (noofsms > 1)
      {
        TextSMSReqLabel.Text = (SMSReq * noofsms).ToString();
      }
      else
      {
        TextSMSReqLabel.Text = SMSReq.ToString();
      }
    }
    void OnBackButtonClicked(object sender, System.EventArgs e)
    {
      Navigation.PopAsync(true);
    }
    [Obsolete]
    async void OnNextButtonClicked(object sender, System.EventArgs e)
    {
      // The send is blocked unless SMSReq ≤ SMSAvail and a sender ID is picked.
      if (Constants.First_InvitationType.Contains("SMS"))
      {
        if (SMSReq > SMSAvail)
        {
          await DisplayAlert("Alert", "In sufficient Text SMS credits in your account, need to buy to proceed", "OK");
          return;
        }
        if (SenderIdPicker.SelectedIndex == -1)
        {
          await DisplayAlert("Alert", "Text SMS Sender Id not selected", "OK");
          return;
        }
      }


      bool IsSent = false;
      string text = "";
      #region Text SMS posting to API
      if (Constants.First_InvitationType.Contains("SMS"))
      {
        // Defaults to today and the current time. When scheduled, the time is the picked date at
        // midnight plus the picker's hours and minutes, for example 14:30.
        DateTime SchDate = DateTime.Now.Date;
        DateTime SchTime = DateTime.Now;
        if (ScheduleSwitch.IsToggled == true)
        {
          SchDate = ScheduleDatePicker.Date.Date;
          SchTime = SchDate.AddHours(ScheduleTimePicker.Time.Hours).AddMinutes(ScheduleTimePicker.Time.Minutes);
        }
        string lang = LanguagePicker.Items[LanguagePicker.SelectedIndex];
        UserDialogs.Instance.ShowLoading("Sending");
        if (lang != "English")
        {
          // Overwrites the shared message with the converted text before sending.
          Constants.TextMessage = await App.TodoManager.GetUnicodeSMSAsync(lang, Constants.TextMessage);
          Constants.TextMessage = Constants.TextMessage.Replace('"', ' ').Trim();
        }

        text = await App.TodoManager.SendSMSAsync("typing", Constants.TextMessage, 
          SenderIdPicker.Items[SenderIdPicker.SelectedIndex],
          SchDate, SchTime, mobilenos, Constants.UserInfo.Emp_ID, "Mobile", lang);

        UserDialogs.Instance.HideLoading();
        IsSent = true;
      }
      #endregion
      // Shared flow state is reset after every attempt, even when nothing was sent.
      Constants.SaveContactCategory = "";
      Constants.UploadContacts = new List<Contact_Mob>();
      Constants.ExcelMobileCount = 0;
      Constants.ExcelEmailCount = 0;

      Constants.TextMessage = "";
      Constants.ExcelMobiles = "";
      Constants.ExcelFileName = "";

      if (IsSent)
      {
        // Success is judged by the response prefix; any other response is shown as is.
        if (text.StartsWith("Transaction Successful"))
        {
          await DisplayAlert("Alert", "Text SMS messages send successfully", "OK");          
        }
        else
        {
          await DisplayAlert("Alert", text, "OK");
        }
        var pages = Navigation.NavigationStack;
        // For a 4- or 5-page stack, removes every page above the root, top first, including this
        // page. HomePageNew is then pushed onto the root.
        if (pages.Count == 5)
        {
          Navigation.RemovePage(pages[4]);
          Navigation.RemovePage(pages[3]);
          Navigation.RemovePage(pages[2]);
          Navigation.RemovePage(pages[1]);
        }
        else if (pages.Count == 4)
        {    
          Navigation.RemovePage(pages[3]);
          Navigation.RemovePage(pages[2]);
          Navigation.RemovePage(pages[1]);
        }

        Navigation.PushAsync(new HomePageNew());

      }
    }
    void BackButtonPressed(object sender, System.EventArgs e)
    {
      Navigation.PopAsync(true);
    }
    /// <summary>
    /// Sets the iOS safe-area spacer height only when the setting is enabled.
    /// </summary>
    void ContentPage_SizeChanged(object sender, System.EventArgs e)
    {
      if (AppSettings.Instance.IsSafeAreaEnabled)
        iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
    }
  }
}
