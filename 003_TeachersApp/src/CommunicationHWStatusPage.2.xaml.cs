/*
 * Builds a homework-status chat page entirely in code. InitializeComponent merges two style files,
 * adds local styles and a converter, sets them as the page resources, then builds a grid with a
 * gradient header, back button, message list, completion switch and message composer.
 * FindStaticResource reads those resources, so they are assigned before the first lookup. Handlers
 * forward switch changes, photo picks and sends to ViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using TeachersApp.Behaviors.Chat;
using TeachersApp.Controls;
using TeachersApp.Converters;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class CommunicationHWStatusPage : ContentPage
    {
        #region Constructor

        public CommunicationHWStatusPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            AppDictionary = new ResourceDictionary();

            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", typeof(CommunicationHWStatusPage).Assembly, null);
            AppDictionary.MergedDictionaries.Add(loginStyles);

            var communicationStyles = new ResourceDictionary();
            communicationStyles.SetAndLoadSource(new Uri("Styles/CommunicationStyles.xaml", UriKind.RelativeOrAbsolute), "Styles/CommunicationStyles.xaml", typeof(CommunicationHWStatusPage).Assembly, null);
            AppDictionary.MergedDictionaries.Add(communicationStyles);

            AppDictionary.Add("BackgroundColor", Color.White);
            AppDictionary.Add("BorderColor", Color.FromHex("#E1E1E1"));

            var internalViewStyle = new Style(typeof(ContentView));
            internalViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppDictionary["BackgroundColor"] });
            internalViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            internalViewStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
            AppDictionary.Add("InternalViewStyle", internalViewStyle);

            var borderStyle = new Style(typeof(ContentView));
            borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppDictionary["BorderColor"] });
            borderStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
            AppDictionary.Add("BorderStyle", borderStyle);

            var primaryStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)primaryStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            var gradientStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)gradientStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            var gradientBrush = new SfLinearGradientBrush();
            gradientBrush.GradientStops.Add(primaryStop);
            gradientBrush.GradientStops.Add(gradientStop);
            var gradientViewStyle = new Style(typeof(SfGradientView));
            gradientViewStyle.Setters.Add(new Setter { Property = SfGradientView.BackgroundBrushProperty, Value = gradientBrush });
            AppDictionary.Add(gradientViewStyle);

            AppDictionary.Add("DateTimeToStringConverter", new DateTimeToStringConverter());

            Resources = AppDictionary;
            SizeChanged += ContentPage_SizeChanged;
            BackgroundImage = "ChatMessageBackground.png";
            Style = (Style)FindStaticResource("ContentPageStyle3");

            var rootGrid = new Grid { RowSpacing = 0 };
            iOSSafeArea = new RowDefinition { Height = new GridLength(0) };
            rootGrid.RowDefinitions.Add(iOSSafeArea);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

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
            backButton.Style = (Style)FindStaticResource("ActionBarBackButtonStyle");
            titleGrid.Children.Add(backButton);

            TitleLabel = new Label { Margin = new Thickness(-10, 0, 0, 0) };
            Grid.SetColumn(TitleLabel, 1);
            TitleLabel.Style = (Style)FindStaticResource("ActionBarLabelStyle");
            TitleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            TitleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            titleGrid.Children.Add(TitleLabel);

            ActionBarContent.Children.Add(titleGrid);
            rootGrid.Children.Add(ActionBarContent);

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

            var bodyGradient = new SfGradientView();
            Grid.SetRowSpan(bodyGradient, 1);
            bodyGradient.Style = (Style)FindStaticResource("SfGradientViewStyleColor");
            hostGrid.Children.Add(bodyGradient);

            var backgroundImage = new Image
            {
                Source = "ChatMessageBackground.png",
                Aspect = Aspect.AspectFill
            };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 1);
            hostGrid.Children.Add(backgroundImage);

            var chatGrid = new Grid();
            chatGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            chatGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var messagesScrollView = new ScrollView { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(messagesScrollView, 0);

            MessagesListView = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                BackgroundColor = (Color)FindStaticResource("Transparent"),
                FocusBorderThickness = new Thickness(0),
                IsStickyFooter = true,
                IsStickyHeader = true,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(MessagesListView, 0);
            MessagesListView.SetValue(Grid.RowSpacingProperty, 12d);
            MessagesListView.Behaviors.Add(new ChatMessageListViewBehavior());
            messagesScrollView.Content = MessagesListView;
            chatGrid.Children.Add(messagesScrollView);

            TwoWayLayout = new Grid
            {
                Padding = new Thickness(16, 5, 16, 10),
                ColumnSpacing = 16
            };
            Grid.SetRow(TwoWayLayout, 1);
            TwoWayLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TwoWayLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TwoWayLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            TwoWayLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var completedLabel = new Label
            {
                Text = "Home work completed:",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(completedLabel, 0);
            Grid.SetColumn(completedLabel, 0);
            Grid.SetColumnSpan(completedLabel, 2);
            TwoWayLayout.Children.Add(completedLabel);

            SfSwitchCheckBox = new SfSwitch { Margin = new Thickness(110, 0) };
            Grid.SetColumn(SfSwitchCheckBox, 0);
            Grid.SetColumnSpan(SfSwitchCheckBox, 2);
            SfSwitchCheckBox.StateChanged += SfSwitch_StateChanged;
            SfSwitchCheckBox.AllowIndeterminateState = false;
            SfSwitchCheckBox.HeightRequest = 28;
            SfSwitchCheckBox.VisualType = Syncfusion.XForms.Buttons.VisualType.Cupertino;

            var commonStates = new VisualStateGroup { Name = "CommonStates" };

            var onSettings = new CupertinoSwitchSettings<OnState>();
            var onResources = (IDynamicResourceHandler)onSettings;
            onResources.SetDynamicResource(CupertinoSwitchSettings<OnState>.ThumbBorderColorProperty, "Gray-200");
            onResources.SetDynamicResource(CupertinoSwitchSettings<OnState>.ThumbColorProperty, "Gray-White");
            onResources.SetDynamicResource(CupertinoSwitchSettings<OnState>.TrackBorderColorProperty, "Gray-200");
            onResources.SetDynamicResource(CupertinoSwitchSettings<OnState>.TrackColorProperty, "PrimaryColor");
            var onVisualState = new VisualState { Name = "On" };
            onVisualState.Setters.Add(new Setter { Property = SfSwitch.SwitchSettingsProperty, Value = onSettings });
            commonStates.States.Add(onVisualState);

            var offSettings = new CupertinoSwitchSettings<OffState>();
            var offResources = (IDynamicResourceHandler)offSettings;
            offResources.SetDynamicResource(CupertinoSwitchSettings<OffState>.ThumbBorderColorProperty, "Gray-200");
            offResources.SetDynamicResource(CupertinoSwitchSettings<OffState>.ThumbColorProperty, "Gray-White");
            offResources.SetDynamicResource(CupertinoSwitchSettings<OffState>.TrackBorderColorProperty, "Gray-200");
            offResources.SetDynamicResource(CupertinoSwitchSettings<OffState>.TrackColorProperty, "Gray-White");
            var offVisualState = new VisualState { Name = "Off" };
            offVisualState.Setters.Add(new Setter { Property = SfSwitch.SwitchSettingsProperty, Value = offSettings });
            commonStates.States.Add(offVisualState);

            VisualStateManager.GetVisualStateGroups(SfSwitchCheckBox).Add(commonStates);
            TwoWayLayout.Children.Add(SfSwitchCheckBox);

            var messageBorder = new SfBorder { Padding = new Thickness(5, 0) };
            Grid.SetRow(messageBorder, 1);
            messageBorder.SetDynamicResource(VisualElement.StyleProperty, "ChatSfBorderStyle");

            var messageGrid = new Grid { ColumnSpacing = 0 };
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            DescriptionEntry = new BorderlessEditor { Placeholder = "Type here" };
            DescriptionEntry.Style = (Style)FindStaticResource("ChatMessageEditorStyle");
            DescriptionEntry.SetBinding(Editor.TextProperty, "NewMessage");
            messageGrid.Children.Add(DescriptionEntry);

            CameraButton = new SfButton();
            CameraButton.Clicked += CameraButton_Clicked_1;
            Grid.SetColumn(CameraButton, 1);
            CameraButton.SetBinding(SfButton.CommandProperty, "ShowCamera");
            CameraButton.Style = (Style)FindStaticResource("NavigationBarButtonStyle");
            CameraButton.Text = (string)FindStaticResource("Camera");
            CameraButton.VerticalOptions = LayoutOptions.End;
            messageGrid.Children.Add(CameraButton);

            PhotosButton = new SfButton();
            PhotosButton.Clicked += PhotosButton_Clicked_1;
            Grid.SetColumn(PhotosButton, 2);
            PhotosButton.Style = (Style)FindStaticResource("NavigationBarButtonStyle");
            PhotosButton.Text = (string)FindStaticResource("Photo");
            PhotosButton.VerticalOptions = LayoutOptions.End;
            messageGrid.Children.Add(PhotosButton);

            AttachButton = new SfButton();
            AttachButton.Clicked += AttachButton_Clicked;
            Grid.SetColumn(AttachButton, 4);
            AttachButton.SetBinding(SfButton.CommandProperty, "SendAttachment");
            AttachButton.Style = (Style)FindStaticResource("NavigationBarButtonStyle");
            AttachButton.Text = (string)FindStaticResource("Attachment");
            AttachButton.VerticalOptions = LayoutOptions.End;
            messageGrid.Children.Add(AttachButton);

            messageBorder.Content = messageGrid;
            TwoWayLayout.Children.Add(messageBorder);

            NextButton = new SfButton();
            Grid.SetRow(NextButton, 1);
            Grid.SetColumn(NextButton, 1);
            NextButton.SetDynamicResource(SfButton.BackgroundColorProperty, "PrimaryColor");
            NextButton.SetBinding(SfButton.CommandProperty, "SendCommand");
            NextButton.SetValue(SfBorder.CornerRadiusProperty, new Thickness(20));
            NextButton.HeightRequest = 40;
            NextButton.HorizontalOptions = LayoutOptions.End;
            NextButton.Style = (Style)FindStaticResource("NavigationBarButtonStyle");
            NextButton.VerticalOptions = LayoutOptions.End;
            NextButton.WidthRequest = 40;
            NextButton.Clicked += SfButton_Clicked;

            var sendIcon = new Label { Margin = new Thickness(0, 2, 2, 0) };
            sendIcon.FontFamily = (string)FindStaticResource("FontIcons");
            sendIcon.FontSize = 18;
            sendIcon.HorizontalOptions = LayoutOptions.Center;
            sendIcon.Text = (string)FindStaticResource("Send");
            sendIcon.SetDynamicResource(Label.TextColorProperty, "Gray-White");
            sendIcon.VerticalOptions = LayoutOptions.Center;
            sendIcon.VerticalTextAlignment = TextAlignment.Center;
            NextButton.Content = sendIcon;
            TwoWayLayout.Children.Add(NextButton);

            chatGrid.Children.Add(TwoWayLayout);
            hostGrid.Children.Add(chatGrid);
            HostViewContainer.Content = hostGrid;
            rootGrid.Children.Add(HostViewContainer);

            Content = rootGrid;
        }

        private object FindStaticResource(string key)
        {
            // Page keys are checked first, so a local entry hides an app-wide one with the same
            // key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // A key missing from both dictionaries throws, which aborts page construction.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        #endregion

        #region Event handler

        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The top grid row starts at height 0 and becomes 33 only on iOS, once the page
                // has a positive width and height.
                if ((sender as ContentPage)?.Width > 0 && (sender as ContentPage)?.Height > 0)
                    iOSSafeArea.Height = 33;
            }
        }

        async void SfSwitch_StateChanged(object sender, Syncfusion.XForms.Buttons.SwitchStateChangedEventArgs e)
        {
            // IsOn is nullable, so both false and null map to NotAvailable.
            var status = e.IsOn == true ? HomeWorkStatus.Completed : HomeWorkStatus.NotAvailable;

            await ViewModel.UpdateHomeWorkStatus(status);
        }

        async void PhotosButton_Clicked_1(object sender, EventArgs e)
        {
            await ViewModel.PickPhotos();
        }

        void AttachButton_Clicked(object sender, EventArgs e)
        {
            ShowHideAttachButtons();
        }

        async void SfButton_Clicked(object sender, EventArgs e)
        {
            await ViewModel.SendMessage();
        }

        #endregion
    }
}
