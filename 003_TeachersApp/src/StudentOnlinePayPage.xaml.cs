using Acr.UserDialogs;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentOnlinePayPage : ContentPage
    {
        /// <summary>
        /// Balance of the "Total Due" row for the current account, held as a double; OnlinePayment
        /// refuses to continue while it is 0.
        /// </summary>
        double TotalDue = 0;
        /// <summary>
        /// Fee accounts returned by the server; a first entry with Id 0 selects the single-account
        /// path in GetFeeDueList.
        /// </summary>
        List<FeeFirms> UPIList;
        /// <summary>
        /// Dues for the student; the checkbox handler edits the Paid, _Paid and IsSelect values of
        /// its DuesList rows in place, and OnlinePayment reads them back.
        /// </summary>
        FeePaidDuesBO_New FeePaidRecord;
        /// <summary>
        /// Set by SfRadioButton_StateChanged; an empty string means no mode is chosen yet.
        /// </summary>
        string PaymentMode = "";
        /// <summary>
        /// Raised by the amount handlers and read by SfCheckBox_StateChanged to skip one checkbox
        /// event.
        /// </summary>
        bool IsAmountChanged = false;

        string deviceInfo = "";

        [Obsolete]
        public StudentOnlinePayPage()
        {
            InitializeComponent();

            TitleLabel.Text = "Online Pay";

            var model = DeviceInfo.Model;
            var manufacturer = DeviceInfo.Manufacturer;
            var deviceName = DeviceInfo.Name;
            var iosversion = DeviceInfo.VersionString;
            var platform = DeviceInfo.Platform.ToString();
            var idiom = DeviceInfo.Idiom.ToString();
            var devicetype = DeviceInfo.DeviceType.ToString();

            // Joined with ", " in the fixed order model, manufacturer, name, version, platform,
            // idiom, device type; OnlinePayment later sends it in transaction_no.
            deviceInfo = model + ", " + manufacturer + ", " + deviceName + ", " + iosversion + ", " + platform + ", " + idiom + ", " + devicetype;

            // GetFeeDueList is async void, so the constructor returns and the page shows before
            // the data arrives.
            GetFeeDueList();
        }

        async void GetFeeDueList()
        {
            // Without a connection nothing is loaded, TotalDue stays 0, and OnlinePayment will
            // stop with "Total Due not found".
            if (!CrossConnectivity.Current.IsConnected) { await DisplayAlert("Not Connected", "Please check internet connection", "OK"); return; }

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            UPIList = await App.TodoManager.GetOnlineUPIAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, "");

            FeePaidRecord = await App.TodoManager.GetFeePaidDuesNewAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);

            // A null result is treated as a network failure. The loading mask is hidden before the
            // alert so it does not cover the dialog.
            if (FeePaidRecord == null)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            if (UPIList == null)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            // An empty account list means the school offers no online option, so the page stops
            // here.
            if(UPIList.Count == 0)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Not Connected", "This option is not provided. Please contact school", "OK");
                return;
            }

            if (UPIList.Count > 0)
            {
                // A first account with Id 0 is used as the one account for both Google Pay and
                // PhonePe, and the account picker is not made visible in this branch.
                if (UPIList[0].Id == 0)
                {
                    Constants.GooglePayUPI_Name = UPIList[0].FirmName;
                    // The payment id comes from decrypting FirmCaption; the same value feeds both
                    // the Google Pay and the PhonePe fields.
                    Constants.GooglePayUPI_Id = Constants.DecryptString(UPIList[0].FirmCaption);

                    Constants.PhonePeUPI_Name = UPIList[0].FirmName;
                    Constants.PhonePeUPI_Id = Constants.DecryptString(UPIList[0].FirmCaption);

                    List<Fee> FeeDues = new List<Fee>();

                    TotalDue = 0;
                    foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList)
                    {
                        // The "Total Due" row is a summary row, and its Balance becomes TotalDue.
                        // Every other row is a fee particular.
                        if (dues.FeeParticular != "Total Due")
                        {
                            FeeDues.Add(new Fee()
                            {
                                Dues = new FeeDue()
                                {
                                    FeeParticulars = dues.FeeParticular,
                                    DueDate = dues.DueDate,
                                    Fee = dues.Fee,
                                    Concession = dues.Concession,
                                    Fine = dues.Fine,
                                    PayableFee = dues.PayableFee,
                                    Paid = dues.Paid,
                                    Balance = dues.Balance
                                }
                            });
                        }
                        else
                        {
                            TotalDue = Convert.ToDouble(dues.Balance);
                        }
                    }

                    // The amount handlers read this label, not the field, as the upper bound.
                    TotalDueLabel.Text = TotalDue.ToString();
                }
                else
                {
                    string FirmName = "";
                    int UPIId = 0;

                    List<SfComboBoxItem> ItemsList = new List<SfComboBoxItem>();

                    // FirmName keeps the first name in the list and UPIId keeps the first non-zero
                    // Id.
                    foreach (FeeFirms upi in UPIList)
                    {
                        ItemsList.Add(new SfComboBoxItem(upi.FirmName, ""));
                        if (FirmName == "") FirmName = upi.FirmName;
                        if (UPIId == 0) UPIId = upi.Id;
                    }

                    if (FirmName == "" && ItemsList.Count != 0)
                    {
                        await DisplayAlert("", "This option is not provided. Please contact school", "OK");
                    }

                    // The picker is bound to the FeeFirms list itself; ItemsList is only used for
                    // its count.
                    StatePicker.DataSource = UPIList;

                    // With one account its Id is selected directly. Otherwise the selection is
                    // cleared, the "Fee Account" watermark and text are set, and UPIId is assigned
                    // as the selected value.
                    if (ItemsList.Count == 1)
                    {
                        StatePicker.SelectedValue = UPIId;
                    }
                    else
                    {
                        StatePicker.SelectedValue = null;
                        StatePicker.SelectedIndex = -1;

                        StatePicker.Watermark = "Fee Account";
                        StatePicker.Text = "Fee Account";

                        StatePicker.SelectedValue = UPIId;
                    }

                    FeeAccoutBorder.IsVisible = true;
                }

            }
            else
            {
                FeeAccoutBorder.IsVisible = false;
            }

            UserDialogs.Instance.HideLoading();

            // For organisation 39 the amount entry is locked, and the amount is built from the
            // ticked dues in DueRadioGroup.
            if (Constants.SchoolOrgId == 39)
            {
                AmountEntry.IsEnabled = false;
                DueRadioGroup.IsVisible = true;

                foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList)
                {
                    // Values are rounded to whole numbers, e.g. a Balance of "1250.6" becomes
                    // "1251". Rows are matched later by comparing Balance strings, and Paid is
                    // copied from Balance, so the rounded text is what gets summed and sent.
                    dues._Paid = Math.Round(Convert.ToDecimal(dues.Paid), 0).ToString();
                    dues.Balance = Math.Round(Convert.ToDecimal(dues.Balance), 0).ToString();
                }

                Fill_First_List();
            }
            // Runs only when every early-return check above has passed, so the payment modes
            // appear only once the dues have loaded.
            FillPaymentModes();
        }

        async void Fill_First_List()
        {
            // Setting the source to null first makes the bindable layout rebuild its children from
            // the new sequence.
            BindableLayout.SetItemsSource(DueRadioGroup, null);
            // The summary "Total Due" row is left out of the checklist.
            BindableLayout.SetItemsSource(DueRadioGroup, FeePaidRecord.DuesList.Where(f => f.FeeParticular != "Total Due"));
        }

        async void FillList()
        {
            // Mirrors the entered amount into the summary labels. Charges are always 0, so the
            // final price equals the amount.
            TotalPriceLabel.Text = AmountEntry.Text;
            PayChargesLabel.Text = "0";
            FinalPriceLabel.Text = AmountEntry.Text;
        }

        async void FillPaymentModes()
        {
            ObservableCollection<Payment> PaymentModes = new ObservableCollection<Payment>();

            // Organisation 39 gets only Razorpay; other schools get the four UPI and wallet modes.
            if(Constants.SchoolOrgId == 39)
            {
                PaymentModes = new ObservableCollection<Payment>()
                {
                    new Payment()
                    {
                        PaymentMode = "Razorpay",
                    },
                };
            }
            else
            {
                PaymentModes = new ObservableCollection<Payment>()
                {
                    new Payment()
                    {
                        PaymentMode = "Google Pay",
                    },

                    new Payment()
                    {
                        PaymentMode = "PhonePe",
                    },

                    new Payment()
                    {
                        PaymentMode = "Paytm",
                    },

                    new Payment()
                    {
                        PaymentMode = "PayUmoney",
                    },
                };
            }

            BindableLayout.SetItemsSource(PaymentsRadioGroup, null);
            BindableLayout.SetItemsSource(PaymentsRadioGroup, PaymentModes);
        }

        async void OnlinePayment()
        {
            // Validation order: amount present and not the literal "0", then a payment mode
            // chosen, then a known total due.
            if (AmountEntry.Text == null) { await DisplayAlert("", "Amount not entered", "OK"); return; }
            if (AmountEntry.Text == "") { await DisplayAlert("", "Amount not entered", "OK"); return; }
            if (AmountEntry.Text == "0") { await DisplayAlert("", "Amount not entered", "OK"); return; }
            if (PaymentMode == "") { await DisplayAlert("", "Payment mode not selected", "OK"); return; }
            if (TotalDue == 0) { await DisplayAlert("", "Total Due not found", "OK"); return; }


            // The device IP is sent along with the device description for the transaction record.
            String ipAddress = GetLocalAddress();

            // Unsubscribing first keeps at most one handler when Pay is tapped repeatedly. The
            // handler also removes itself after the first message.
            MessagingCenter.Unsubscribe<App, Payment>(Application.Current, "PaymentCompleted");
            MessagingCenter.Subscribe<App, Payment>(Application.Current, "PaymentCompleted", async (s, payment) =>
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                // Constants.PaymentTransId is set further down before the payment opens, so this
                // reports against that transaction id. It is reset to "0" afterwards.
                await App.TodoManager.OnlinePaymentUpdateAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Convert.ToInt32(Constants.PaymentTransId),
                            payment.ResponseCode, payment.Status, payment.Trans_Ref, payment.Trans_Id, payment.ResponseCode);

                UserDialogs.Instance.HideLoading();
                Constants.PaymentTransId = "0";

                // The status comparison ignores case; any value other than "success" shows the
                // failure panel.
                if (payment.Status.ToLower() == "success")
                {
                    SuccessScrollView.IsVisible = true;
                    ParticularsScrollView.IsVisible = false;
                }
                else
                {
                    FailScrollView.IsVisible = true;
                    ParticularsScrollView.IsVisible = false;
                }

                MessagingCenter.Unsubscribe<App, Payment>(Application.Current, "PaymentCompleted");
            });

            string PayIds = "";
            string dues = "";
            string paids = "";

            if (Constants.SchoolOrgId == 39)
            {
                // Only rows with Paid above 0 are sent, and the three comma lists stay aligned by
                // position. Example: PayId 5 with Balance and Paid "1000", and PayId 7 with "500"
                // each, give "5,7", "1000,500" and "1000,500".
                foreach (FeeDuesBO_New f in FeePaidRecord.DuesList)
                {
                    if (Convert.ToDecimal(f.Paid) > 0)
                    {
                        PayIds = PayIds + f.PayId.ToString() + ",";
                        dues = dues + f.Balance + ",";
                        paids = paids + f.Paid + ",";
                    }
                }

                // Drops the trailing comma left by the loop.
                if (PayIds.Length > 0)
                {
                    PayIds = PayIds.Substring(0, PayIds.Length - 1);
                    dues = dues.Substring(0, dues.Length - 1);
                    paids = paids.Substring(0, paids.Length - 1);
                }

                if (PayIds == "") { await DisplayAlert("", "Student paid particulars not found", "OK"); return; }
            }

            string upi_id = "";

            online_payment item = new online_payment();
            item.SchoolId = Constants.UserInfo.SchoolId;
            item.CampusId = Constants.UserInfo.CampusId;
            item.student_Id = Constants.UserInfo.StudentId;
            item.gateway = PaymentMode;
            upi_id = "";
            // Google Pay and PhonePe use the decrypted account id. Paytm, PayUmoney and Razorpay
            // use the mode name itself, but only for organisation 39; for other schools the method
            // returns without any message.
            if (PaymentMode == "Google Pay")
            {
                upi_id = Constants.GooglePayUPI_Id;
            }
            else if (PaymentMode == "PhonePe")
            {
                upi_id = Constants.PhonePeUPI_Id;
            }
            else if (PaymentMode == "Paytm")
            {
                if (Constants.SchoolOrgId == 39)
                {
                    upi_id = PaymentMode;
                }
                else
                    return;
            }
            else if (PaymentMode == "PayUmoney")
            {
                if (Constants.SchoolOrgId == 39)
                {
                    upi_id = PaymentMode;
                }
                else
                    return;
            }
            else if (PaymentMode == "Razorpay")
            {
                if (Constants.SchoolOrgId == 39)
                {
                    upi_id = PaymentMode;
                }
                else
                    return;
            }

            // An empty id, e.g. Google Pay chosen while the decrypted account id is empty, stops
            // the payment with a message.
            if (upi_id == "") { await DisplayAlert("", "This option is not provided. Please contact school", "OK"); return; }

            item.upi_id = upi_id;
            // The text has already been validated and rounded by AmountEntry_TextChanged.
            item.amount = Convert.ToDecimal(AmountEntry.Text);
            item.pay_ids = PayIds;
            item.dues = dues;
            item.paids = paids;
            item.transaction_no = deviceInfo + ", " + ipAddress;
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            item = await App.TodoManager.SaveOnlinePayAsync(item);
            UserDialogs.Instance.HideLoading();
            // The result carries a status and a transaction id separated by '~', e.g.
            // "success~1234" gives "1234". A "0" id means none was issued, so nothing is opened.
            if (item.result.Contains("success"))
            {
                var split = item.result.Split('~');
                var StatusCode = split[1];

                if (StatusCode != "0")
                {
                    Payment payment = new Payment();
                    if (PaymentMode == "Google Pay")
                    {
                        payment.Payment_UPI = Constants.GooglePayUPI_Id;
                        payment.Payment_Name = Constants.GooglePayUPI_Name;
                    }
                    else if (PaymentMode == "PhonePe")
                    {
                        payment.Payment_UPI = Constants.PhonePeUPI_Id;
                        payment.Payment_Name = Constants.PhonePeUPI_Name;
                    }
                    else if (Constants.SchoolOrgId == 39)
                    {
                        payment.Payment_UPI = "";
                        payment.Payment_Name = "";
                    }

                    string TransId = StatusCode;


                    payment.Ref_Id = TransId;
                    payment.Trans_Remarks = TransId + " payment";
                    // The amount handlers round the amount to a whole number, so appending ".00"
                    // gives two decimals, e.g. "1500" becomes "1500.00".
                    payment.Amount = AmountEntry.Text + ".00";
                    payment.PayBy = PaymentMode;

                    // Stored in shared state so the PaymentCompleted handler can report this
                    // transaction to the server.
                    Constants.PaymentTransId = TransId;

                    // Organisation 39 pays in an in-app web page; other schools hand off to the
                    // platform payment service.
                    if (Constants.SchoolOrgId == 39)
                    { 
                        await Navigation.PushAsync(new StudentOnlineFeeWebPage(payment));

                    }
                    else
                    {
                        await DependencyService.Get<IPaymentService>().OpenPayment(payment);
                    }
                }
            }
        }

        private void PayButton_Clicked(object sender, EventArgs e)
        {
            // Both pay buttons start the same OnlinePayment flow.
            OnlinePayment();
        }

        private void FirmPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
        }

        private void ClassSwitch_Toggled(object sender, ToggledEventArgs e)
        {

        }

        private void AmountEntry_Completed(object sender, EventArgs e)
        {
            // Limits the amount to the label's total and rounds it. Example: with a total of 2000,
            // entering 2500 gives "2000", and entering 1234.6 gives "1235".
            decimal amount = 0;
            if (AmountEntry.Text != null)
            {
                if (AmountEntry.Text != "")
                {
                    amount = Convert.ToDecimal(AmountEntry.Text);
                    // This local decimal hides the TotalDue field and is read from the label.
                    decimal TotalDue = Convert.ToDecimal(TotalDueLabel.Text);

                    if (amount > TotalDue)
                    {
                        AmountEntry.Text = Math.Round(TotalDue, 0).ToString();
                    }
                    else
                    {
                        AmountEntry.Text = Math.Round(amount, 0).ToString();
                    }
                    FillList();

                    IsAmountChanged = true;
                }
            }
        }

        private void CommonTemplate_Tapped(object sender, EventArgs e)
        {
            return;
        }

        private void CardTemplate_Tapped(object sender, EventArgs e)
        {

        }

        private void SfCheckBox_StateChanged(object sender, StateChangedEventArgs e)
        {
            // The first checkbox change after any amount edit is skipped and clears the flag.
            // Writing AmountEntry.Text below raises TextChanged, which sets the flag again, so it
            // is cleared after that write.
            if (IsAmountChanged)
            {
                IsAmountChanged = false;
                return;
            }
            try
            {
                // The row bound to the tapped checkbox. FindRecord matches on both particular and
                // Balance, so if two rows share both, the first one is found.
                FeeDuesBO_New SelRecord = (sender as SfCheckBox).BindingContext as FeeDuesBO_New;
                if (SelRecord != null)
                {
                    var FindRecord = FeePaidRecord.DuesList.Where(s => s.FeeParticular == SelRecord.FeeParticular && s.Balance == SelRecord.Balance).FirstOrDefault();

                    if (FindRecord != null)
                    {
                        if ((sender as SfCheckBox).IsChecked.HasValue)
                        {
                            // A row marked IsSelect with nothing paid yet is set to pay its full
                            // balance; an unmarked row is set to pay 0.
                            if (FindRecord.IsSelect == true)
                            {
                                if (FindRecord.Paid == "0")
                                {
                                    FindRecord._Paid = FindRecord.Balance;
                                    FindRecord.Paid = FindRecord.Balance;
                                }
                            }
                            else
                            {
                                FindRecord.Paid = "0";
                                FindRecord._Paid = "0";
                            }
                        }
                    }
                }

                // Ticking a row also selects every row before it in list order and pays those in
                // full, stopping at the tapped row. Ticking C in rows A, B, C therefore selects A
                // and B too.
                if ((sender as SfCheckBox).IsChecked == true)
                {
                    foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList)
                    {
                        if (dues.FeeParticular == SelRecord.FeeParticular && dues.Balance == SelRecord.Balance)
                        {
                            break;
                        }
                        else
                        {
                            dues.IsSelect = true;
                            dues._Paid = dues.Balance;
                            dues.Paid = dues.Balance;
                        }
                    }
                }
                else
                {
                    // Unticking a row clears it and every row after it. Unticking B in A, B, C
                    // clears B and C, so the selection always stays a prefix of the list.
                    Boolean flag = false;
                    foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList)
                    {
                        if (dues.FeeParticular == SelRecord.FeeParticular && dues.Balance == SelRecord.Balance)
                        {
                            flag = true;
                        }

                        if (flag)
                        {
                            dues._Paid = "0";
                            dues.Paid = "0";
                            dues.IsSelect = false;
                        }
                    }
                }

                // The amount becomes the sum of every row's Paid, e.g. 1000 + 500 gives "1500".
                // Writing it raises AmountEntry_TextChanged, which caps it at the total.
                decimal TotalAmt = 0;
                foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList)
                {
                    TotalAmt = TotalAmt + Convert.ToDecimal(dues.Paid);
                }

                AmountEntry.Text = TotalAmt.ToString();
                IsAmountChanged = false;

            }
            catch (Exception)
            {

            }

        }

        private void SfButton_Clicked(object sender, EventArgs e)
        {
        }

        private void SfRadioButton_StateChanged(object sender, StateChangedEventArgs e)
        {
            // Whichever radio button last raises this event with a Payment context sets the mode.
            Payment Record = (sender as SfRadioButton).BindingContext as Payment;
            if (Record != null)
            {
                PaymentMode = Record.PaymentMode;
            }
        }

        private void SfButton_Clicked_1(object sender, EventArgs e)
        {
            OnlinePayment();
        }

        private void AmountEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every keystroke and also when the code sets the text. Empty text is ignored,
            // and the rewritten, rounded text re-enters here and yields the same value.
            decimal amount = 0;
            if (AmountEntry.Text != null)
            {
                if (AmountEntry.Text != "")
                {
                    decimal parseValue;

                    // Non-numeric text shows an alert that is not awaited and clears the entry;
                    // the cleared text re-enters the handler as "" and is ignored.
                    if(!Decimal.TryParse(AmountEntry.Text, out  parseValue))
                    {
                        DisplayAlert("Error", "Please enter valid amount", "OK");
                        AmountEntry.Text = "";
                        return;
                    }

                    amount = Convert.ToDecimal(AmountEntry.Text);
                    decimal TotalDue = Convert.ToDecimal(TotalDueLabel.Text);

                    // Same upper bound and rounding as AmountEntry_Completed, applied as the user
                    // types.
                    if (amount > TotalDue)
                    {
                        AmountEntry.Text = Math.Round(TotalDue, 0).ToString();
                    }
                    else
                    {
                        AmountEntry.Text = Math.Round(amount, 0).ToString();
                    }
                    FillList();

                    IsAmountChanged = true;
                }
            }
        }

        private void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if(e.Value != null)
            {
                // Finds the account by name in UPIList, then points both the Google Pay and the
                // PhonePe fields at that account's decrypted id.
                string FirmName = (e.Value as FeeFirms).FirmName;

                FeeFirms firm = UPIList.Where(u => u.FirmName == FirmName).FirstOrDefault();

                if (firm != null)
                {
                    Constants.GooglePayUPI_Name = firm.FirmName;
                    Constants.GooglePayUPI_Id = Constants.DecryptString(firm.FirmCaption);

                    Constants.PhonePeUPI_Name = firm.FirmName;
                    Constants.PhonePeUPI_Id = Constants.DecryptString(firm.FirmCaption);

                    string FirmId = firm.Id.ToString();

                    List<Fee> FeeDues = new List<Fee>();

                    TotalDue = 0;
                    // Only dues whose Remarks equal the account Id as a string count, so TotalDue
                    // is that account's "Total Due" balance. If that account has no such row,
                    // TotalDue stays 0 and OnlinePayment stops.
                    foreach (FeeDuesBO_New dues in FeePaidRecord.DuesList.Where(f => f.Remarks == FirmId))
                    {
                        if (dues.FeeParticular != "Total Due")
                        {
                            FeeDues.Add(new Fee()
                            {
                                Dues = new FeeDue()
                                {
                                    FeeParticulars = dues.FeeParticular,
                                    DueDate = dues.DueDate,
                                    Fee = dues.Fee,
                                    Concession = dues.Concession,
                                    Fine = dues.Fine,
                                    PayableFee = dues.PayableFee,
                                    Paid = dues.Paid,
                                    Balance = dues.Balance
                                }
                            });
                        }
                        else
                        {
                            TotalDue = Convert.ToDouble(dues.Balance);
                        }
                    }

                    TotalDueLabel.Text = TotalDue.ToString();
                }
            }
            return;
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            // The pop is not awaited; the handler returns at once.
            Navigation.PopAsync();
        }

        private string GetLocalAddress()
        {
            // Takes the first address resolved for the device's host name, or returns a fixed
            // message when none is found.
            IPAddress ipAddress = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault();
            if (ipAddress != null)
            {
                return ipAddress.ToString();
            }

            return "Could not locate IP Address";
        }

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            // For iOS Safe Area
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
