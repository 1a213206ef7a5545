/*
 * Lets a teacher pick a communication category, give it a title and choose to send now or at a
 * scheduled time, then moves on to the compose page. The constructor builds the category list from
 * the user's permission flags and wires tap gestures on the back and next views. Selecting a row
 * fills the title and stores the chosen category in fields. The two switches behave as a radio
 * pair, with the IsRadio field suppressing the echo event. Next validates the input, writes the
 * choices into static Constants and pushes HomeWorkComposePage; back pushes the students or class
 * page depending on Constants.SpecificStudents.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using TeachersApp;
using TeachersApp.CustomCells;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
   

    public partial class HomeWorkCategoryPage : ContentPage
    {
        /// <summary>
        /// Holds the untranslated CategoryOriginal of the selected row, not the displayed title; it
        /// stays empty until a row is selected, which OnNextButtonClicked checks.
        /// </summary>
        string Category = "";
        /// <summary>
        /// Names the switch whose handler is programmatically turning the other switch off, so the
        /// handler fired by that change clears the flag and returns instead of reacting again.
        /// </summary>
        string IsRadio = "";
        List<eCommunicationTypes> eCommTypes;
        /// <summary>
        /// Set from the selected row's CategoryId and left at 0 until a row is selected.
        /// </summary>
        int CategoryId;

        [Obsolete]
        public HomeWorkCategoryPage()
        {
            InitializeComponent();
            MainTitleLabel.Text = "Category";
            NowSwitch.IsToggled = true;
            ScheduleTimePicker.Time = DateTime.Now.TimeOfDay;
            // The title stays locked until a category is chosen; MessagesListView_ItemSelected
            // enables it.
            TitleEntry.IsEnabled = false;

            MessagesListView.ItemTemplate = new DataTemplate(typeof(CommunicationView));

            var tapGestureRecognizer = new TapGestureRecognizer();

            // The back and next controls are plain views made clickable through tap gestures
            // rather than Button click events.
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                OnBackButtonClicked();
            };

            BackButton.GestureRecognizers.Add(tapGestureRecognizer);

            var tapGestureRecognizerT = new TapGestureRecognizer();

            tapGestureRecognizerT.Tapped += (s, e) =>
            {
                OnNextButtonClicked();
            };

            NextButton.GestureRecognizers.Add(tapGestureRecognizerT);

            eCommTypes = new List<eCommunicationTypes>();

            // Each category is added only when the user's matching flag is set, in a fixed order
            // from 100 to 108; the number keys the Constants lookups, and the English name is
            // passed as the default title and description.
            if (Constants.UserInfo.IsCommunication)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(100),
                    Category = Constants.GetCategoryTitle(100, "Communication"),
                    Description = Constants.GetCategoryDescription(100, "Communication"),
                    CategoryOriginal = "Communication",
                    CategoryImage = "Communication.png",
                    Arrow = "",
                    CategoryNo = 100,
                });
            }

            if (Constants.UserInfo.IsDairy)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(101),
                    Category = Constants.GetCategoryTitle(101, "Home Work"),
                    Description = Constants.GetCategoryDescription(101, "Home Work"),
                    CategoryOriginal = "Home Work",
                    CategoryImage = "Diary.png",
                    Arrow = "",
                    CategoryNo = 101,
                });
            }

            if (Constants.UserInfo.IsEvents)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(102),
                    Category = Constants.GetCategoryTitle(102, "Events"),
                    Description = Constants.GetCategoryDescription(102, "Events"),
                    CategoryOriginal = "Events",
                    CategoryImage = "Events.png",
                    Arrow = "",
                    CategoryNo = 102,
                });
            }

            if (Constants.UserInfo.IsMessages)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(103),
                    Category = Constants.GetCategoryTitle(103, "Messages"),
                    Description = Constants.GetCategoryDescription(103, "Messages"),
                    CategoryOriginal = "Messages",
                    CategoryImage = "Messages.png",
                    Arrow = "",
                    CategoryNo = 103,
                });
            }

            if (Constants.UserInfo.IsAnnouncements)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(104),
                    Category = Constants.GetCategoryTitle(104, "Announcements"),
                    Description = Constants.GetCategoryDescription(104, "Announcements"),
                    CategoryOriginal = "Announcements",
                    CategoryImage = "Announcements.png",
                    Arrow = "",
                    CategoryNo = 104,
                });
            }

            if (Constants.UserInfo.IsReminders)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(105),
                    Category = Constants.GetCategoryTitle(105, "Reminders"),
                    Description = Constants.GetCategoryDescription(105, "Reminders"),
                    CategoryOriginal = "Reminders",
                    CategoryImage = "Reminders.png",
                    Arrow = "",
                    CategoryNo = 105,
                });
            }

            if (Constants.UserInfo.IsAlerts)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(106),
                    Category = Constants.GetCategoryTitle(106, "Alerts"),
                    Description = Constants.GetCategoryDescription(106, "Alerts"),
                    CategoryOriginal = "Alerts",
                    CategoryImage = "Alerts.png",
                    Arrow = "",
                    CategoryNo = 106,
                });
            }

            if (Constants.UserInfo.IsObservations)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(107),
                    Category = Constants.GetCategoryTitle(107, "Observations"),
                    Description = Constants.GetCategoryDescription(107, "Observations"),
                    CategoryOriginal = "Observations",
                    CategoryImage = "Observations.png",
                    Arrow = "",
                    CategoryNo = 107,
                });
            }

            // Health is the only entry with a ">" arrow and an image name that does not match its
            // category name.
            if (Constants.UserInfo.IsHealth)
            {
                eCommTypes.Add(new eCommunicationTypes
                {
                    CategoryId = Constants.GetCategoryId(108),
                    Category = Constants.GetCategoryTitle(108, "Health"),
                    Description = Constants.GetCategoryDescription(108, "Health"),
                    CategoryOriginal = "Health",
                    CategoryImage = "health_c.png",
                    Arrow = ">",
                    CategoryNo = 108,
                });
            }

            MessagesListView.ItemsSource = eCommTypes;
            // Sizes the list to its rows at 60 units each, so four enabled categories give a
            // height of 240.
            MessagesListView.HeightRequest = eCommTypes.Count * 60;

            if (App.DisplaySettings.GetDevice() == "Android")
            {
                // Only the major part of the version string, before the first dot, is parsed. The
                // string must be non-empty and start with digits, or Convert throws.
                int api = Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]);

                // Only the major version is compared; for a version string of "4.4.2" the parsed
                // value is 4, so the back button is hidden.
                if (api < 5)
                {
                    BackButton.IsVisible = false;
                }
            }
        }

        [Obsolete]
        void OnBackButtonClicked()
        {
            // This handler pushes a new page instead of popping, so each use adds to the
            // navigation stack.
            if (Constants.SpecificStudents)
            {
                Navigation.PushAsync(new HomeWorkStudentsPage());
            }
            else
            {
                Navigation.PushAsync(new HomeWorkClassPage());
            }
        }

        [Obsolete]
        async void OnNextButtonClicked()
        {
            // The checks run in order and the first failing one shows an alert and returns before
            // any shared state is written.
            if (TitleEntry.Text == "")
            {
                await DisplayAlert("", "Title not entered", "OK");
                return;
            }

            if (Category == "")
            {
                await DisplayAlert("", "Communication Type not selected", "OK");
                return;
            }

            // Connectivity is checked last, after title and category, so an offline user still
            // sees the input errors first.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            // The selections reach the next page through these static Constants rather than
            // constructor arguments, so they must be set before the push below.
            Constants.SelCommCategory = Category;
            Constants.SelCommCategoryId = CategoryId;
            Constants.CommTitle = TitleEntry.Text;

            if (NowSwitch.IsToggled)
            {
                Constants.CommDate = DateTime.Now;
            }
            else
            {
                // Starts from the picker date at midnight and adds only hours and minutes,
                // dropping seconds; a time of 14:30:45 gives 14:30 on the chosen day.
                DateTime dt = ScheduleDatePicker.Date.Date.AddHours(ScheduleTimePicker.Time.Hours).AddMinutes(ScheduleTimePicker.Time.Minutes);

                Constants.CommDate = dt;
            }

            // The push is not awaited, so the method returns while navigation is still running.
            Navigation.PushAsync(new HomeWorkComposePage());
        }

        /// <summary>
        /// Example: with Now on, the user turns Schedule on; ScheduleSwitch_Toggled sets IsRadio to
        /// "Schedule" and switches Now off, which fires this handler, and this handler only clears
        /// the flag.
        /// </summary>
        void NowSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (IsRadio == "Schedule")
            {
                IsRadio = "";
            }
            else
            {
                // Acts only when the other switch is on, so turning this one on clears the other
                // and hides the schedule pickers.
                if (ScheduleSwitch.IsToggled)
                {
                    IsRadio = "Now";
                    ScheduleSwitch.IsToggled = false;
                    DateLabel.IsVisible = false;
                    TimeLabel.IsVisible = false;
                    ScheduleDatePicker.IsVisible = false;
                    ScheduleTimePicker.IsVisible = false;
                }
            }
        }

        void ScheduleSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (IsRadio == "Now")
            {
                IsRadio = "";
            }
            else
            {
                // Mirror of NowSwitch_Toggled: turning Schedule on while Now is on switches Now
                // off and reveals the date and time pickers that feed OnNextButtonClicked.
                if (NowSwitch.IsToggled)
                {
                    IsRadio = "Schedule";
                    NowSwitch.IsToggled = false;
                    DateLabel.IsVisible = true;
                    TimeLabel.IsVisible = true;
                    ScheduleDatePicker.IsVisible = true;
                    ScheduleTimePicker.IsVisible = true;
                }
            }
        }

        void MessagesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Don't do anything if we just de-selected the row
            if (e.SelectedItem == null) return;

            // Rows of any other type are ignored by the null check that follows.
            var item = e.SelectedItem as eCommunicationTypes;
            if (item != null)
            {
                // The entry is prefilled with the displayed title, which the user may edit, while
                // Category keeps the original name used by OnNextButtonClicked.
                TitleEntry.Text = item.Category;
                Category = item.CategoryOriginal;
                CategoryId = item.CategoryId;

                TitleEntry.IsEnabled = true;

                // Category 101 is the one added as "Home Work"; only its title field is labelled
                // as a subject.
                if (item.CategoryNo == 101)
                {
                    TitleLabel.Text = "Subject: ";
                }
                else
                {
                    TitleLabel.Text = "Title: ";
                }
            }
        }

        void MessagesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        void BackButtonPressed(System.Object sender, System.EventArgs e)
        {
            // Pops the current page, unlike OnBackButtonClicked, which pushes a new one.
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            // Runs on every size change, so the safe-area spacer follows the current AppSettings
            // height whenever the setting is enabled.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
