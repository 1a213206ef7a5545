/*
 * Fills a resource dictionary with icon glyph strings and control styles under string keys. The
 * constructor runs InitializeComponent, which adds each entry in turn. Font families are looked up
 * once through GetStaticResource. Colors are given as dynamic resources, so they follow later
 * theme changes.
 */
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using TeachersApp.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Styles
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationStyles : ResourceDictionary
    {
        public CommunicationStyles()
        {
            InitializeComponent();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            this.Add("Transparent", Color.Transparent);
            this.Add("Back", "\uE709");
            this.Add("Search", "\uE705");
            this.Add("Menu", "\uE719");
            this.Add("VoiceCall", "\uE71C");
            this.Add("VideoCall", "\uE721");
            this.Add("Settings", "\uE715");
            this.Add("Camera", "\uE713");
            this.Add("Attachment", "\uE71E");
            this.Add("Send", "\uE71F");
            this.Add("Sent", "\uE717");
            this.Add("Received", "\uE71B");
            this.Add("Viewed", "\uE71B");
            this.Add("New", "\uE720");
            this.Add("Audio", "\uE722");
            this.Add("Photo", "\uE71D");
            this.Add("Video", "\uE718");
            this.Add("Contact", "\uE723");
            this.Add("Available", "\uE720");
            this.Add("Next", "\uE71A");
            this.Add("Mail", "\uE725");
            this.Add("Notification", "\uE700");
            this.Add("Help", "\uE72C");
            this.Add("Edit", "\uE727");
            this.Add("PhoneFill", "\uE72A");
            this.Add("Delete", "\uE716");

            double lineHeight = Device.RuntimePlatform == Device.iOS ? -1d : 1.5d;

            Style navigationBarButtonStyle = new Style(typeof(SfButton));
            AddSetter(navigationBarButtonStyle, SfButton.TextColorProperty, new DynamicResource("Gray-600"));
            AddSetter(navigationBarButtonStyle, SfButton.FontSizeProperty, 18d);
            AddSetter(navigationBarButtonStyle, VisualElement.WidthRequestProperty, 38d);
            AddSetter(navigationBarButtonStyle, VisualElement.HeightRequestProperty, 38d);
            AddSetter(navigationBarButtonStyle, SfButton.CornerRadiusProperty, new Thickness(4d));
            AddSetter(navigationBarButtonStyle, SfButton.PaddingProperty, new Thickness(0d));
            AddSetter(navigationBarButtonStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(navigationBarButtonStyle, View.HorizontalOptionsProperty, LayoutOptions.Fill);
            AddSetter(navigationBarButtonStyle, SfButton.BackgroundColorProperty, Color.Transparent);
            AddSetter(navigationBarButtonStyle, SfButton.BorderWidthProperty, 0d);
            AddSetter(navigationBarButtonStyle, SfButton.FontFamilyProperty, GetStaticResource("FontIcons"));
            this.Add("NavigationBarButtonStyle", navigationBarButtonStyle);

            Style swipeTemplateBorderStyle = new Style(typeof(SfButton));
            AddSetter(swipeTemplateBorderStyle, VisualElement.HeightRequestProperty, 32d);
            AddSetter(swipeTemplateBorderStyle, VisualElement.WidthRequestProperty, 32d);
            AddSetter(swipeTemplateBorderStyle, SfButton.BorderColorProperty, Color.Transparent);
            AddSetter(swipeTemplateBorderStyle, SfButton.BorderWidthProperty, 0d);
            AddSetter(swipeTemplateBorderStyle, SfBorder.CornerRadiusProperty, new Thickness(16d));
            AddSetter(swipeTemplateBorderStyle, SfButton.BackgroundColorProperty, new DynamicResource("Gray-White"));
            this.Add("SwipeTemplateBorderStyle", swipeTemplateBorderStyle);

            Style swipeTemplateButtonStyle = new Style(typeof(Label));
            AddSetter(swipeTemplateButtonStyle, VisualElement.BackgroundColorProperty, Color.Transparent);
            AddSetter(swipeTemplateButtonStyle, Label.TextColorProperty, new DynamicResource("PrimaryGradient"));
            AddSetter(swipeTemplateButtonStyle, Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            AddSetter(swipeTemplateButtonStyle, Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            AddSetter(swipeTemplateButtonStyle, Label.FontSizeProperty, 18d);
            AddSetter(swipeTemplateButtonStyle, Label.FontFamilyProperty, GetStaticResource("FontIcons"));
            this.Add("SwipeTemplateButtonStyle", swipeTemplateButtonStyle);

            Style chatSearchEntryStyle = new Style(typeof(BorderlessEntry));
            AddSetter(chatSearchEntryStyle, Entry.PlaceholderColorProperty, new DynamicResource("Gray-700"));
            AddSetter(chatSearchEntryStyle, VisualElement.BackgroundColorProperty, Color.Transparent);
            AddSetter(chatSearchEntryStyle, Entry.TextColorProperty, new DynamicResource("Gray-900"));
            AddSetter(chatSearchEntryStyle, Entry.FontSizeProperty, 16d);
            AddSetter(chatSearchEntryStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(chatSearchEntryStyle, Entry.ReturnTypeProperty, ReturnType.Done);
            this.Add("ChatSearchEntryStyle", chatSearchEntryStyle);

            Style chatSfBorderStyle = new Style(typeof(SfBorder));
            AddSetter(chatSfBorderStyle, SfBorder.BackgroundColorProperty, new DynamicResource("Gray-White"));
            AddSetter(chatSfBorderStyle, SfBorder.BorderColorProperty, Color.Transparent);
            AddSetter(chatSfBorderStyle, SfBorder.CornerRadiusProperty, new Thickness(25d));
            AddSetter(chatSfBorderStyle, View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            this.Add("ChatSfBorderStyle", chatSfBorderStyle);

            Style profileBorderStyle = new Style(typeof(SfBorder));
            AddSetter(profileBorderStyle, View.HorizontalOptionsProperty, LayoutOptions.Center);
            AddSetter(profileBorderStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(profileBorderStyle, SfBorder.BorderWidthProperty, 1d);
            AddSetter(profileBorderStyle, SfBorder.BorderColorProperty, new DynamicResource("Gray-White"));
            AddSetter(profileBorderStyle, SfBorder.CornerRadiusProperty, new Thickness(20d));
            this.Add("ProfileBorderStyle", profileBorderStyle);

            Style messageIconStyle = new Style(typeof(Label));
            AddSetter(messageIconStyle, Label.TextColorProperty, new DynamicResource("Gray-600"));
            AddSetter(messageIconStyle, Label.FontSizeProperty, 18d);
            AddSetter(messageIconStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(messageIconStyle, Label.LineBreakModeProperty, LineBreakMode.NoWrap);
            AddSetter(messageIconStyle, Label.FontFamilyProperty, GetStaticResource("FontIcons"));
            AddSetter(messageIconStyle, Label.LineHeightProperty, lineHeight);
            this.Add("MessageIconStyle", messageIconStyle);

            Style messageTextStyle = new Style(typeof(Label));
            AddSetter(messageTextStyle, Label.TextColorProperty, new DynamicResource("Gray-800"));
            AddSetter(messageTextStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(messageTextStyle, Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            AddSetter(messageTextStyle, Label.FontSizeProperty, 12d);
            AddSetter(messageTextStyle, Label.LineHeightProperty, lineHeight);
            AddSetter(messageTextStyle, Label.FontFamilyProperty, GetStaticResource("Montserrat-Medium"));
            this.Add("MessageTextStyle", messageTextStyle);

            Style timeTextStyle = new Style(typeof(Label));
            AddSetter(timeTextStyle, Label.TextColorProperty, new DynamicResource("Gray-700"));
            AddSetter(timeTextStyle, View.HorizontalOptionsProperty, LayoutOptions.Center);
            AddSetter(timeTextStyle, Label.LineBreakModeProperty, LineBreakMode.NoWrap);
            AddSetter(timeTextStyle, Label.FontSizeProperty, 12d);
            AddSetter(timeTextStyle, Label.LineHeightProperty, lineHeight);
            AddSetter(timeTextStyle, Label.FontFamilyProperty, GetStaticResource("Montserrat-Regular"));
            this.Add("TimeTextStyle", timeTextStyle);

            Style notificationIconStyle = new Style(typeof(Label));
            AddSetter(notificationIconStyle, Label.TextColorProperty, new DynamicResource("Gray-600"));
            AddSetter(notificationIconStyle, View.HorizontalOptionsProperty, LayoutOptions.End);
            AddSetter(notificationIconStyle, Label.HorizontalTextAlignmentProperty, TextAlignment.End);
            AddSetter(notificationIconStyle, Label.FontSizeProperty, 18d);
            AddSetter(notificationIconStyle, Label.FontFamilyProperty, GetStaticResource("FontIcons"));
            this.Add("NotificationIconStyle", notificationIconStyle);

            Style chatMessageEditorStyle = new Style(typeof(BorderlessEditor));
            AddSetter(chatMessageEditorStyle, Editor.TextColorProperty, new DynamicResource("Gray-900"));
            AddSetter(chatMessageEditorStyle, View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            AddSetter(chatMessageEditorStyle, Editor.FontSizeProperty, 14d);
            AddSetter(chatMessageEditorStyle, View.MarginProperty, new Thickness(5d, 0d));
            AddSetter(chatMessageEditorStyle, Editor.PlaceholderColorProperty, new DynamicResource("Gray-700"));
            this.Add("ChatMessageEditorStyle", chatMessageEditorStyle);

            Style profileLabelStyle = new Style(typeof(Label));
            AddSetter(profileLabelStyle, Label.FontFamilyProperty, GetStaticResource("Montserrat-Medium"));
            AddSetter(profileLabelStyle, Label.FontSizeProperty, 16d);
            AddSetter(profileLabelStyle, Label.TextColorProperty, new DynamicResource("Gray-900"));
            AddSetter(profileLabelStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(profileLabelStyle, View.HorizontalOptionsProperty, LayoutOptions.Start);
            AddSetter(profileLabelStyle, Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            AddSetter(profileLabelStyle, Label.LineHeightProperty, lineHeight);
            this.Add("ProfileLabelStyle", profileLabelStyle);

            Style profileIconLabelStyle = new Style(typeof(Label));
            AddSetter(profileIconLabelStyle, Label.TextColorProperty, new DynamicResource("Gray-600"));
            AddSetter(profileIconLabelStyle, Label.FontSizeProperty, 18d);
            AddSetter(profileIconLabelStyle, View.HorizontalOptionsProperty, LayoutOptions.Center);
            AddSetter(profileIconLabelStyle, View.VerticalOptionsProperty, LayoutOptions.Center);
            AddSetter(profileIconLabelStyle, Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            AddSetter(profileIconLabelStyle, Label.FontFamilyProperty, GetStaticResource("FontIcons"));
            this.Add("ProfileIconLabelStyle", profileIconLabelStyle);

            SfLinearGradientBrush gradientBrush = new SfLinearGradientBrush();
            gradientBrush.StartPoint = new Point(0d, 0d);
            gradientBrush.EndPoint = new Point(1d, 1d);
            SfGradientStop startStop = new SfGradientStop();
            startStop.Offset = 0d;
            ((IDynamicResourceHandler)startStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            gradientBrush.GradientStops.Add(startStop);
            SfGradientStop endStop = new SfGradientStop();
            endStop.Offset = 1d;
            ((IDynamicResourceHandler)endStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            gradientBrush.GradientStops.Add(endStop);
            Style gradientViewStyle = new Style(typeof(SfGradientView));
            AddSetter(gradientViewStyle, SfGradientView.BackgroundBrushProperty, gradientBrush);
            this.Add("GradientViewStyle", gradientViewStyle);
        }

        private static void AddSetter(Style style, BindableProperty property, object value)
        {
            style.Setters.Add(new Setter { Property = property, Value = value });
        }

        private object GetStaticResource(string key)
        {
            object value;
            // Checks this dictionary first; keys not found here are read from the application's
            // resources.
            if (this.TryGetValue(key, out value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
