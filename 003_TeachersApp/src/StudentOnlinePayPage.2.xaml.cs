/*
 * Runs the payment step of a student online-pay page. It keeps the Pay button enabled only when
 * the selected payment mode's inputs are valid, and it reacts to payment-status messages sent
 * through MessagingCenter. The selected mode and card type live in the shared
 * StudentDashboardPageModel.Instance, so a tap on a card item first updates that model, then
 * refreshes the radio buttons and revalidates. Text-changed handlers call ValidateRequiredField,
 * which also recolors borders and toggles the VPA error label. A nested loader builds each card
 * item's grid in code and routes its tap back to this page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using TeachersApp.Helpers;
using TeachersApp.Controls;
using TeachersApp.Enums;
using TeachersApp.Behaviors;
using Syncfusion.XForms.Chat;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using TeachersApp.Gestures;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using TeachersApp.Models;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentOnlinePayPage : ContentPage
    {


        #region Constructor

        public StudentOnlinePayPage()
        {
            try
            {
                InitializeComponent();
                // Subscribe runs only if InitializeComponent succeeded, so the message handler
                // never starts without the named controls it updates.
                Subscribe();
            }
            catch (Exception e)
            {
                // Any construction failure is shown as a toast instead of being thrown, so the
                // page can still be created with some controls not set up.
                DependencyService.Get<IToast>().ShowToast(e.Message);
            }
        }
        #endregion

        #region Event

        private void CardTemplate_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The tap parameter is read as a string card-type id; any other object becomes
                // null and is passed on unchanged.
                string id = (e as TappedEventArgs)?.Parameter as string;
                StudentDashboardPageModel.Instance.CardTypeChange(id);
                // The model is updated first so that RefreshRadioBtn and ValidateRequiredField
                // read the newly selected card type.
                RefreshRadioBtn();
                this.PayBtn.IsEnabled = ValidateRequiredField();
            }
            catch (Exception e1)
            {
                // Failures are only written to debug output; the tap is otherwise ignored.
                System.Diagnostics.Debug.WriteLine("-------" + e1.Message);
            }

        }

        #endregion

        #region Method

        private void Subscribe()
        {
            MessagingCenter.Subscribe<string, string>(this, MessageKeys.PaymentStatus, (id, message) =>
            {
                // UI changes are posted to the main thread because MessagingCenter may call the
                // handler from another thread.
                Device.InvokeOnMainThreadAsync(async () =>
                {
                    // After the delay, the button is always re-enabled and shown, and the checkout
                    // frame is hidden, whatever the result.
                    await Task.Delay(500);
                    this.PayBtn.IsEnabled = true;
                    this.CheckOutFrame.IsVisible = false;
                    this.PayBtn.IsVisible = true;
                    // Only the exact, case-sensitive text "Success" counts as paid. Any other
                    // status puts the label back to "PAY NOW" with the button enabled.
                    if (message.Equals("Success"))
                    {
                        DependencyService.Get<IToast>().ShowToast("Paid successfully.");
                        this.PayBtn.Text = "CLOSE";
                        // Broadcasts with an empty-string sender so that other subscribers to
                        // PaymentSuccessNavigation can act on the success.
                        MessagingCenter.Send<string>(string.Empty, MessageKeys.PaymentSuccessNavigation);
                    }
                    else
                    {
                        this.PayBtn.Text = "PAY NOW";
                    }
                });
            });
        }

        private void ValidateEditedFields(object sender, TextChangedEventArgs e)
        {
            this.PayBtn.IsEnabled = this.ValidateRequiredField();
        }

        private void ValidateEditedFieldWithPattern(object sender, TextChangedEventArgs e)
        {
            bool isvalid = false;
            Entry entry = sender as Entry;
            // Per-field error styling runs only for non-blank text; an emptied field is handled by
            // ValidateRequiredField's empty-entry branch.
            if (!string.IsNullOrWhiteSpace(entry.Text))
            {
                UpdateFieldStatus(entry);
            }
            isvalid = this.ValidateRequiredField();
            PayBtn.IsEnabled = isvalid;
        }


        /// <summary>
        /// Returns whether Pay may be enabled for the current PaymentMode and restyles the field as
        /// a side effect. Example: in "Wallets and UPI" with an empty VPA, the border turns
        /// Gray-300, the error is hidden and the result is false. With a VPA that fails the UPI
        /// check, the border turns #D3405C, the error is shown and the result is still false.
        /// </summary>
        private bool ValidateRequiredField()
        {
            var validation = new FormInputValidation();
            if (StudentDashboardPageModel.Instance.PaymentMode.Equals("Card Payment"))
            {
                // Card mode checks only that the CVV is non-blank; its length and digits are not
                // checked here.
                if (string.IsNullOrWhiteSpace(CVVEntry.Text))
                {
                    CVVBorder.BorderDisabledColor = (Color)Application.Current.Resources["Gray-300"];
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (StudentDashboardPageModel.Instance.PaymentMode.Equals("Wallets and UPI"))
            {
                if (!validation.ValidationForEmptyEntry(VPAEntry))
                {
                    VPABorder.BorderDisabledColor = (Color)Application.Current.Resources["Gray-300"];
                    VPAError.IsVisible = false;
                    return false;
                }
                else if (!validation.ValidationForUPIID(VPAPatternEntry))
                {
                    VPAError.IsVisible = true;
                    VPABorder.BorderDisabledColor = Color.FromHex("#D3405C");
                    return false;
                }
                else
                {
                    VPAError.IsVisible = false;
                    return true;
                }
            }
            else
            {
                // Any other payment mode has no required input, so Pay is allowed.
                return true;
            }
        }

        private void UpdateFieldStatus(Entry entry1)
        {
            var validation = new FormInputValidation();
            // The case-sensitive AutomationId substring decides whether the entry is the VPA
            // field. Validation then reads VPAPatternEntry, not the entry that was passed in.
            if (entry1.AutomationId.Contains("VPA"))
            {
                if (!validation.ValidationForUPIID(VPAPatternEntry))
                {
                    VPAError.IsVisible = true;
                    VPABorder.BorderDisabledColor = Color.FromHex("#D3405C");
                }
                else
                {
                    // A passing value only hides the error; the red border color set earlier stays
                    // until ValidateRequiredField sets it again.
                    VPAError.IsVisible = false;
                }
            }
        }

        private void RefreshRadioBtn()
        {
            // All four radio buttons are hidden together when the selected card type shows its
            // brand image, and shown together otherwise.
            if (StudentDashboardPageModel.Instance.NewCheckOutPageViewModel.CurrentSelectedCardType.IsBrandImageVisible)
            {
                this.PaymentRadioButton1.Visibility = false;
                this.PaymentRadioButton2.Visibility = false;
                this.PaymentRadioButton3.Visibility = false;
                this.PaymentRadioButton4.Visibility = false;
            }
            else
            {
                this.PaymentRadioButton1.Visibility = true;
                this.PaymentRadioButton2.Visibility = true;
                this.PaymentRadioButton3.Visibility = true;
                this.PaymentRadioButton4.Visibility = true;
            }
        }
        #endregion

        #region Card Template

        private sealed partial class CardTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                // The CVV row is kept in a variable because the same instance is also the tap
                // gesture's parameter below.
                var cvvRow = new RowDefinition { Height = GridLength.Auto };

                var cardGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                // Four rows: radio button, card number, CVV with card icon, and a fixed 16-unit
                // row for the separator. The first column sizes to the CVV box and the second
                // takes the rest.
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.RowDefinitions.Add(cvvRow);
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = 16 });
                cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var tapGesture = new TapGestureRecognizer { CommandParameter = cvvRow };
                // Taps anywhere on the grid go to the page's CardTemplate_Tapped through the root
                // reference.
                tapGesture.Tapped += root.CardTemplate_Tapped;
                cardGrid.GestureRecognizers.Add(tapGesture);

                var paymentOption = new SfRadioButton
                {
                    Margin = new Thickness(8, 12, 8, 2),
                    GroupKey = (SfRadioGroupKey)FindResource("PaymentOptionGroup"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Style = (Style)FindResource("RadioButtonStyle")
                };
                // Bindings resolve against the grid's BindingContext, which is the card item it
                // displays.
                paymentOption.SetBinding(SfRadioButton.TextProperty, "PaymentMode");
                Grid.SetRow(paymentOption, 0);
                Grid.SetColumnSpan(paymentOption, 2);
                cardGrid.Children.Add(paymentOption);

                var cardNumberLabel = new Label();
                Grid.SetRow(cardNumberLabel, 1);
                Grid.SetColumn(cardNumberLabel, 0);
                Grid.SetColumnSpan(cardNumberLabel, 2);
                // The 42-unit start inset is set through RTLHelper.MarginProperty, as is the CVV
                // border's below, instead of plain Margin.
                cardNumberLabel.SetValue(RTLHelper.MarginProperty, new Thickness(42, 0, 0, 0));
                cardNumberLabel.FontFamily = (string)FindResource("Montserrat-Medium");
                cardNumberLabel.FontSize = 12;
                cardNumberLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                cardNumberLabel.SetBinding(Label.TextProperty, "CardNumber");
                // Dynamic resources let theme color changes reach items that are already built.
                cardNumberLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                cardGrid.Children.Add(cardNumberLabel);

                var cvvBorder = new SfBorder();
                Grid.SetRow(cvvBorder, 2);
                Grid.SetColumn(cvvBorder, 0);
                // iOS gets 8 units of vertical padding; Android gets none and relies on the
                // entry's 40-unit height instead.
                cvvBorder.Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(12, 8) : new Thickness(12, 0);
                cvvBorder.SetValue(RTLHelper.MarginProperty, new Thickness(42, 8, 16, 0));
                cvvBorder.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-300");
                cvvBorder.CornerRadius = new Thickness(4);

                // The CVV input is masked, opens a numeric keyboard and accepts at most three
                // characters; on iOS a HeightRequest of -1 leaves the height to default sizing.
                var cvvEntry = new BorderlessEntry
                {
                    FontFamily = (string)FindResource("Montserrat-Regular"),
                    FontSize = 16,
                    HeightRequest = Device.RuntimePlatform == Device.iOS ? -1 : 40,
                    HorizontalOptions = LayoutOptions.Start,
                    IsPassword = true,
                    Keyboard = Keyboard.Numeric,
                    MaxLength = 3,
                    Placeholder = "CVV"
                };
                cvvEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "Gray-700");
                cvvEntry.SetDynamicResource(Entry.TextColorProperty, "Gray-700");
                cvvEntry.WidthRequest = 100;
                cvvEntry.Behaviors.Add(new BorderlessEntryCVVBehavior());
                cvvBorder.Content = cvvEntry;
                cardGrid.Children.Add(cvvBorder);

                var cardTypeImage = new Image
                {
                    Margin = new Thickness(0),
                    HeightRequest = 45,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 45
                };
                // The card-type icon sits in column 1, beside the CVV box in the same row.
                Grid.SetRow(cardTypeImage, 2);
                Grid.SetColumn(cardTypeImage, 1);
                cardTypeImage.SetBinding(Image.SourceProperty, "CardTypeIcon");
                cardGrid.Children.Add(cardTypeImage);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    Style = (Style)FindResource("BoxViewStyleOnline"),
                    VerticalOptions = LayoutOptions.End
                };
                // Aligned to End, the 1-unit line sits at the bottom of its 16-unit row and spans
                // both columns.
                Grid.SetRow(separator, 3);
                Grid.SetColumnSpan(separator, 2);
                cardGrid.Children.Add(separator);

                return cardGrid;
            }

            private object FindResource(string key)
            {
                // Page-level resources on root take precedence; the application dictionary is the
                // fallback for keys not defined on the page.
                if (root.Resources.TryGetValue(key, out object value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }

        #endregion

    }
}
