/*
 * Fills a resource dictionary in code with colors, icon glyphs, a converter and styles, mostly
 * pointing at theme colors by dynamic-resource key; device idiom and platform pick some values
 * once at construction.
 */
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.Buttons;
using TeachersApp.Controls;
using TeachersApp.Converters;
using Syncfusion.XForms.Border;

namespace TeachersApp.Views.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var dynamicResourceToColorConverter = new DynamicResourceToColorConverter();

            Add("OrangeyYellow", Color.FromHex("#FCBC0F"));
            Add("Transparent", Color.Transparent);
            Add("Gold", Color.FromHex("#FCBC0F"));
            Add("Cart", "\uE708");
            Add("Share", "\uE704");
            Add("Close", "\uE724");
            Add("Favourite", "\uE701");
            Add("ClearBookmark", "\uE734");
            Add("DynamicResourceToColorConverter", dynamicResourceToColorConverter);

            // Page background
            var contentPageStyle = new Style(typeof(ContentPage));
            var pageBackground = Device.Idiom == TargetIdiom.Desktop
                ? new DynamicResource("Gray-100")
                : new DynamicResource("Gray-White");
            contentPageStyle.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = dynamicResourceToColorConverter.Convert(pageBackground, typeof(Color), null, CultureInfo.CurrentUICulture)
            });
            Add("ContentPageStyle", contentPageStyle);

            var titleViewStyle = new Style(typeof(TitleView));
            titleViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            Add(titleViewStyle);

            // Labels
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            labelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "Montserrat-Regular" });
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            labelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.5d : -1d });
            labelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            labelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            Add("LabelStyle", labelStyle);

            var commonLabelStyle = new Style(typeof(Label));
            commonLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.25d : -1d });
            commonLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            commonLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            commonLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            commonLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            commonLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            commonLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
            Add("CommonLabelStyle", commonLabelStyle);

            // Icon button
            var iconButtonStyle = new Style(typeof(SfButton));
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-600") });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = FindStaticResource("Transparent") });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = FindStaticResource("FontIcons") });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 18d });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 40d });
            Add("IconButtonStyle", iconButtonStyle);

            var sfButtonStyle = new Style(typeof(SfButton));
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-700") });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "Montserrat-Regular" });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });
            Add("SfButtonStyle", sfButtonStyle);

            // Round button with gradient
            var roundButtonStyle = new Style(typeof(SfButton)) { BasedOn = sfButtonStyle };
            roundButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderColorProperty, Value = new DynamicResource("Gray-300") });
            roundButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 1d });
            roundButtonStyle.Setters.Add(new Setter { Property = SfButton.CornerRadiusProperty, Value = new Thickness(22d) });
            roundButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 44d });
            roundButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 44d });
            roundButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            roundButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            var gradientBrush = new SfLinearGradientBrush();
            var startStop = new SfGradientStop { Offset = 0d };
            ((IDynamicResourceHandler)startStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            gradientBrush.GradientStops.Add(startStop);
            var endStop = new SfGradientStop { Offset = 1d };
            ((IDynamicResourceHandler)endStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            gradientBrush.GradientStops.Add(endStop);
            roundButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundGradientProperty, Value = gradientBrush });
            Add("RoundButtonStyle", roundButtonStyle);

            // Icon label
            var iconLabelStyle = new Style(typeof(Label));
            iconLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") });
            iconLabelStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            iconLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("FontIcons") });
            iconLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18d });
            iconLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            iconLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            iconLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            iconLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            iconLabelStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 32d });
            iconLabelStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 32d });
            Add("IconLabelStyle", iconLabelStyle);

            // Borders
            var sfBorderStyle = new Style(typeof(SfBorder));
            sfBorderStyle.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = Color.Transparent });
            sfBorderStyle.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 0d });
            Add("SfBorderStyle", sfBorderStyle);

            var iconBorderStyle = new Style(typeof(SfBorder)) { BasedOn = sfBorderStyle };
            iconBorderStyle.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = new DynamicResource("Gray-300") });
            iconBorderStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 40d });
            iconBorderStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            iconBorderStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20d) });
            iconBorderStyle.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 1d });
            iconBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            iconBorderStyle.Setters.Add(new Setter
            {
                Property = View.VerticalOptionsProperty,
                Value = Device.Idiom == TargetIdiom.Desktop ? LayoutOptions.CenterAndExpand : LayoutOptions.Center
            });
            Add("IconBorderStyle", iconBorderStyle);

            // Segmented control
            var segmentedControlStyle = new Style(typeof(SfSegmentedControl));
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.FontSizeProperty, Value = 16d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.FontFamilyProperty, Value = "Montserrat-Medium" });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.FontColorProperty, Value = new DynamicResource("Gray-700") });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SelectionTextColorProperty, Value = new DynamicResource("Gray-White") });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.BackgroundColorProperty, Value = Color.Transparent });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.BorderThicknessProperty, Value = 0d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentBackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentBorderColorProperty, Value = new DynamicResource("Gray-300") });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentBorderThicknessProperty, Value = 1d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentCornerRadiusProperty, Value = 20d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentHeightProperty, Value = 40d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentWidthProperty, Value = 40d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SegmentPaddingProperty, Value = 8d });
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SelectionAnimationDurationProperty, Value = 0d });
            segmentedControlStyle.Setters.Add(new Setter
            {
                Property = View.HorizontalOptionsProperty,
                Value = Device.Idiom == TargetIdiom.Phone ? LayoutOptions.Center : LayoutOptions.Start
            });
            var selectionIndicatorSettings = new SelectionIndicatorSettings();
            selectionIndicatorSettings.SetValue(SelectionIndicatorSettings.CornerRadiusProperty, 20d);
            selectionIndicatorSettings.SetValue(SelectionIndicatorSettings.StrokeThicknessProperty, 0d);
            ((IDynamicResourceHandler)selectionIndicatorSettings).SetDynamicResource(SelectionIndicatorSettings.ColorProperty, "PrimaryColor");
            segmentedControlStyle.Setters.Add(new Setter { Property = SfSegmentedControl.SelectionIndicatorSettingsProperty, Value = selectionIndicatorSettings });
            Add("SfSegmentedControlStyle", segmentedControlStyle);

            var boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = new DynamicResource("Gray-200") });
            boxViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            Add("BoxViewStyle", boxViewStyle);

            var desktopDetailTemplate = new ControlTemplate(LoadDesktopDetailTemplate);
            Add("DesktopDetailTemplate", desktopDetailTemplate);

            var commonSfBorderStyle = new Style(typeof(SfBorder));
            commonSfBorderStyle.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            commonSfBorderStyle.Setters.Add(new Setter
            {
                Property = SfBorder.BorderWidthProperty,
                Value = Device.Idiom == TargetIdiom.Desktop ? 0d : 2d
            });
            commonSfBorderStyle.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = new DynamicResource("Gray-White") });
            commonSfBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            commonSfBorderStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            Add("CommonSfBorderStyle", commonSfBorderStyle);

            // Navigation bar and bookmark buttons
            var navigationBarButtonStyle = new Style(typeof(SfButton));
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-600") });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 18d });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0d });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.FontAttributesProperty, Value = FontAttributes.Bold });
            navigationBarButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = FindStaticResource("FontIcons") });
            Add("NavigationBarButtonStyle", navigationBarButtonStyle);

            var bookmarkIconStyle = new Style(typeof(SfButton));
            bookmarkIconStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-600") });
            bookmarkIconStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });
            bookmarkIconStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            bookmarkIconStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            bookmarkIconStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0d });
            bookmarkIconStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = FindStaticResource("FontIcons") });
            Add("BookmarkIconStyle", bookmarkIconStyle);
        }

        /// <summary>
        /// Looks in this dictionary first, then in the application's resources; "FontIcons" is not
        /// added here, so it must come from the application, or a KeyNotFoundException is thrown
        /// while the dictionary is built.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private object LoadDesktopDetailTemplate()
        {
            return new ContentPresenter();
        }

        /// <summary>
        /// Wraps the templated content in a ScrollView whose vertical scroll bar is never shown.
        /// </summary>
        internal static readonly ControlTemplate ScrollableContentTemplate = new ControlTemplate (() =>
        {
            var presenter = new ContentPresenter ();
            var scroll = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = presenter
            };
            return scroll;
        });
    }
}
