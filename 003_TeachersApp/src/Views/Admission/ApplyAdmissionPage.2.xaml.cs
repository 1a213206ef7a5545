using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using TeachersApp.Controls;
using TeachersApp.Converters;
using TeachersApp.ViewModels.ContactUs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Admission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyAdmissionPage : ContentPage
    {
        public ApplyAdmissionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the page in code. Resources must be assigned before any GetStaticResource call,
        /// and the merged Styles.xaml supplies the keys the helpers look up.
        /// </summary>
        private void InitializeComponent()
        {
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(
                new Uri("Styles.xaml", UriKind.RelativeOrAbsolute),
                "Views/Admission/Styles.xaml",
                typeof(ApplyAdmissionPage).GetTypeInfo().Assembly,
                null);

            var colorConverter = new BooleanToColorConverter();
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(styles);
            resources.Add("BooleanToColorConverter", new BooleanToColorConverter());
            resources.Add("StringToBooleanConverter", new StringToBooleanConverter());
            resources.Add("ColorConverter", colorConverter);
            Resources = resources;

            SetDynamicResource(BackgroundColorProperty, "Gray-White");
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new ContactUsViewModel();

            MainStack = new StackLayout { Spacing = 0 };

            BannerImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 200,
                Opacity = 8
            };
            BannerImage.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            MainStack.Children.Add(BannerImage);

            MainFrame = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            MainFrame.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            MainFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");

            MainFrameStack = new StackLayout
            {
                Padding = new Thickness(15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 16
            };

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 16),
                FontFamily = (string)GetStaticResource("Montserrat-SemiBold"),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1,
                Text = "Apply for Admission",
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            MainFrameStack.Children.Add(titleLabel);

            ContactNameEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(ContactNameEntry, "Contact Name"));

            MobileEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(MobileEntry, "Mobile"));

            PresentClassEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(PresentClassEntry, "Child Present Class"));

            AdmissionClassEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(AdmissionClassEntry, "Admission for Class"));

            PresentSchoolPlaceEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(PresentSchoolPlaceEntry, "Present School & Place"));

            StatePicker = CreatePicker("BranchState", "State", "State");
            StatePicker.SelectionChanged += StatePicker_SelectionChanged;
            MainFrameStack.Children.Add(CreatePickerBorder(StatePicker, colorConverter));

            CurriculumPicker = CreatePicker("Curriculum", "Curriculum", "Curriculum");
            CurriculumPicker.SelectionChanged += CurriculumPicker_SelectionChanged;
            MainFrameStack.Children.Add(CreatePickerBorder(CurriculumPicker, colorConverter));

            BranchPicker = CreatePicker("BranchName", "Branch", "Branch");
            BranchBorder = CreatePickerBorder(BranchPicker, colorConverter);
            MainFrameStack.Children.Add(BranchBorder);

            MessageEntry = new BorderlessEditor
            {
                HeightRequest = 120,
                Placeholder = "Type message if any",
                Margin = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(-5, 0, 5, 0)
                    : new Thickness(0, 0, 5, 0)
            };
            MessageEntry.SetDynamicResource(Editor.PlaceholderColorProperty, "Gray-700");
            MessageEntry.SetDynamicResource(Editor.TextColorProperty, "Gray-900");

            var messageBorder = new SfBorder
            {
                HeightRequest = 120,
                Style = (Style)GetStaticResource("SfBorderStyle"),
                Content = MessageEntry
            };
            MainFrameStack.Children.Add(messageBorder);

            var sendButton = new SfButton
            {
                Style = (Style)GetStaticResource("SfGradientButtonStyle"),
                Text = "SEND"
            };
            sendButton.SetBinding(SfButton.CommandProperty, "SendCommand");
            sendButton.Clicked += SfButton_Clicked;
            MainFrameStack.Children.Add(sendButton);

            MainFrame.Content = MainFrameStack;
            MainStack.Children.Add(MainFrame);

            Content = new ScrollView { Content = MainStack };
        }

        private SfBorder CreateEntryBorder(BorderlessEntry entry, string placeholder)
        {
            entry.HeightRequest = 40;
            entry.Placeholder = placeholder;
            entry.Style = (Style)GetStaticResource("BorderlessEntryStyle");
            entry.VerticalOptions = LayoutOptions.Center;

            return new SfBorder
            {
                Style = (Style)GetStaticResource("SfBorderStyle"),
                Content = entry
            };
        }

        /// <summary>
        /// The same member path is used for display and for the selected value, so both read the
        /// same property of each item.
        /// </summary>
        private SfComboBox CreatePicker(string memberPath, string selectedItemPath, string watermark)
        {
            var picker = new SfComboBox
            {
                DisplayMemberPath = memberPath,
                SelectedValuePath = memberPath,
                Style = (Style)GetStaticResource("ComboBoxStyle"),
                Watermark = watermark,
                DropDownButtonSettings = CreateDropDownButtonSettings()
            };
            // A two-way binding to the view model property named by selectedItemPath, so a choice
            // in the list updates the view model and a value set in code shows in the picker.
            picker.SetBinding(SfComboBox.SelectedItemProperty, new Binding(selectedItemPath, BindingMode.TwoWay));
            return picker;
        }

        private SfBorder CreatePickerBorder(SfComboBox picker, IValueConverter colorConverter)
        {
            var border = new SfBorder
            {
                HeightRequest = 40,
                Style = (Style)GetStaticResource("FormBorderStyle"),
                Content = picker
            };
            // The border color follows the picker's focus through the converter with parameter
            // "3", so the outline changes while the drop-down is active.
            border.SetBinding(SfBorder.BorderColorProperty,
                new Binding("IsFocused", converter: colorConverter, converterParameter: "3", source: picker));
            return border;
        }

        private DropDownButtonSettings CreateDropDownButtonSettings()
        {
            var icon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = (string)GetStaticResource("FontIcons"),
                FontSize = 25,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = (string)GetStaticResource("DropDownButtonIcon"),
                VerticalTextAlignment = TextAlignment.Center
            };
            icon.SetDynamicResource(Label.TextColorProperty, "Gray-600");

            return new DropDownButtonSettings
            {
                Width = 30,
                Height = 30,
                View = icon
            };
        }

        /// <summary>
        /// Looks up the page's own resources first, then the application's, so a page style
        /// overrides an app-wide one with the same key. A key missing from both throws instead of
        /// returning null, so a misspelt style fails when the page is built.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
