/*
 * Builds a homework submission page in code: a header, a chat-style list of submitted items
 * grouped by day, a "completed" switch, and an editor row for sending text, camera photos, gallery
 * photos or documents. The constructor records the homework, sets the switch without triggering an
 * update, starts loading the submission list, and adds date grouping. AddRecord turns each server
 * record into a MessageViewModel bubble. Each picker fills the shared AttachmentList and then
 * calls SaveCommunication, which numbers and uploads the items and appends bubbles only when the
 * server answers "success". Turning the switch sends a C or N status and mirrors it into the local
 * database.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using TeachersApp.Models;
using System.Runtime.CompilerServices;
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
using Acr.UserDialogs;
using Syncfusion.DataSource;
using TeachersApp.CustomCells;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStatusPage : ContentPage
    {
        /// <summary>
        /// Staging list for the next upload. Every sender replaces it with a fresh list before
        /// calling SaveCommunication, which reads it and changes the slno and description of its
        /// items in place.
        /// </summary>
        private List<eCommunications_Trans> AttachmentList = new List<eCommunications_Trans>();
        /// <summary>
        /// Holds the Messages collection that becomes the list's ItemsSource once GetSubmitList has
        /// filled it.
        /// </summary>
        private MainPageViewModel mpvm = new MainPageViewModel();
        /// <summary>
        /// Bubbles built from a gallery batch, waiting to be shown. SaveCommunication appends them
        /// only after a successful save and then empties the list.
        /// </summary>
        private List<MessageViewModel> mvlist = new List<MessageViewModel>();
        private int communicationId;
        /// <summary>
        /// For a student user this is their own id. Otherwise it is the homework record's emp_id.
        /// It is sent both when loading the list and when saving.
        /// </summary>
        private int StudentId;
        /// <summary>
        /// True while the constructor sets the switch, so SfSwitch_StateChanged ignores that
        /// programmatic change and sends no status update.
        /// </summary>
        bool IsLoading;
        /// <summary>
        /// Status copied from the record. "C" turns the completed switch on.
        /// </summary>
        private string isread;
        eCommunications hwRecord;
        private ResourceDictionary AppDictionary;
        private RowDefinition iOSSafeArea;
        private Grid ActionBarContent;
        private Label TitleLabel;
        private SfBorder HostViewContainer;
        private SfListView MessagesListView;
        private Grid TwoWayLayout;
        private SfSwitch SfSwitchCheckBox;
        private BorderlessEditor DescriptionEntry;
        private SfButton CameraButton;
        private SfButton PhotosButton;
        private SfButton AttachButton;
        private SfButton NextButton;
        #region Constructor

        /// <summary>
        /// Takes the homework record whose submissions this page shows. It must not be null,
        /// because its fields are read at once.
        /// </summary>
        public CommunicationHWStatusPage(eCommunications HWRecord)
        {
            // The control fields are created here, and they must exist before the lines below
            // assign TitleLabel, the list template and the switch.
            InitializeComponent();
            hwRecord = HWRecord;
            communicationId = HWRecord.communication_id;
            isread = HWRecord.isRead;
            // The id used for loading and saving depends on who is viewing: a student uses their
            // own id, anyone else uses the id stored on the record.
            if(Constants.UserInfo.IsStudent)
            {
                StudentId = Constants.UserInfo.StudentId;
            }
            else
            {
                StudentId = hwRecord.emp_id;
            }
            

            Title = "Submit " + HWRecord.title;
            TitleLabel.Text = "Submit " + HWRecord.title;
            
            // The selector picks a bubble template for each MessageViewModel item.
            MessagesListView.ItemTemplate = new MessageDataTemplateSelector();
            // The guard is raised only around the IsOn assignment, so the StateChanged event fired
            // by it returns early.
            IsLoading = true;
            if (isread == "C")
            {
                SfSwitchCheckBox.IsOn = true;
            }
            else
            {
                SfSwitchCheckBox.IsOn = false;
            }
            IsLoading = false;
            // Not awaited. It returns at its first await, so the lines below add grouping while
            // the load is still running.
            GetSubmitList();
            // Groups bubbles by calendar day. For example, messages at 09:10 and 17:45 on the same
            // date share one key and appear under one header.
            MessagesListView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    var item = (obj1 as MessageViewModel);
                    return item.MessagDateTime.Date;
                }
            });
            // Every group header is a label built by CreateDateGroupHeader.
            MessagesListView.GroupHeaderTemplate = new DataTemplate(CreateDateGroupHeader);
        }

        
        #endregion

        #region Layout

        /// <summary>
        /// Builds the whole visual tree in code. Resources is assigned before any
        /// FindStaticResource call, so page-level keys such as "DateTimeToStringConverter" resolve
        /// ahead of application ones. Root rows are a safe-area row (height 0 until
        /// ContentPage_SizeChanged sets it), a 50 action bar, a 10 spacer and the star body. The
        /// header gradient spans rows 0 to 2. The rounded host border starts at row 2, so its top
        /// corners overlap the gradient by 10. The switch, editor and buttons are kept in fields
        /// for later use by the handlers.
        /// </summary>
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
            internalViewStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
            AppDictionary.Add("InternalViewStyle", internalViewStyle);

            var borderStyle = new Style(typeof(ContentView));
            borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppDictionary["BorderColor"] });
            borderStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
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
            sendIcon.FontFamily = (OnPlatform<string>)FindStaticResource("FontIcons");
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

        /// <summary>
        /// Looks a key up in the page resources first and then in the application resources. It
        /// throws when neither has the key, so a missing style stops the page from being built.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Header for each date group. Its text binds to the group Key, the date from the
        /// KeySelector, formatted by the page's converter.
        /// </summary>
        private object CreateDateGroupHeader()
        {
            var label = new Label
            {
                Margin = new Thickness(0, 16, 0, 0),
                FontFamily = FindResource("Montserrat-Medium") as string,
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = 1.5
            };
            label.SetBinding(Label.TextProperty, new Binding("Key", converter: FindResource("DateTimeToStringConverter") as IValueConverter));
            label.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            return label;
        }

        /// <summary>
        /// Same two-level lookup as FindStaticResource, but returns null instead of throwing.
        /// Because of that, the header's font family and converter fall back to defaults when a key
        /// is absent.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
        #endregion

        #region GetCommunication
        /// <summary>
        /// Loads the submissions for this homework and shows them. With no connection it only
        /// alerts and leaves the list empty. The loading overlay is shown only after the
        /// connectivity check passes.
        /// </summary>
        private async void GetSubmitList()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // Sends school, the viewer-dependent StudentId, the category, the current time and the
            // communication id.
            List<eCommunications> tmpStudentList = await App.TodoManager.GetHomeWorkSubmitListAsync(Constants.UserInfo.SchoolId, StudentId, Constants.CategoryId, DateTime.Now, communicationId);
            // Replaced before the null check, so even a failed load leaves an empty collection for
            // later sends to append to.
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            // A null result is reported as a connection problem. No items source is set in that
            // case.
            if (tmpStudentList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                
            }
            else
            {
                foreach (eCommunications t in tmpStudentList)
                {
                    // Passes 1 as the image count for every record.
                    int ImagesCount = 1;
                    AddRecord(t, tmpStudentList, false, ImagesCount);
                }


                // Assigned only after all records are added, so the list receives the complete
                // collection in one step.
                MessagesListView.ItemsSource = mpvm.Messages;
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Turns one server record into a bubble in mpvm.Messages. The content_type comparisons are
        /// exact and case-sensitive, and a record matching none of "Text", "Document", "Image" or
        /// "video" adds nothing. In every branch IsDownload is true unless isRead is "Y", and read
        /// records point at their local path instead of the remote one. StudentList and IsTimer are
        /// not read here.
        /// </summary>
        private void AddRecord(eCommunications StudentRecord, List<eCommunications> StudentList, bool IsTimer, int ImagesCount)
        {
            bool IsIncoming = false;
            // Both ids are compared as strings. A record is incoming only when its emp_id equals
            // the signed-in user's StudentId.
            if (StudentRecord.emp_id.ToString() != Constants.UserInfo.StudentId.ToString())
            {
                IsIncoming = false;
            }
            else
            {
                IsIncoming = true;
            }
            if (StudentRecord.content_type == "Text")
            {
                // The two text bubbles differ only in colours: records from other people use the
                // photo colours, and the user's own records use the text colours.
                if(StudentRecord.emp_id.ToString() != Constants.UserInfo.StudentId.ToString())
                {
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = IsIncoming,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = IsIncoming,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = true,
                        HideVideoSymbol = false,
                        AttachementUrl = StudentRecord.content_url,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                
            }
            else if (StudentRecord.content_type == "Document")
            {
                // A document bubble shows the file location as Subject and the extension without
                // its dot as AttachementUrl. For example, ".pdf" becomes "pdf".
                mpvm.Messages.Add(new MessageViewModel
                {
                    Subject = (StudentRecord.isRead == "Y") ? StudentRecord.content_url_local : StudentRecord.content_url,
                    IsIncoming = IsIncoming,
                    MessagDateTime = StudentRecord.tdate,
                    Text = (StudentRecord.description == "Type Here") ? "" : StudentRecord.description,
                    Batch_Ref_Id = 0,
                    HideImg = true,
                    HideContent = (StudentRecord.description == "Type Here") ? false : true,
                    HideVideoSymbol = true,
                    DownloadIcon = "download.png",
                    AttachementUrl = StudentRecord.content_ext.Replace(".", ""),
                    BoxBackground = Constants.text_bg_color,
                    TextColor = Constants.text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                    Extension = StudentRecord.content_ext,
                    FileType = "Documents",
                    Id = StudentRecord.comm_trans_id,
                    LoadingIcon = ""
                });

            }
            else if (StudentRecord.content_type == "Image")
            {
                // Images normally get their own bubble. Only when ImagesCount is 4 or more does
                // the code try to add the photo to an existing bubble for the same communication.
                bool AddMessage = true;
                if (ImagesCount >= 4)
                {
                    // Uses the first bubble whose CommunicationId matches. If there is none,
                    // AddMessage stays true and a new bubble is created below.
                    MessageViewModel mvm = mpvm.Messages.Where(m => m.CommunicationId == StudentRecord.communication_id).FirstOrDefault();
                    if (mvm != null)
                    {
                        AddMessage = false;
                        mvm.HW_Attachments_1.Add(new Attachment_Info()
                        {
                            Batch_Ref_Id = StudentRecord.comm_trans_id,
                            AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local: StudentRecord.content_thumb_url,
                            IsDownload = (StudentRecord.isRead == "Y") ? false : true
                        });

                        // The thumbnail slot filled depends on the attachment count after adding.
                        // For example, a bubble holding one photo gets its second, the count
                        // becomes 2 and HW_Desc_2 is set. Counts above 4 fill no slot but still
                        // update the caption.
                        if (mvm.HW_Attachments_1.Count == 2)
                        {
                            mvm.HW_Desc_2 = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local: StudentRecord.content_thumb_url;
                        }
                        else if (mvm.HW_Attachments_1.Count == 3)
                        {
                            mvm.HW_Desc_3 = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url;
                        }
                        else if (mvm.HW_Attachments_1.Count == 4)
                        {
                            mvm.HW_Desc_4 = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local: StudentRecord.content_thumb_url;
                        }

                        // The caption always shows the current count. For example, three
                        // attachments give "3 photos".
                        mvm.HW_Desc_15 = mvm.HW_Attachments_1.Count.ToString() + " photos";
                        mvm.HW_Show_15 = true;
                    }
                }

                if (AddMessage)
                {
                    // A new image bubble starts with one attachment, so a later grouped photo
                    // makes the count 2.
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = IsIncoming,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local: StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = "",
                        CommunicationId = StudentRecord.communication_id,
                        HW_Desc_1 = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local: StudentRecord.content_thumb_url,
                        HW_Attachments_1 = new List<Attachment_Info>()
                        {
                            new Attachment_Info()
                            {
                                AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                                Batch_Ref_Id = StudentRecord.comm_trans_id,
                                IsDownload = (StudentRecord.isRead == "Y") ? false : true
                            }
                        }
                    });
                }
            }
            else if (StudentRecord.content_type == "video")
            {
                // The video bubble keeps the link as Subject. Its preview image URL is built by
                // removing the short-link prefix from content_url and inserting the remaining id
                // into a thumbnail address.
                mpvm.Messages.Add(new MessageViewModel
                {
                    Subject = StudentRecord.content_url,
                    IsIncoming = IsIncoming,
                    MessagDateTime = StudentRecord.tdate,
                    Text = StudentRecord.title,
                    Batch_Ref_Id = 0,
                    HideImg = true,
                    HideContent = false,
                    HideVideoSymbol = true,
                    DownloadIcon = "videoplay.png",
                    AttachementUrl = "http://img.youtube.com/vi/" + StudentRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                    BoxBackground = Constants.video_bg_color,
                    TextColor = Constants.video_text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = (StudentRecord.isRead == "Y") ? false : true,
                    Extension = "",
                    FileType = "Videos",
                    Id = StudentRecord.comm_trans_id,
                    LoadingIcon = ""
                });
            }
        }

        #endregion GetCommunication

        #region selectAttachment_Events
        /// <summary>
        /// Lets the user pick a file and sends it as one "Document" item. Files with other
        /// extensions are silently ignored. Any exception, including one from the picker, ends in
        /// an error alert.
        /// </summary>
        private async void DocumentButton_Clicked()
        {
            try
            {
                FileData fileData = await CrossFilePicker.Current.PickFile();
                if (fileData != null)
                {
                    // Lower-cased first, so "Report.PDF" passes the ".pdf" test and its stored
                    // extension is ".pdf".
                    string file_name = fileData.FileName.ToLower();
                    if (file_name.EndsWith(".doc") | file_name.EndsWith(".docx") | file_name.EndsWith(".mp3") | file_name.EndsWith(".m4a") |
                        file_name.EndsWith(".wav") | file_name.EndsWith(".pdf") | file_name.EndsWith(".ppt") | file_name.EndsWith(".pptx") |
                        file_name.EndsWith(".xls") | file_name.EndsWith(".xlsx"))
                    {
                        // A single space stands in when the editor is empty, so the item never
                        // carries an empty description.
                        string text = " ";
                        if (DescriptionEntry.Text != "")
                        {
                            text = DescriptionEntry.Text;
                        }
                        // Replaced instead of appended to, so only this file is uploaded, even if
                        // an earlier send left items behind.
                        AttachmentList = new List<eCommunications_Trans>();
                        AttachmentList.Add(new eCommunications_Trans()
                        {
                            content_type = "Document",
                            content_url = "",
                            description = text,
                            fileBytes = fileData.DataArray,
                            fileName = fileData.FileName,
                            slno = 1,
                            content_ext = Path.GetExtension(file_name)
                        });

                        // Not awaited. The bubble passed here is shown only if the save reports
                        // "success".
                        SaveCommunication(false, text,
                            new MessageViewModel
                            {
                                Subject = fileData.FileName,
                                IsIncoming = false,
                                MessagDateTime = DateTime.Now,
                                Text = text,
                                Batch_Ref_Id = 0,
                                HideImg = true,
                                HideContent = false,
                                HideVideoSymbol = true,
                                DownloadIcon = "download.png",
                                AttachementUrl = Path.GetExtension(file_name).Replace(".", ""),
                                BoxBackground = Constants.text_bg_color,
                                TextColor = Constants.text_color,
                                RowType = LayoutOptions.FillAndExpand,
                                IsDownload = false,
                                Extension = Path.GetExtension(file_name),
                                FileType = "Documents",
                                Id = 0,
                                LoadingIcon = ""
                            });

                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Takes one photo and uploads it as an "Image" item. Initialize must come before the
        /// availability checks. The method quietly returns when no photo comes back.
        /// </summary>
        private async void CameraButton_Clicked()
        {
            try
            {
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await DisplayAlert("No Camera", ":( No camera available.", "OK");
                    return;
                }

                MediaFile mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Medium,
                    CompressionQuality = 90
                });

                if (mediaFile == null)
                {
                    return;
                }
                // The whole photo is copied into memory, because the upload item carries raw
                // bytes.
                MemoryStream byteStream1 = new MemoryStream();
                mediaFile.GetStream().CopyTo(byteStream1);
                byte[] fileBytes = byteStream1.ToArray();
                string text = " ";
                if (DescriptionEntry.Text != "")
                {
                    text = DescriptionEntry.Text;
                }
                AttachmentList = new List<eCommunications_Trans>();
                AttachmentList.Add(new eCommunications_Trans
                {
                    content_type = "Image",
                    description = text,
                    content_url = mediaFile.Path,
                    fileBytes = fileBytes,
                    fileName = mediaFile.Path,
                    slno = 1,
                    content_ext = Path.GetExtension(mediaFile.Path)
                });

                // "Camera" is passed as the description argument and used as the bubble title. The
                // editor text becomes the bubble subject and the item's description.
                SaveCommunication(false, "Camera",
                    new MessageViewModel
                    {
                        Subject = text,
                        IsIncoming = false,
                        MessagDateTime = DateTime.Now,
                        Text = "Camera",
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = mediaFile.Path,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = false,
                        Extension = Path.GetExtension(mediaFile.Path),
                        FileType = "Images",
                        Id = 0,
                        LoadingIcon = ""
                    });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Opens the gallery and handles the chosen images in a one-shot "ImagesSelected" message
        /// handler. The handler must be registered before the gallery opens, or the reply would
        /// have no receiver.
        /// </summary>
        private async void PhotosButton_Clicked()
        {
            try
            {

                // Clears any earlier registration first, so repeated taps never run the batch
                // handler more than once.
                MessagingCenter.Unsubscribe<App, List<PhotoFile>>((App)Xamarin.Forms.Application.Current, "ImagesSelected");
                MessagingCenter.Subscribe<App, List<PhotoFile>>((App)Xamarin.Forms.Application.Current, "ImagesSelected", (App s, List<PhotoFile> images) =>
                {
                    AttachmentList = new List<eCommunications_Trans>();
                    mvlist = new List<MessageViewModel>();
                    int imageCount = 1;
                    foreach (PhotoFile file in images)
                    {
                        // Skips paths already staged. For example, three picked files where two
                        // share a path give two items numbered slno 1 and 2.
                        if (AttachmentList.Where(a => a.content_url == file.Path).Count() == 0)
                        {
                            var fileBytes = file.Bytes;
                            string text = " ";
                            // Here both an empty editor and the "Type Here" placeholder fall back
                            // to a single space.
                            if (DescriptionEntry.Text != "" && DescriptionEntry.Text != "Type Here")
                            {
                                text = DescriptionEntry.Text;
                            }
                            AttachmentList.Add(new eCommunications_Trans
                            {
                                content_type = "Image",
                                description = text,
                                content_url = file.Path,
                                fileBytes = fileBytes,
                                fileName = file.Path,
                                slno = imageCount,
                                content_ext = Path.GetExtension(file.Path)
                            });
                            imageCount = imageCount + 1;
                        }
                    }

                    
                    // One pending bubble is built per staged image, in the same order as the
                    // upload items.
                    foreach (eCommunications_Trans st in AttachmentList)
                    {
                        mvlist.Add(new MessageViewModel
                        {
                            Subject = st.description,
                            IsIncoming = false,
                            MessagDateTime = DateTime.Now,
                            Text = "Photo",
                            Batch_Ref_Id = 0,
                            HideImg = true,
                            HideContent = false,
                            HideVideoSymbol = true,
                            DownloadIcon = "download.png",
                            AttachementUrl = st.fileName,
                            BoxBackground = Constants.photo_bg_color,
                            TextColor = Constants.photo_text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = false,
                            Extension = st.content_ext,
                            FileType = "Images",
                            Id = 0,
                            LoadingIcon = ""
                        });

                    }

                    // Passing null tells SaveCommunication to show the pending mvlist bubbles on
                    // success instead of a single bubble.
                    SaveCommunication(false, "Photo", null);
                    // Removes itself after one delivery, so later gallery results need a new tap.
                    MessagingCenter.Unsubscribe<App, List<PhotoFile>>((App)Xamarin.Forms.Application.Current, "ImagesSelected");
                });

                await DependencyService.Get<IMediaService>().OpenGallery();



            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        #endregion selectAttachment_Events

        #region SaveMessage
        /// <summary>
        /// Uploads the staged AttachmentList and, on "success", adds the matching bubbles. It is
        /// async void, so callers continue before the upload finishes. NextButton is disabled for
        /// the duration and re-enabled on every exit after that point. An empty staging list only
        /// alerts.
        /// </summary>
        private async void SaveCommunication(bool TextOnly, string description, MessageViewModel mvm)
        {


            if (AttachmentList.Count == 0)
            {
                await DisplayAlert("", "Content information not found", "OK");
                return;
            }
            NextButton.IsEnabled = false;
            eCommunications ecom = new eCommunications();
            // The record's fields are filled as follows: campusId carries the communication id,
            // title carries "S" or "E" for the sender kind, and communication_id carries the
            // school id.
            ecom.campusId = communicationId;
            if (Constants.UserInfo.IsStudent)
            {
                ecom.title = "S";
            }
            else
            {
                ecom.title = "E";
            }
            ecom.tdate = Constants.CommDate;
            ecom.students = StudentId.ToString();
            ecom.emp_id = Constants.UserInfo.StudentId;
            ecom.communication_id = Constants.UserInfo.SchoolId;
            ecom.Attachments = new List<eCommunications_Trans>();
            List<eCommunications_Trans> Attachments_List = new List<eCommunications_Trans>();


            bool textcommunication = false;
            int slno = 1;
            // Text items are numbered first. For example, one text item and two images give slno 1
            // for the text and 2 and 3 for the images.
            foreach (eCommunications_Trans st in AttachmentList.Where(a => a.content_type == "Text"))
            {
                textcommunication = true;
                st.slno = slno;
                Attachments_List.Add(st);
                slno = slno + 1;
            }
            int FileCount = 0;
            foreach (eCommunications_Trans st in AttachmentList.Where(a => a.content_type != "Text"))
            {
                st.slno = slno;
                // Only the first file keeps its description, and only when no text item is
                // present. Every other file gets an empty description. For example, two images
                // with no text: the first keeps "notes", the second gets "".
                if(textcommunication == false && FileCount == 0)
                {
                    Attachments_List.Add(st);
                }
                else
                {
                    st.description = "";
                    Attachments_List.Add(st);
                }

                
                slno = slno + 1;
                FileCount++;
            }
            ecom.Attachments = Attachments_List;
            // Connectivity is checked only after the list is built, and the button is restored
            // before returning.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                NextButton.IsEnabled = true;
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // The returned object replaces ecom, and its result string decides the outcome.
            ecom = await App.TodoManager.SaveeCommunicationStatusAsync(ecom);
            UserDialogs.Instance.HideLoading();
            NextButton.IsEnabled = true;
            if (ecom.result == "success")
            {
                // Text sends add their bubble and clear the editor. File sends leave the editor
                // text in place.
                if (TextOnly)
                {
                    mpvm.Messages.Add(mvm);
                    DescriptionEntry.Text = "";
                }
                else
                {
                    if (mvm == null)
                    {
                        if (mvlist.Count > 0)
                        {
                            foreach (MessageViewModel m in mvlist)
                            {
                                mpvm.Messages.Add(m);
                            }
                            mvlist = new List<MessageViewModel>();
                        }
                    }
                    else
                    {
                        mpvm.Messages.Add(mvm);
                    }
                }
            }
            else
            {
                // On UWP the failure text is shown through UserDialogs; other platforms use the
                // page alert.
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    UserDialogs.Instance.Alert(ecom.result, "", "Ok");
                }
                else
                {
                    await DisplayAlert("", ecom.result, "OK");
                }
            }

        }
        #endregion SaveMessage
        #region nextbutton_Event
        /// <summary>
        /// Sends the editor text as a single "Text" item. Both an empty string and null are
        /// rejected before anything is staged.
        /// </summary>
        private async void OnNextButtonClicked()
        {
            if (DescriptionEntry.Text == "")
            {
                await DisplayAlert("", "Message not entered.", "OK");
                return;
            }
            if (DescriptionEntry.Text == null)
            {
                await DisplayAlert("", "Message not entered.", "OK");
                return;
            }
            string text = DescriptionEntry.Text;
            AttachmentList = new List<eCommunications_Trans>();
            AttachmentList.Add(new eCommunications_Trans()
            {
                content_type = "Text",
                description = text,
                slno = 1,
                content_ext = "",
                content_url = "",
                fileBytes = new byte[0],
                fileName = ""
            });
            // The bubble uses the page Title as its heading and is marked incoming, matching how
            // AddRecord marks the user's own records.
            SaveCommunication(true, text,
                new MessageViewModel
                {
                    Subject = text,
                    IsIncoming = true,
                    MessagDateTime = DateTime.Now,
                    Text = this.Title,
                    Batch_Ref_Id = 0,
                    HideImg = false,
                    HideContent = true,
                    HideVideoSymbol = false,
                    AttachementUrl = "",
                    BoxBackground = Constants.text_bg_color,
                    TextColor = Constants.text_color,
                    RowType = LayoutOptions.FillAndExpand,
                    IsDownload = true,
                    Extension = "",
                    FileType = "",
                    Id = 0,
                    LoadingIcon = ""
                });

        }
        #endregion nextbutton_Event

        /// <summary>
        /// Each click handler starts its async void worker without awaiting it. Errors are caught
        /// inside the worker where it has a try block.
        /// </summary>
        private void CameraButton_Clicked_1(object sender, EventArgs e)
        {
            CameraButton_Clicked();
        }

        private void AttachButton_Clicked(object sender, EventArgs e)
        {
            DocumentButton_Clicked();
        }

        private void PhotosButton_Clicked_1(object sender, EventArgs e)
        {
            PhotosButton_Clicked();
        }

        private void SfButton_Clicked(object sender, EventArgs e)
        {
            OnNextButtonClicked();
        }
        #region SwitchStateChange
        /// <summary>
        /// Sends the completed state when the user flips the switch. It does nothing while the
        /// constructor is setting the switch, or when there is no connection.
        /// </summary>
        private async void SfSwitch_StateChanged(object sender, Syncfusion.XForms.Buttons.SwitchStateChangedEventArgs e)
        {
            if (IsLoading)
            {
                return;
            }
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");

                return;
            }
            string status = "";
            // A null value counts as off, so the status becomes "N".
            if (e.NewValue.GetValueOrDefault() == true)
            {
                status = "C";
            }
            else
            {
                status = "N";
            }
            // Unlike the list load, this update always sends the signed-in user's own StudentId.
            string result = await App.TodoManager.eCommUpdateStatusAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, communicationId, status);
            // Any response containing "1" is treated as success. Only then are the local records
            // and hwRecord updated, so a failed update leaves local state unchanged.
            if (result.Contains("1"))
            {
                List<eCommunicationsLocal> localList = App.Database.Get_eCommunicationsForSingle(communicationId).ToList();
                if (localList != null)
                {
                    foreach (eCommunicationsLocal localRecord in localList)
                    {
                        localRecord.isRead = status;
                        App.Database.Modify_eCommunication_UpdateStatus(localRecord);
                        // The shared record is updated too, so any page still holding it sees the
                        // new status.
                        hwRecord.isRead = status;
                    }
                }
            }
        }
        #endregion SwitchStateChange
        #region PageEvents
        private void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops with animation without awaiting.
            Navigation.PopAsync(true);
        }
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // Only when safe areas are enabled does row 0 grow to the reported height. Otherwise
            // it stays at the 0 set in InitializeComponent.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }

        #endregion PageEvents


    }
}
