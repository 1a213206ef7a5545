using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Reflection;
using TeachersApp.Controls;
using TeachersApp.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveScheduleAddPage : PopupPage
    {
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
        /// Resources, merged styles and the converter are added first because every control built
        /// below looks up its style or converter through FindResource while being created.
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
        /// The display and value paths name properties of the bound item objects, so they must
        /// match those items.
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
            // Every picker built here binds SelectedItem two-way to the same "State" path of the
            // current BindingContext.
            picker.SetBinding(SfComboBox.SelectedItemProperty, new Binding("State", BindingMode.TwoWay));
            return picker;
        }

        private Label CreateDropDownIcon()
        {
            var icon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = (string)FindResource("FontIcons"),
                FontSize = 25,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = (string)FindResource("DropDownButtonIcon"),
                VerticalTextAlignment = TextAlignment.Center,
            };
            // A dynamic resource, so the icon colour follows later changes to "Gray-600".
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
            // The border colour follows the IsFocused state of focusSource, which need not be the
            // hosted view. The "3" parameter goes to BooleanToColorConverter, so this needs
            // "ColorConverter" already in Resources.
            border.SetBinding(SfBorder.BorderColorProperty, new Binding("IsFocused", source: focusSource, converter: (IValueConverter)FindResource("ColorConverter"), converterParameter: "3"));
            return border;
        }

        private object FindResource(string key)
        {
            // Page resources, including merged dictionaries, are searched first; otherwise the
            // app-wide dictionary is used, and its indexer throws KeyNotFoundException for a
            // missing key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        private static ResourceDictionary LoadStyles(string path)
        {
            var styles = new ResourceDictionary();
            // The path is loaded as XAML from this page's assembly.
            styles.SetAndLoadSource(new Uri(path, UriKind.RelativeOrAbsolute), path, typeof(LiveScheduleAddPage).GetTypeInfo().Assembly, null);
            return styles;
        }
    }
}
