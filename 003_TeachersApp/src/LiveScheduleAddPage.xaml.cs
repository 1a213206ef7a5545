/*
 * A popup form for creating or editing a live class schedule, with its whole layout built in code
 * by InitializeComponent. The constructor starts the section, class and live-type loaders without
 * waiting for them. Choosing a class filters the cached sections, and choosing a section reloads
 * the teacher list. When a record is passed in, Fill_LiveClass copies its dates, subject, type and
 * URL into the controls. Save checks every field, joins each date with its time, calls the save or
 * edit service, and closes all popups on success after setting Constants.IsLiveSave.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TeachersApp.Controls;
using TeachersApp.Converters;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.XForms.ComboBox.SelectionChangedEventArgs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveScheduleAddPage : PopupPage
    {
        private List<ClassIds> ClassList;
        /// <summary>
        /// Every section for the campus, fetched once by GetSectionList. While it is null,
        /// StatePicker_SelectionChanged does nothing, so the section picker stays empty.
        /// </summary>
        private List<ClassIds> SectionList;

        /// <summary>
        /// These IDs come from the caller and are reapplied as the selections each time the class,
        /// section or teacher list is rebound. _CampusId also scopes the section and staff queries.
        /// </summary>
        public int _CampusId = 0, _ClassId = 0, _SectionId = 0, _TeacherId = 0;

        /// <summary>
        /// The record being edited, or null for a new schedule. Its fields are reused: content_ext
        /// holds the start date and time as text, tdate the end, description the subject,
        /// content_thumb_url the live type and message_Id the URL.
        /// </summary>
        private eCommunications HWRecord;

        private StackLayout FrameContainer;
        private Label TitleLabel;
        private Image CloseImage;
        private SfBorder ClassBorder;
        private SfComboBox StatePicker;
        private SfBorder SectionBorder;
        private SfComboBox SectionPicker;
        private SfBorder StaffBorder;
        private SfComboBox StaffPicker;
        private DatePicker ScheduleFromDatePicker;
        private TimePicker ScheduleFromTimePicker;
        private DatePicker ScheduleToDatePicker;
        private TimePicker ScheduleToTimePicker;
        private BorderlessEditor SubjectEntry;
        private SfBorder LiveTypeBorder;
        private SfComboBox LiveTypePicker;
        private BorderlessEditor ChannelEntry;
        private SfButton SaveButton;

        /// <summary>
        /// The loaders are async void and are not awaited. GetSectionList and GetClassList each
        /// call Fill_LiveClass when they finish, so the call that runs after both lists have
        /// arrived fills the form completely.
        /// </summary>
        public LiveScheduleAddPage(eCommunications hwRecord, int _campusid, int _classid, int _sectionid, int _teacherid)
        {
            InitializeComponent();
            HWRecord = hwRecord;

            _CampusId = _campusid;
            _ClassId = _classid;
            _SectionId = _sectionid;
            _TeacherId = _teacherid;

            TitleLabel.Text = "Add Schedule";
            GetSectionList();
            GetClassList();
            GetLiveTypes();
        }

        /// <summary>
        /// It sets the class and section IDs, then calls the selection handlers directly with null
        /// arguments. That way the sections and teachers are recomputed even when setting
        /// SelectedValue raises no event. It may run twice, once per finished loader.
        /// </summary>
        private void Fill_LiveClass()
        {
            StatePicker.SelectedValue = _ClassId;
            StatePicker_SelectionChanged(null, null);

            SectionPicker.SelectedValue = _SectionId;
            SectionPicker_SelectionChanged(null, null);

            if (HWRecord != null)
            {
                // content_ext must be "year/month/day hour:minute" with a space between the parts.
                // For example, a time part of "14:30" gives TimeSpan(14, 30, 0). Any other layout
                // makes the Split indexing or Convert.ToInt32 throw.
                var parts1 = HWRecord.content_ext.Split(' ');
                var partDate1 = parts1[0].Split('/');
                var partTime1 = parts1[1].Split(':');

                DateTime d1 = new DateTime(Convert.ToInt32(partDate1[0]), Convert.ToInt32(partDate1[1]), Convert.ToInt32(partDate1[2]));
                TimeSpan t1 = new TimeSpan(Convert.ToInt32(partTime1[0]), Convert.ToInt32(partTime1[1]), 0);

                // The end values are rebuilt from tdate with the seconds dropped, to match what
                // the pickers can show.
                DateTime d2 = new DateTime(HWRecord.tdate.Year, HWRecord.tdate.Month, HWRecord.tdate.Day);
                TimeSpan t2 = new TimeSpan(HWRecord.tdate.Hour, HWRecord.tdate.Minute, 0);

                ScheduleFromDatePicker.Date = d1;
                ScheduleFromTimePicker.Time = t1;

                ScheduleToDatePicker.Date = d2;
                ScheduleToTimePicker.Time = t2;

                SubjectEntry.Text = HWRecord.description;
                // The live type picker uses Ltwo as its value, so content_thumb_url selects an
                // item only if it exactly equals one of the four names in GetLiveTypes.
                LiveTypePicker.SelectedValue = HWRecord.content_thumb_url;
                ChannelEntry.Text = HWRecord.message_Id;
            }
        }

        async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            // PopAllAsync closes the whole popup stack, not only this page.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
        }

        async void GetLiveTypes()
        {
            // Lone is the text shown and Ltwo the value, and both hold the same string. So the
            // selected value that Save sends is the visible type name.
            List<ClassIds> types = new List<ClassIds>();
            types.Add(new ClassIds() { Lone = "Live", Ltwo = "Live" });
            types.Add(new ClassIds() { Lone = "Record", Ltwo = "Record" });
            types.Add(new ClassIds() { Lone = "Google Meet", Ltwo = "Google Meet" });
            types.Add(new ClassIds() { Lone = "Zoom", Ltwo = "Zoom" });

            LiveTypePicker.DataSource = types;
        }

        async void GetClassList()
        {
            // When offline this returns early, so Fill_LiveClass is not called from here.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                ClassList = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
                // A null list shows an alert, but the loader is still hidden and Fill_LiveClass
                // still runs afterwards.
                if (ClassList == null)
                {
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
                else
                {
                    string str = "";
                    int Classid = 0;
                    List<SfComboBoxItem> soures = new List<SfComboBoxItem>();
                    foreach (var item in ClassList)
                    {
                        soures.Add(new SfComboBoxItem(item.LThree, ""));
                        if (str == "")
                            str = item.LThree;
                        if (Classid == 0)
                            Classid = item.cls_id;
                    }
                    StatePicker.DataSource = ClassList;
                    Classid = _ClassId;
                    // soures serves only as a count here. With one class, _ClassId is selected
                    // directly. Otherwise the picker is first cleared to its watermark, so that if
                    // _ClassId matches no cls_id (for example 0), the picker shows "Choose Class"
                    // instead of a stale choice.
                    if (soures.Count == 1)
                    {
                        StatePicker.SelectedValue = Classid;
                    }
                    else
                    {
                        StatePicker.SelectedValue = null;
                        StatePicker.SelectedIndex = -1;
                        StatePicker.Watermark = "Choose Class";
                        StatePicker.Text = "Choose Class";
                        StatePicker.SelectedValue = Classid;
                    }
                }
                UserDialogs.Instance.HideLoading();

                Fill_LiveClass();
            }
        }

        async void GetSectionList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                // The second argument is 0, so sections for all classes are fetched and filtered
                // locally. The list is not bound here; binding happens in
                // StatePicker_SelectionChanged through Fill_LiveClass.
                SectionList = await App.TodoManager.GetClassSectionAsync(Constants.UserInfo.SchoolId, 0, _CampusId, Constants.UserInfo.SessionId);
                UserDialogs.Instance.HideLoading();

                Fill_LiveClass();
            }
        }

        /// <summary>
        /// The staff list depends on the current class and section, so it is rebuilt after every
        /// section change.
        /// </summary>
        async void GetTeachersList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                // Convert.ToInt32 turns a null SelectedValue into 0, and the "All" section also
                // has LthreeID 0.
                var ExamList = await App.TodoManager.GetStaffListAsync(Constants.UserInfo.SchoolId, 0, _CampusId, Convert.ToInt32(StatePicker.SelectedValue), Convert.ToInt32(SectionPicker.SelectedValue));
                if (ExamList == null)
                {
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
                else
                {
                    // The picker is cleared before _TeacherId is set, so the watermark remains
                    // when that ID is not in the new list.
                    StaffPicker.DataSource = ExamList;
                    StaffPicker.SelectedValue = null;
                    StaffPicker.SelectedIndex = -1;
                    StaffPicker.Watermark = "Choose Teacher";
                    StaffPicker.Text = "Choose Teacher";
                    StaffPicker.SelectedValue = _TeacherId;
                }
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// The sections whose cls_id equals the selected class become the section picker's source.
        /// </summary>
        private async void StatePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SectionList != null)
            { 
                string str = "";
                int Classid = 0;
                List<SfComboBoxItem> soures = new List<SfComboBoxItem>();
                foreach (var item in SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)))
                {
                    soures.Add(new SfComboBoxItem(item.LThree, ""));
                    if (str == "")
                        str = item.LThree;
                    if (Classid == 0)
                        Classid = item.cls_id;
                }

                var list1 = SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)).ToList();
                // "All" (LthreeID 0) is added after the loop, so soures counts only real sections.
                // With exactly one real section, _SectionId is selected without first clearing the
                // picker.
                list1.Add(new ClassIds() { LthreeID = 0, LThree = "All" });
                SectionPicker.DataSource = list1;

                Classid = _SectionId;
                if (soures.Count == 1)
                {
                    SectionPicker.SelectedValue = Classid;
                }
                else
                {
                    SectionPicker.SelectedValue = null;
                    SectionPicker.SelectedIndex = -1;
                    SectionPicker.Watermark = "Choose Section";
                    SectionPicker.Text = "Choose Section";
                    SectionPicker.SelectedValue = Classid;
                }
            }
        }

        /// <summary>
        /// The checks run in order, and the first failure shows an alert and stops. The text checks
        /// reject only null, so an empty subject or URL passes the null test. The URL must then
        /// begin with "http", which also accepts "https".
        /// </summary>
        async void SaveButtonClicked(object sender, EventArgs e)
        {
            if(StatePicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Class not selected", "OK");
                return;
            }
            if (SectionPicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Section not selected", "OK");
                return;
            }
            if (StaffPicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Teacher not selected", "OK");
                return;
            }
            if (LiveTypePicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Live type not selected", "OK");
                return;
            }
            if (SubjectEntry.Text == null)
            {
                await DisplayAlert("Alert", "Subject not entered", "OK");
                return;
            }
            if (ChannelEntry.Text == null)
            {
                await DisplayAlert("Alert", "Url not entered", "OK");
                return;
            }
            if (!ChannelEntry.Text.StartsWith("http"))
            {
                await DisplayAlert("Alert", "Please enter valid Url", "OK");
                return;
            }

            // Each DatePicker date is shifted by its TimePicker's hours and minutes. For example,
            // a time of 9:45 adds 9 hours and 45 minutes to the chosen day.
            DateTime _fromdate = ScheduleFromDatePicker.Date;
            DateTime _todate = ScheduleToDatePicker.Date;
            _fromdate = _fromdate.AddHours(ScheduleFromTimePicker.Time.Hours);
            _fromdate = _fromdate.AddMinutes(ScheduleFromTimePicker.Time.Minutes);

            _todate = _todate.AddHours(ScheduleToTimePicker.Time.Hours);
            _todate = _todate.AddMinutes(ScheduleToTimePicker.Time.Minutes);

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            int CampusId = _CampusId;
            int StaffId = Convert.ToInt32(StaffPicker.SelectedValue);

            int ScheduleId = 0;
            if (HWRecord == null)
            {
                // The section ID and URL travel as one string joined by "~". For example, section
                // 12 produces "12~" followed by the URL, and "All" produces "0~" followed by the
                // URL.
                ScheduleId = await App.TodoManager.LiveScheduleSaveAsync(Constants.UserInfo.SchoolId, StaffId, CampusId, Convert.ToInt32(StatePicker.SelectedValue), _fromdate, _todate, SubjectEntry.Text, LiveTypePicker.SelectedValue.ToString(), SectionPicker.SelectedValue.ToString() + "~" + ChannelEntry.Text);
            }
            else
            {
                // Editing sends the same values plus the record's communication_id.
                ScheduleId = await App.TodoManager.LiveScheduleEditAsync(Constants.UserInfo.SchoolId, StaffId, CampusId, Convert.ToInt32(StatePicker.SelectedValue), _fromdate, _todate, SubjectEntry.Text, LiveTypePicker.SelectedValue.ToString(), SectionPicker.SelectedValue.ToString() + "~" + ChannelEntry.Text, HWRecord.communication_id);
            }

            UserDialogs.Instance.HideLoading();

            // -2 and -1 are the failure codes the service returns. In both cases the popup stays
            // open so the user can change the values and retry. Any other value counts as success.
            if (ScheduleId == -2)
            {
                await DisplayAlert("Alert", "Channel schedule not available", "OK");
                return;
            }
            if (ScheduleId == -1)
            {
                await DisplayAlert("Alert", "Channel schedule not saved", "OK");
                return;
            }

            // The flag is set before the popups close, so the page underneath can read it once it
            // reappears.
            Constants.IsLiveSave = true;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
        }

        private void LiveTypePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void SectionPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This also fires on programmatic changes and on the direct call from Fill_LiveClass,
            // so each one sends a new staff request.
            GetTeachersList();
        }

        /// <summary>
        /// The style dictionaries and local resources must be added before any FindResource call,
        /// because the pickers, editors and button take their styles from them. The form grid has
        /// eleven auto rows. The pickers, labels, editors and button span both columns, while each
        /// date picker sits in column 0 with its time picker in column 1. StaffBorder uses
        /// StatePicker as its focus source, so its border colour follows the class picker's focus.
        /// </summary>
        private void InitializeComponent()
        {
            ////Page Resources
            Resources = new ResourceDictionary();
            Resources.MergedDictionaries.Add(LoadStyles("LoginStyles.xaml"));
            Resources.MergedDictionaries.Add(LoadStyles("Styles/CommunicationStyles.xaml"));

            Style entryStyle = new Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.FromHex("#9cdaf1") });
            entryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.FromHex("#7dbbe6") });
            Resources.Add("EntryStyle", entryStyle);
            Resources.Add("ColorConverter", new BooleanToColorConverter());

            ScaleAnimation animation = new ScaleAnimation();
            animation.PositionIn = MoveAnimationOptions.Bottom;
            animation.PositionOut = MoveAnimationOptions.Center;
            animation.ScaleIn = 1;
            animation.ScaleOut = 0.7;
            animation.DurationIn = 700;
            animation.EasingIn = Easing.BounceOut;
            Animation = animation;

            ////Frame Container Style
            this.FrameContainer = new StackLayout();
            this.FrameContainer.Margin = new Thickness(5, 60, 5, 0);
            this.FrameContainer.HeightRequest = 750;
            this.FrameContainer.HorizontalOptions = LayoutOptions.Center;
            this.FrameContainer.VerticalOptions = LayoutOptions.Start;
            this.FrameContainer.BackgroundColor = (Color)FindResource("PrimaryColor");

            //Grid Height allocate
            Grid RootPanel = new Grid();
            RootPanel.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30) });
            RootPanel.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(720) });
            RootPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            RootPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Grid BackPanel = new Grid();

            TitleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5),
            };
            CloseImage = new Image
            {
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Source = ImageSource.FromFile("close_video.png"),
                HeightRequest = 20,
                WidthRequest = 20,
            };

            TapGestureRecognizer CloseTap = new TapGestureRecognizer();
            CloseTap.Tapped += OnCloseButtonTapped;
            CloseImage.GestureRecognizers.Add(CloseTap);

            BackPanel.Children.Add(TitleLabel, 0, 0);
            BackPanel.Children.Add(CloseImage, 1, 0);
            RootPanel.Children.Add(BackPanel, 0, 0);

            Grid MainPanel = new Grid();
            MainPanel.BackgroundColor = Color.White;

            Grid TxtHeightPanel = new Grid();
            TxtHeightPanel.Margin = new Thickness(5, 5, 5, 5);
            TxtHeightPanel.VerticalOptions = LayoutOptions.Start;
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            TxtHeightPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            TxtHeightPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

            ////Class Picker
            StatePicker = CreatePicker("LThree", "cls_id", "Choose Class");
            StatePicker.SelectionChanged += StatePicker_SelectionChanged;
            ClassBorder = CreateBorder(StatePicker, StatePicker);
            TxtHeightPanel.Children.Add(ClassBorder, 0, 2, 0, 1);

            ////Section Picker
            SectionPicker = CreatePicker("LThree", "LthreeID", "Choose Section");
            SectionPicker.SelectionChanged += SectionPicker_SelectionChanged;
            SectionBorder = CreateBorder(SectionPicker, SectionPicker);
            TxtHeightPanel.Children.Add(SectionBorder, 0, 2, 1, 2);

            ////Teacher Picker
            StaffPicker = CreatePicker("Student_Name", "Student_Id", "Choose Teacher");
            StaffBorder = CreateBorder(StatePicker, StaffPicker);
            TxtHeightPanel.Children.Add(StaffBorder, 0, 2, 2, 3);

            ////Schedule
            TxtHeightPanel.Children.Add(new Label
            {
                Text = "Schedule From",
                TextColor = Color.Black,
            }, 0, 2, 3, 4);
            TxtHeightPanel.Children.Add(ScheduleFromDatePicker = new DatePicker(), 0, 4);
            TxtHeightPanel.Children.Add(ScheduleFromTimePicker = new TimePicker(), 1, 4);

            TxtHeightPanel.Children.Add(new Label
            {
                Text = "Schedule To",
                TextColor = Color.Black,
            }, 0, 2, 5, 6);
            TxtHeightPanel.Children.Add(ScheduleToDatePicker = new DatePicker(), 0, 6);
            TxtHeightPanel.Children.Add(ScheduleToTimePicker = new TimePicker(), 1, 6);

            TxtHeightPanel.Children.Add(SubjectEntry = new BorderlessEditor
            {
                Placeholder = "Subject",
                Style = (Style)FindResource("ChatMessageEditorStyle"),
            }, 0, 2, 7, 8);

            ////Live Type Picker
            LiveTypePicker = CreatePicker("Lone", "Ltwo", "Choose Live Type");
            LiveTypePicker.SelectionChanged += LiveTypePicker_SelectionChanged;
            LiveTypeBorder = CreateBorder(LiveTypePicker, LiveTypePicker);
            TxtHeightPanel.Children.Add(LiveTypeBorder, 0, 2, 8, 9);

            TxtHeightPanel.Children.Add(ChannelEntry = new BorderlessEditor
            {
                Placeholder = "Url",
                Style = (Style)FindResource("ChatMessageEditorStyle"),
            }, 0, 2, 9, 10);

            SaveButton = new SfButton
            {
                Margin = new Thickness(0, 16),
                Style = (Style)FindResource("SfButtonStyle"),
                Text = "SAVE",
            };
            SaveButton.SetBinding(SfButton.CommandProperty, new Binding("LoginCommand"));
            SaveButton.Clicked += SaveButtonClicked;
            TxtHeightPanel.Children.Add(SaveButton, 0, 2, 10, 11);

            MainPanel.Children.Add(TxtHeightPanel);
            RootPanel.Children.Add(MainPanel, 0, 2, 1, 2);

            ScrollView FormContainerView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = RootPanel
            };

            FrameContainer.Children.Add(FormContainerView);

            Content = FrameContainer;
        }

        /// <summary>
        /// The display and value paths must match property names on the bound items, for example
        /// "LThree" and "cls_id" for classes. SelectedItem is also bound two-way to "State" on the
        /// page's BindingContext.
        /// </summary>
        private SfComboBox CreatePicker(string displayMemberPath, string selectedValuePath, string watermark)
        {
            var picker = new SfComboBox
            {
                DisplayMemberPath = displayMemberPath,
                SelectedValuePath = selectedValuePath,
                Style = (Style)FindResource("ComboBoxStyle"),
                Watermark = watermark,
                DropDownButtonSettings = new DropDownButtonSettings
                {
                    Width = 30,
                    Height = 30,
                    View = CreateDropDownIcon(),
                },
            };
            picker.SetBinding(SfComboBox.SelectedItemProperty, new Binding("State", BindingMode.TwoWay));
            return picker;
        }

        private Label CreateDropDownIcon()
        {
            // The glyph font and icon text come from resources, so "FontIcons" and
            // "DropDownButtonIcon" must exist in the page or application dictionaries.
            var icon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = (OnPlatform<string>)FindResource("FontIcons"),
                FontSize = 25,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = (string)FindResource("DropDownButtonIcon"),
                VerticalTextAlignment = TextAlignment.Center,
            };
            icon.SetDynamicResource(Label.TextColorProperty, "Gray-600");
            return icon;
        }

        private SfBorder CreateBorder(View focusSource, View content)
        {
            var border = new SfBorder
            {
                HeightRequest = 40,
                Style = (Style)FindResource("FormBorderStyle"),
                Content = content,
            };
            // The border colour tracks focusSource.IsFocused through the page's
            // BooleanToColorConverter, with "3" passed as the converter parameter.
            border.SetBinding(SfBorder.BorderColorProperty, new Binding("IsFocused", source: focusSource, converter: (IValueConverter)FindResource("ColorConverter"), converterParameter: "3"));
            return border;
        }

        private object FindResource(string key)
        {
            // Keys are looked up in the page's dictionaries first, then in the application-wide
            // dictionary.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        private static ResourceDictionary LoadStyles(string path)
        {
            var styles = new ResourceDictionary();
            // The path is resolved as a XAML resource inside this page's assembly.
            styles.SetAndLoadSource(new Uri(path, UriKind.RelativeOrAbsolute), path, typeof(LiveScheduleAddPage).GetTypeInfo().Assembly, null);
            return styles;
        }
    }
}
