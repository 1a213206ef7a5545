namespace TeachersApp
{
    using System;
    using System.Reflection;
    using Syncfusion.XForms.Border;
    using Syncfusion.XForms.Buttons;
    using Syncfusion.XForms.Graphics;
    using TeachersApp.Behaviors.Chat;
    using TeachersApp.Controls;
    using TeachersApp.Converters;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class CommunicationViewPageNew : ContentPage
    {
        /// <summary>
        /// Builds the page layout: header bar, message list, message entry bar and settings view.
        /// </summary>
        private void InitializeComponent()
        {
            Assembly assembly = typeof(CommunicationViewPageNew).GetTypeInfo().Assembly;

            object StaticResource(string key)
            {
                if (Resources != null && Resources.TryGetValue(key, out object value))
                    return value;

                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;

                return null;
            }

            #region Resources

            AppDictionary = new ResourceDictionary();
            Resources = AppDictionary;

            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", assembly, null);
            AppDictionary.MergedDictionaries.Add(loginStyles);

            var communicationStyles = new ResourceDictionary();
            communicationStyles.SetAndLoadSource(new Uri("Styles/CommunicationStyles.xaml", UriKind.RelativeOrAbsolute), "Styles/CommunicationStyles.xaml", assembly, null);
            AppDictionary.MergedDictionaries.Add(communicationStyles);

            AppDictionary.Add("BackgroundColor", Color.White);
            AppDictionary.Add("BorderColor", Color.FromHex("#E1E1E1"));

            var internalViewStyle = new Style(typeof(ContentView));
            internalViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("BackgroundColor") });
            internalViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            internalViewStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
            AppDictionary.Add("InternalViewStyle", internalViewStyle);

            var borderStyle = new Style(typeof(ContentView));
            borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("BorderColor") });
            borderStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
            AppDictionary.Add("BorderStyle", borderStyle);

            var startStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)startStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            var endStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)endStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            var headerBrush = new SfLinearGradientBrush();
            headerBrush.GradientStops.Add(startStop);
            headerBrush.GradientStops.Add(endStop);

            var gradientViewStyle = new Style(typeof(SfGradientView));
            gradientViewStyle.Setters.Add(new Setter { Property = SfGradientView.BackgroundBrushProperty, Value = headerBrush });
            AppDictionary.Add(gradientViewStyle);

            AppDictionary.Add("DateTimeToStringConverter", new DateTimeToStringConverter());

            #endregion

            BackgroundImage = "ChatMessageBackground.png";
            Style = (Style)StaticResource("ContentPageStyle2");
            SizeChanged += ContentPage_SizeChanged;

            var rootGrid = new Grid { RowSpacing = 0 };
            iOSSafeArea = new RowDefinition { Height = new GridLength(0) };
            rootGrid.RowDefinitions.Add(iOSSafeArea);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            #region Header

            var headerGradient = new SfGradientView();
            Grid.SetRow(headerGradient, 0);
            Grid.SetRowSpan(headerGradient, 3);
            rootGrid.Children.Add(headerGradient);

            ActionBarContent = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(ActionBarContent, 1);
            ActionBarContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ActionBarContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var titleGrid = new Grid();
            Grid.SetColumn(titleGrid, 0);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backButton = new Button();
            Grid.SetColumn(backButton, 0);
            backButton.Clicked += BackButtonPressed;
            backButton.Style = (Style)StaticResource("ActionBarBackButtonStyle");
            titleGrid.Children.Add(backButton);

            TitleLabel = new Label
            {
                Margin = new Thickness(-10, 0, 0, 0),
                Style = (Style)StaticResource("ActionBarLabelStyle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(TitleLabel, 1);
            titleGrid.Children.Add(TitleLabel);

            ActionBarContent.Children.Add(titleGrid);
            rootGrid.Children.Add(ActionBarContent);

            #endregion

            #region Messages

            HostViewContainer = new SfBorder
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 0,
                BackgroundColor = Color.Transparent,
                CornerRadius = new Thickness(10, 10, 0, 0)
            };
            Grid.SetRow(HostViewContainer, 2);
            Grid.SetRowSpan(HostViewContainer, 2);

            var hostGrid = new Grid();
            hostGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var backgroundGradient = new SfGradientView { Style = (Style)StaticResource("SfGradientViewStyleColor") };
            Grid.SetRowSpan(backgroundGradient, 1);
            hostGrid.Children.Add(backgroundGradient);

            var backgroundImage = new Image
            {
                Source = "ChatMessageBackground.png",
                Aspect = Aspect.AspectFill
            };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 1);
            hostGrid.Children.Add(backgroundImage);

            var messagesGrid = new Grid();
            messagesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            messagesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var messagesScrollView = new ScrollView { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(messagesScrollView, 0);

            MessagesListView = new Syncfusion.ListView.XForms.SfListView
            {
                AutoFitMode = Syncfusion.ListView.XForms.AutoFitMode.DynamicHeight,
                BackgroundColor = (Color)StaticResource("Transparent"),
                FocusBorderThickness = new Thickness(0),
                IsStickyFooter = true,
                IsStickyHeader = true,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(MessagesListView, 0);
            MessagesListView.SetValue(Grid.RowSpacingProperty, 12d);
            MessagesListView.Behaviors.Add(new ChatMessageListViewBehavior());
            MessagesListView.GroupHeaderTemplate = new DataTemplate(LoadGroupHeaderTemplate);
            messagesScrollView.Content = MessagesListView;
            messagesGrid.Children.Add(messagesScrollView);

            #endregion

            #region Message Entry

            TwoWayLayout = new Grid
            {
                Padding = new Thickness(16, 5, 16, 10),
                ColumnSpacing = 16
            };
            Grid.SetRow(TwoWayLayout, 1);
            TwoWayLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TwoWayLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            TwoWayLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var entryBorder = new SfBorder { Padding = new Thickness(5, 0) };
            entryBorder.SetDynamicResource(VisualElement.StyleProperty, "ChatSfBorderStyle");

            var entryGrid = new Grid { ColumnSpacing = 0 };
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            entryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            DescriptionEntry = new BorderlessEditor
            {
                Placeholder = "Type here",
                Style = (Style)StaticResource("ChatMessageEditorStyle")
            };
            DescriptionEntry.SetBinding(Editor.TextProperty, "NewMessage");
            entryGrid.Children.Add(DescriptionEntry);

            CameraButton = new SfButton();
            CameraButton.Clicked += CameraButton_Clicked_1;
            Grid.SetColumn(CameraButton, 1);
            CameraButton.SetBinding(SfButton.CommandProperty, "ShowCamera");
            CameraButton.Style = (Style)StaticResource("NavigationBarButtonStyle");
            CameraButton.Text = (string)StaticResource("Camera");
            CameraButton.VerticalOptions = LayoutOptions.End;
            entryGrid.Children.Add(CameraButton);

            PhotosButton = new SfButton();
            PhotosButton.Clicked += PhotosButton_Clicked_1;
            Grid.SetColumn(PhotosButton, 2);
            PhotosButton.SetBinding(SfButton.CommandProperty, "ShowCamera");
            PhotosButton.Style = (Style)StaticResource("NavigationBarButtonStyle");
            PhotosButton.Text = (string)StaticResource("Photo");
            PhotosButton.VerticalOptions = LayoutOptions.End;
            entryGrid.Children.Add(PhotosButton);

            AttachButton = new SfButton();
            AttachButton.Clicked += AttachButton_Clicked;
            Grid.SetColumn(AttachButton, 4);
            AttachButton.SetBinding(SfButton.CommandProperty, "SendAttachment");
            AttachButton.Style = (Style)StaticResource("NavigationBarButtonStyle");
            AttachButton.Text = (string)StaticResource("Attachment");
            AttachButton.VerticalOptions = LayoutOptions.End;
            entryGrid.Children.Add(AttachButton);

            entryBorder.Content = entryGrid;
            TwoWayLayout.Children.Add(entryBorder);

            NextButton = new SfButton();
            Grid.SetColumn(NextButton, 1);
            NextButton.SetDynamicResource(SfButton.BackgroundColorProperty, "PrimaryColor");
            NextButton.SetBinding(SfButton.CommandProperty, "SendCommand");
            NextButton.SetValue(SfBorder.CornerRadiusProperty, new Thickness(20));
            NextButton.HeightRequest = 40;
            NextButton.HorizontalOptions = LayoutOptions.End;
            NextButton.Style = (Style)StaticResource("NavigationBarButtonStyle");
            NextButton.VerticalOptions = LayoutOptions.End;
            NextButton.WidthRequest = 40;
            NextButton.Clicked += SfButton_Clicked;

            var sendLabel = new Label
            {
                Margin = new Thickness(0, 2, 2, 0),
                FontFamily = (string)StaticResource("FontIcons"),
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Center,
                Text = (string)StaticResource("Send"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            sendLabel.SetDynamicResource(Label.TextColorProperty, "Gray-White");
            NextButton.Content = sendLabel;
            TwoWayLayout.Children.Add(NextButton);

            messagesGrid.Children.Add(TwoWayLayout);
            hostGrid.Children.Add(messagesGrid);
            HostViewContainer.Content = hostGrid;
            rootGrid.Children.Add(HostViewContainer);

            #endregion

            SettingsView = new CommunicationButtonsView();
            Grid.SetRowSpan(SettingsView, 4);
            rootGrid.Children.Add(SettingsView);

            Content = rootGrid;
        }
    }
}
