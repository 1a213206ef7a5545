/*
 * Builds the contact page in code: a map bound to the view model's coordinates and markers, above
 * a name, email and message form.
 */
using System;
using System.Reflection;
using Syncfusion.SfMaps.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using TeachersApp.Controls;
using TeachersApp.Converters;
using TeachersApp.ViewModels.ContactUs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp.Views.ContactUs
{
    public partial class ContactUsPage : ContentPage
    {
        /// <summary>
        /// Email validation chains bindings: the label's visibility comes from the entry's focus
        /// via a converter, the warning icon copies it, and the border color follows the icon.
        /// </summary>
        private void InitializeComponent()
        {
            var scrollView = new ScrollView();
            MainStack = new StackLayout();
            Map = new SfMaps();
            MainFrame = new Frame();
            MainFrameStack = new StackLayout();
            NameEntry = new BorderlessEntry();
            EmailBorder = new SfBorder();
            EmailEntry = new BorderlessEntry();
            WarningImage = new Label();
            ValidationLabel = new Label();
            MessageEntry = new BorderlessEditor();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            void Register(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                    element.StyleId = name;
            }
            Register("MainStack", MainStack);
            Register("Map", Map);
            Register("MainFrame", MainFrame);
            Register("MainFrameStack", MainFrameStack);
            Register("NameEntry", NameEntry);
            Register("EmailBorder", EmailBorder);
            Register("EmailEntry", EmailEntry);
            Register("WarningImage", WarningImage);
            Register("ValidationLabel", ValidationLabel);
            Register("MessageEntry", MessageEntry);

            var resources = new ResourceDictionary();
            Resources = resources;
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/ContactUs/Styles.xaml", typeof(ContactUsPage).GetTypeInfo().Assembly, null);
            resources.MergedDictionaries.Add(styles);
            resources.Add("BooleanToColorConverter", new BooleanToColorConverter());
            resources.Add("StringToBooleanConverter", new StringToBooleanConverter());

            object FindResource(string key)
            {
                if (Resources.TryGetValue(key, out var value))
                    return value;
                return Application.Current.Resources[key];
            }

            SetDynamicResource(BackgroundColorProperty, "Gray-White");
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new ContactUsViewModel();

            MainStack.Spacing = 0;

            Map.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            Map.HeightRequest = 315;
            Map.HorizontalOptions = LayoutOptions.FillAndExpand;
            Map.VerticalOptions = LayoutOptions.FillAndExpand;
            Map.SetValue(SfMaps.ZoomLevelProperty, 15);

            var layer = new ImageryLayer();
            layer.SetBinding(ImageryLayer.GeoCoordinatesProperty, "GeoCoordinate");
            layer.SetBinding(MapLayer.MarkersProperty, "CustomMarkers");
            layer.SetValue(ImageryLayer.ResetOnDoubleTapProperty, false);
            var markerTemplate = new DataTemplate();
            var markerTemplateLoader = new MarkerTemplateLoader();
            markerTemplateLoader.parentValues = new object[] { markerTemplate, layer, Map, MainStack, scrollView, this };
            markerTemplateLoader.root = this;
            ((IDataTemplate)markerTemplate).LoadTemplate = markerTemplateLoader.LoadDataTemplate;
            layer.SetValue(MapLayer.MarkerTemplateProperty, markerTemplate);
            Map.Layers.Add(layer);
            MainStack.Children.Add(Map);

            MainFrame.Padding = new Thickness(0);
            MainFrame.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            MainFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");
            MainFrame.HorizontalOptions = LayoutOptions.FillAndExpand;

            MainFrameStack.Padding = new Thickness(15);
            MainFrameStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            MainFrameStack.Spacing = 16;

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 16),
                FontFamily = (string)FindResource("Montserrat-SemiBold"),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1,
                Text = "Get in Touch"
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            MainFrameStack.Children.Add(titleLabel);

            var nameBorder = new SfBorder();
            nameBorder.Style = (Style)FindResource("SfBorderStyle");
            NameEntry.HeightRequest = 40;
            NameEntry.Placeholder = "Name";
            NameEntry.Style = (Style)FindResource("BorderlessEntryStyle");
            NameEntry.VerticalOptions = LayoutOptions.Center;
            nameBorder.Content = NameEntry;
            MainFrameStack.Children.Add(nameBorder);

            EmailBorder.SetBinding(SfBorder.BorderColorProperty, new Binding("IsVisible",
                converter: (IValueConverter)FindResource("BooleanToColorConverter"),
                converterParameter: "2",
                source: WarningImage));
            EmailBorder.Style = (Style)FindResource("SfBorderStyle");

            var emailStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            EmailEntry.HeightRequest = 40;
            EmailEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            EmailEntry.Placeholder = "Email";
            EmailEntry.Style = (Style)FindResource("BorderlessEntryStyle");
            EmailEntry.VerticalOptions = LayoutOptions.CenterAndExpand;
            emailStack.Children.Add(EmailEntry);

            WarningImage.Margin = new Thickness(0, 0, 5, 0);
            WarningImage.FontFamily = (string)FindResource("FontIcons");
            if (Device.Idiom == TargetIdiom.Phone)
                WarningImage.FontSize = 12;
            else if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
                WarningImage.FontSize = 14;
            WarningImage.HorizontalOptions = LayoutOptions.End;
            WarningImage.SetBinding(IsVisibleProperty, new Binding("IsVisible", source: ValidationLabel));
            WarningImage.Text = "\uE707";
            WarningImage.SetDynamicResource(Label.TextColorProperty, "Red");
            WarningImage.VerticalOptions = LayoutOptions.CenterAndExpand;
            emailStack.Children.Add(WarningImage);
            EmailBorder.Content = emailStack;
            MainFrameStack.Children.Add(EmailBorder);

            ValidationLabel.Margin = new Thickness(0, -10, 0, 0);
            ValidationLabel.FontSize = 12;
            ValidationLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            ValidationLabel.SetBinding(IsVisibleProperty, new Binding("IsFocused",
                converter: (IValueConverter)FindResource("StringToBooleanConverter"),
                converterParameter: EmailEntry,
                source: EmailEntry));
            ValidationLabel.Text = "Please enter the valid e-mail";
            ValidationLabel.SetDynamicResource(Label.TextColorProperty, "Red");
            MainFrameStack.Children.Add(ValidationLabel);

            var messageBorder = new SfBorder();
            messageBorder.HeightRequest = 120;
            messageBorder.Style = (Style)FindResource("SfBorderStyle");
            MessageEntry.HeightRequest = 120;
            MessageEntry.Placeholder = "Message";
            MessageEntry.SetDynamicResource(Editor.PlaceholderColorProperty, "Gray-700");
            MessageEntry.SetDynamicResource(Editor.TextColorProperty, "Gray-900");
            MessageEntry.Margin = Device.RuntimePlatform == Device.iOS
                ? new Thickness(-5, 0, 5, 0)
                : new Thickness(0, 0, 5, 0);
            messageBorder.Content = MessageEntry;
            MainFrameStack.Children.Add(messageBorder);

            var sendButton = new SfButton();
            sendButton.SetBinding(SfButton.CommandProperty, "SendCommand");
            sendButton.Style = (Style)FindResource("SfGradientButtonStyle");
            sendButton.Text = "SEND";
            sendButton.Clicked += SfButton_Clicked;
            MainFrameStack.Children.Add(sendButton);

            MainFrame.Content = MainFrameStack;
            MainStack.Children.Add(MainFrame);
            scrollView.Content = MainStack;
            Content = scrollView;
        }
    }
}
