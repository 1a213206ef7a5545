/*
 * Shows one student's homework communications as a chat-style list of day cards, under a gradient
 * header, above a message entry bar, with a settings overlay, all built in code. The constructor
 * builds the layout, derives the category number from the shared Constants, sets the title and the
 * row template, and then starts GetStudentList. GetStudentList awaits a web fetch, reads the local
 * database, and calls AddHWRecord once for each distinct record date of the student. AddHWRecord
 * groups that date's records by title into up to 15 numbered subject slots on a MessageViewModel,
 * places the card in the shared mpvm.Messages collection, and then marks the date's Text records
 * as read in the database. Constants supplies the category, the student id and the card colors, so
 * it must be filled before the page is created.
 */
using System;
using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using FFImageLoading.Forms;
	using Rg.Plugins.Popup.Extensions;
	using Syncfusion.XForms.Border;
	using Syncfusion.XForms.Buttons;
	using Syncfusion.XForms.Graphics;
	using TeachersApp.Behaviors.Chat;
	using TeachersApp.Controls;
	using TeachersApp.Converters;
	using TeachersApp.Helpers;
	using TeachersApp.Models;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.Internals;
	using Xamarin.Forms.Xaml;

	namespace TeachersApp
	{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class CommunicationViewPageNew : ContentPage
   {
       /// <summary>
       /// The page's own resource dictionary. InitializeComponent assigns it to Resources before
       /// adding entries, so the local StaticResource helper and the Resources indexer in
       /// LoadGroupHeaderTemplate both search it, including its two merged style files, before
       /// falling back to the application resources.
       /// </summary>
       private ResourceDictionary AppDictionary;
       /// <summary>
       /// Top row of the root grid, created with zero height. ContentPage_SizeChanged sets it to
       /// the safe-area height when AppSettings enables that, which pushes the header and the
       /// message area down by the same amount.
       /// </summary>
       private RowDefinition iOSSafeArea;
       /// <summary>
       /// Action bar grid in the 50-unit row, with a star column for the back button and title and
       /// an auto column beside it.
       /// </summary>
       private Grid ActionBarContent;
       /// <summary>
       /// Header title label, placed right of the back button with a negative left margin. The
       /// constructor fills it from Constants.CategoryTitle.
       /// </summary>
       private Label TitleLabel;
       /// <summary>
       /// Rounded container for the message area. It starts on the 10-unit spacer row, so its
       /// rounded top corners sit over the header gradient.
       /// </summary>
       private SfBorder HostViewContainer;
       /// <summary>
       /// List of day cards. The constructor sets its row template, and GetStudentList sets its
       /// ItemsSource only after every card is built.
       /// </summary>
       private Syncfusion.ListView.XForms.SfListView MessagesListView;
       /// <summary>
       /// Grid that holds the bordered editor and the send button. The constructor hides it when
       /// the category is not two-way.
       /// </summary>
       private Grid TwoWayLayout;
       /// <summary>
       /// Editor whose Text is bound to NewMessage on the page's BindingContext, not to a property
       /// of mpvm.
       /// </summary>
       private BorderlessEditor DescriptionEntry;
       /// <summary>
       /// Camera button in column 1 of the entry grid. It carries both a Clicked handler and a
       /// Command binding to ShowCamera.
       /// </summary>
       private SfButton CameraButton;
       /// <summary>
       /// Photos button in column 2 of the entry grid. It has a Clicked handler but no Command
       /// binding.
       /// </summary>
       private SfButton PhotosButton;
       /// <summary>
       /// Attach button in column 4 of the entry grid. Its Command is bound to SendAttachment.
       /// </summary>
       private SfButton AttachButton;
       /// <summary>
       /// Send button, 40 by 40 units, in the second column of TwoWayLayout. Its Command is bound
       /// to SendCommand and its content is a label showing the Send icon glyph.
       /// </summary>
       private SfButton NextButton;
       /// <summary>
       /// Overlay that spans all four root rows. It is added to the root grid last, so it is drawn
       /// above the header and the message area.
       /// </summary>
       private CommunicationButtonsView SettingsView;
       /// <summary>
       /// Owns the Messages collection. GetStudentList replaces that collection on each load, and
       /// AddHWRecord adds to it, searches it and inserts into it.
       /// </summary>
       private MainPageViewModel mpvm = new MainPageViewModel();

       /// <summary>
       /// Creates the page for the category currently held in Constants. The layout must exist
       /// before any field is set, and the category number must be stored before loading starts.
       /// </summary>
       public CommunicationViewPageNew()
       {
           // Must run first, because it creates TitleLabel, MessagesListView and TwoWayLayout,
           // which the following lines set. It also fills the page resources that those controls'
           // styles look up. The root grid stacks four rows: a zero-height safe-area row, a
           // 50-unit action bar, a 10-unit spacer and the star-sized message area.
           InitializeComponent();
           // The selector reads CategoryNo when it is built.
           Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
           // The same title goes to the page Title and to the custom header label, because the
           // visible header is drawn by the page's own grid.
           Title = Constants.CategoryTitle;
           TitleLabel.Text = Constants.CategoryTitle;
           // Each MessageViewModel that AddHWRecord builds is shown with this cell type, one cell
           // per date card.
           MessagesListView.ItemTemplate = new DataTemplate(typeof(CustomCells.HomeWorkViewCell));
           // The message bar has nothing to send in a category that is not two-way.
           TwoWayLayout.IsVisible = Constants.GetCategoryTwoWayComm(Constants.CategoryId);
           // Starts the asynchronous load without awaiting it. The constructor returns once the
           // load reaches its first await, and the list fills later, when the awaited fetch
           // completes and the method resumes.
           GetStudentList();
       }

       /// <summary>
       /// Loads the category's messages kept on the phone, after fetching the new ones, as one card
       /// a day.
       /// </summary>
       private async void GetStudentList()
       {
           // Shows a black-masked loading overlay. It stays up until the last line of this method,
           // covering both the web fetch and the card building.
           Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
           // Awaited before the local read, so the database is read only after the fetch has
           // finished.
           await App.GeteCommunicationsWeb();
           // Read into a list once and passed to every AddHWRecord call, which searches it many
           // times. Changes that AddHWRecord later writes to the database do not appear in this
           // in-memory list.
           List<eCommunicationsLocal> StudentList = App.Database.Get_eCommunications().ToList();
           // A fresh collection on each load, so cards from an earlier load are dropped. The list
           // view is bound to it only after it has been filled.
           mpvm.Messages = new System.Collections.ObjectModel.ObservableCollection<MessageViewModel>();
           // Only records whose students text equals the logged-in student id start a card. A
           // record that reaches this student only through the result list is gathered into the
           // card of a students-matched record with the same date, and never starts a card of its
           // own.
           foreach (eCommunicationsLocal StudentRecord in StudentList.Where(s => s.students == Constants.UserInfo.StudentId.ToString()))
           {
               // Makes one card per distinct tdate. A record is skipped when a card already
               // carries its exact DateTime, so three records with the same tdate lead to one
               // AddHWRecord call, made for the first of them. Two records on the same day but
               // with different times give two cards with the same header text.
               if (!mpvm.Messages.Any(m => m.MessagDateTime == StudentRecord.tdate))
               {
                   // Passing false for IsTimer makes AddHWRecord build a new card and append it,
                   // so cards keep the order in which the local records were read.
                   AddHWRecord(StudentRecord, StudentList, false);
               }
           }
           // Binds the list once, after all cards are in the collection.
           MessagesListView.ItemsSource = mpvm.Messages;
           Acr.UserDialogs.UserDialogs.Instance.HideLoading();
       }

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
           internalViewStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
           AppDictionary.Add("InternalViewStyle", internalViewStyle);

           var borderStyle = new Style(typeof(ContentView));
           borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StaticResource("BorderColor") });
           borderStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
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
               FontFamily = (OnPlatform<string>)StaticResource("FontIcons"),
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

       /// <summary>
       /// Factory for the group header of MessagesListView. It is wrapped in a DataTemplate, so a
       /// new label is created for each header that the list shows.
       /// </summary>
       private object LoadGroupHeaderTemplate()
       {
           var label = new Label();
           // The header text is the group Key passed through DateTimeToStringConverter. The
           // Resources indexer needs the key that InitializeComponent adds, and a missing key
           // throws KeyNotFoundException rather than returning null.
           label.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)Resources["DateTimeToStringConverter"]));
           return label;
       }

       /// <summary>
       /// Runs every time the page size changes, including the first layout.
       /// </summary>
       private void ContentPage_SizeChanged(object sender, EventArgs e)
       {
           // When AppSettings enables the safe area, the top row takes SafeAreaHeight. Otherwise
           // the row keeps its zero height and the header starts at the top edge of the page.
           if (AppSettings.Instance.IsSafeAreaEnabled)
               iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
       }

       /// <summary>
       /// Back button handler of the custom header bar, which replaces the navigation bar's own
       /// back button on this page.
       /// </summary>
       private void BackButtonPressed(object sender, EventArgs e)
       {
           // Pops this page with an animation. The returned Task is not awaited, so the handler
           // returns before the pop completes.
           Navigation.PopAsync(true);
       }

       /// <summary>
       /// Attached to CameraButton.Clicked. The same button also binds its Command to ShowCamera on
       /// the BindingContext.
       /// </summary>
       private void CameraButton_Clicked_1(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// Attached to PhotosButton.Clicked. Unlike the camera, attach and send buttons, this button
       /// has no Command binding.
       /// </summary>
       private void PhotosButton_Clicked_1(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// Attached to AttachButton.Clicked. The same button also binds its Command to
       /// SendAttachment.
       /// </summary>
       private void AttachButton_Clicked(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// Attached to NextButton, the round send button, whose Command is bound to SendCommand.
       /// </summary>
       private void SfButton_Clicked(object sender, EventArgs e)
       {
       }

       /// <summary>
       /// Builds the card for StudentRecord's date from StudentList and places it in mpvm.Messages.
       /// Titles of the matching records become subject slots 1 to 15, in the order they are first
       /// seen, and each record is placed in its title's slot according to content_type. With
       /// IsTimer false a new card is appended. With IsTimer true, the card with the same header
       /// text is removed and a rebuilt card is inserted at the top. Afterwards, the date's Text
       /// records are marked as read in the database.
       /// </summary>
       private void AddHWRecord(eCommunicationsLocal StudentRecord, List<eCommunicationsLocal> StudentList, bool IsTimer)
       {
           // Category 101 never takes the rebuild path. IsTimer is forced to false, so the card is
           // appended rather than replacing an existing card and moving to the top.
           if (Constants.CategoryNo == 101)
           {
               IsTimer = false;
           }


           // Set to true here and never changed, so every call resets the attachment lists, and
           // the timer path always inserts its card.
           bool IsUpdate = true;

           MessageViewModel HW_View;
           // Non-timer path: builds the date's header card from StudentRecord itself.
           if (!IsTimer)
           {
               // Text is 'Home Work - ' plus tdate formatted as day/month/four-digit year. In .NET
               // formatting '/' stands for the culture's date separator, so some cultures print
               // another symbol. IsDownload is true unless isRead is exactly 'Y'. The comparison
               // is case-sensitive, so 'y' counts as unread.
               HW_View = new MessageViewModel
               {
                   Subject = StudentRecord.description,
                   Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                   IsIncoming = true,
                   MessagDateTime = StudentRecord.tdate,
                   Batch_Ref_Id = 0,
                   HideImg = false,
                   HideContent = true,
                   HideVideoSymbol = false,
                   AttachementUrl = StudentRecord.content_url,
                   BoxBackground = Constants.hw_bg_color,
                   TextColor = Constants.text_color,
                   RowType = LayoutOptions.FillAndExpand,
                   IsDownload = StudentRecord.isRead == "Y" ? false : true,
                   Extension = "",
                   FileType = "",
                   Id = StudentRecord.comm_trans_id,
                   LoadingIcon = ""
               };
           }
           else
           {
               // The timer path finds the existing card by its header text. That text holds the
               // date without the time, so any card of the same calendar day matches, and
               // FirstOrDefault takes the first one. When nothing matches, Remove receives null
               // and leaves the collection unchanged.
               HW_View = mpvm.Messages.Where(m => m.Text == "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy")).FirstOrDefault();
               mpvm.Messages.Remove(HW_View);

               // Dropping the found card sends the timer path into the block below. The rebuilt
               // card therefore starts from the same initial values as a new card, instead of
               // keeping the old card's slot text.
               HW_View = null;
           }
         
           // A non-null card arrives here only on the non-timer path. The timer path always
           // arrives with null and builds the same header card as the non-timer branch.
           if (HW_View == null)
           {
               HW_View = new MessageViewModel
               {
                   Subject = StudentRecord.description,
                   Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                   IsIncoming = true,
                   MessagDateTime = StudentRecord.tdate,
                   Batch_Ref_Id = 0,
                   HideImg = false,
                   HideContent = true,
                   HideVideoSymbol = false,
                   AttachementUrl = StudentRecord.content_url,
                   BoxBackground = Constants.hw_bg_color,
                   TextColor = Constants.text_color,
                   RowType = LayoutOptions.FillAndExpand,
                   IsDownload = StudentRecord.isRead == "Y" ? false : true,
                   Extension = "",
                   FileType = "",
                   Id = StudentRecord.comm_trans_id,
                   LoadingIcon = ""
               };
           }
           // Always true here, because IsUpdate is never changed after it is set.
           if(IsUpdate)
           {
               // Creates fifteen empty lists, one per subject slot. The Document, Image and video
               // branches below add to these lists, so all fifteen must exist before the slot loop
               // starts.
               HW_View.HW_Attachments_1 = new List<Attachment_Info>();
               HW_View.HW_Attachments_2 = new List<Attachment_Info>();
               HW_View.HW_Attachments_3 = new List<Attachment_Info>();
               HW_View.HW_Attachments_4 = new List<Attachment_Info>();
               HW_View.HW_Attachments_5 = new List<Attachment_Info>();
               HW_View.HW_Attachments_6 = new List<Attachment_Info>();
               HW_View.HW_Attachments_7 = new List<Attachment_Info>();
               HW_View.HW_Attachments_8 = new List<Attachment_Info>();
               HW_View.HW_Attachments_9 = new List<Attachment_Info>();
               HW_View.HW_Attachments_10 = new List<Attachment_Info>();
               HW_View.HW_Attachments_11 = new List<Attachment_Info>();
               HW_View.HW_Attachments_12 = new List<Attachment_Info>();
               HW_View.HW_Attachments_13 = new List<Attachment_Info>();
               HW_View.HW_Attachments_14 = new List<Attachment_Info>();
               HW_View.HW_Attachments_15 = new List<Attachment_Info>();
           }
           // Every slot gets the subject background color, used or not. Whether a slot shows is
           // decided by its HW_Show, HW_Attach_Show and type flags, which are only ever set to
           // true below.
           HW_View.HW_BG_1 = Constants.subj_bg_color;
           HW_View.HW_BG_2 = Constants.subj_bg_color;
           HW_View.HW_BG_3 = Constants.subj_bg_color;
           HW_View.HW_BG_4 = Constants.subj_bg_color;
           HW_View.HW_BG_5 = Constants.subj_bg_color;
           HW_View.HW_BG_6 = Constants.subj_bg_color;
           HW_View.HW_BG_7 = Constants.subj_bg_color;
           HW_View.HW_BG_8 = Constants.subj_bg_color;
           HW_View.HW_BG_9 = Constants.subj_bg_color;
           HW_View.HW_BG_10 = Constants.subj_bg_color;
           HW_View.HW_BG_11 = Constants.subj_bg_color;
           HW_View.HW_BG_12 = Constants.subj_bg_color;
           HW_View.HW_BG_13 = Constants.subj_bg_color;
           HW_View.HW_BG_14 = Constants.subj_bg_color;
           HW_View.HW_BG_15 = Constants.subj_bg_color;

           // Distinct titles in first-seen order. The position of a title in this list, plus one,
           // becomes its slot number.
           List<string> SubjectList = new List<string>();
           // First pass: records with this exact tdate whose students field matches the student
           // id. Both sides are compared as strings through Convert.ToString, so a numeric id and
           // its text form compare equal.
           foreach (eCommunicationsLocal itemb in StudentList.Where(s => s.tdate == StudentRecord.tdate && Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)))
           {
               if (!SubjectList.Contains(itemb.title))
               {
                   SubjectList.Add(itemb.title);
               }
           }

           // result, with a comma put in front, is searched for the student id between commas;
           // for id 42 the search is for ",42,". An id not followed by a comma is not found. An
           // entry with a null result is not matched.
           foreach (eCommunicationsLocal itemb in StudentList.Where(s => s.tdate == StudentRecord.tdate && ("," + s.result).Contains("," + Convert.ToString(Constants.UserInfo.StudentId) + ",")))
           {
               // A title already found in the first pass keeps its earlier slot, so a title
               // reached both ways gets only one slot.
               if (!SubjectList.Contains(itemb.title))
               {
                   SubjectList.Add(itemb.title);
               }
           }

           // Slot counter, starting at 1 and rising by one per title. A sixteenth title matches no
           // branch below, so its records add nothing to the card.
           int iSubject = 1;
           foreach (var title in SubjectList)
           {
               // Records for the current slot: the same date and title, matched by the students
               // field first.
               List<eCommunicationsLocal> HW_Subject_Detail = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title &&  Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)).ToList();
               // The result-list search is only a fallback. A title with any students-matched
               // record uses those records alone, and its result-matched records for the same
               // title are not added.
               if (HW_Subject_Detail.Count == 0)
               {
                   // Same search on result as the subject search above, here only for entries
                   // with this date and title.
                   HW_Subject_Detail = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title && ("," + s.result).Contains("," + Convert.ToString(Constants.UserInfo.StudentId) + ",")).ToList();
               }

               

               // Records are handled in StudentList order. For a slot holding two documents and
               // one image, its attachment list shows them in the order the records were read.
               foreach (eCommunicationsLocal itemSubjectDetail in HW_Subject_Detail)
               {
                   // Each record is dispatched on content_type, compared exactly with 'Text',
                   // 'Document', 'Image' and 'video'. Any other value, or a different casing such
                   // as 'Video', adds nothing. Text records set the slot's title and description,
                   // and the other three types add to the slot's attachment list.
                   if (itemSubjectDetail.content_type == "Text")
                   {
                       // Every slot keeps each Text description for its subject.
                       if (iSubject == 1)
                       {
                           // Makes slot 1 visible with this title. HW_Text_1 is written again with
                           // the same title for every Text record of the subject, so the value
                           // does not change.
                           HW_View.HW_Show_1 = true;
                           HW_View.HW_Text_1 = itemSubjectDetail.title;

                           // The first description starts the text, and later ones are appended
                           // after Environment.NewLine. Descriptions 'Read page 4' and then 'Learn
                           // the poem' therefore show as two lines in the order the records were
                           // read.
                           if (HW_View.HW_Desc_1 != null)
                           {
                               HW_View.HW_Desc_1 = HW_View.HW_Desc_1 + System.Environment.NewLine + itemSubjectDetail.description;
                           }
                           else
                           {
                               HW_View.HW_Desc_1 = itemSubjectDetail.description;
                           }
                       }
                       else if (iSubject == 2)
                       {
                           // Each Text entry in this slot appends its description after a newline,
                           // as in slot 1. Slots 3 to 15 behave the same way.
                           HW_View.HW_Show_2 = true;
                           // The slot title is the record's title, which is also the key that
                           // placed this record in slot 2.
                           HW_View.HW_Text_2 = itemSubjectDetail.title;
                           HW_View.HW_Desc_2 = HW_View.HW_Desc_2 != null ? HW_View.HW_Desc_2 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 3)
                       {
                           // Slot 3 holds the third distinct title found. A slot number depends on
                           // record order in StudentList, so a different read order can move a
                           // subject to another slot.
                           HW_View.HW_Show_3 = true;
                           HW_View.HW_Text_3 = itemSubjectDetail.title;
                           HW_View.HW_Desc_3 = HW_View.HW_Desc_3 != null ? HW_View.HW_Desc_3 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 4)
                       {
                           // Slot 4 follows the same rule: the title is shown and descriptions are
                           // joined with newlines.
                           HW_View.HW_Show_4 = true;
                           HW_View.HW_Text_4 = itemSubjectDetail.title;
                           HW_View.HW_Desc_4 = HW_View.HW_Desc_4 != null ? HW_View.HW_Desc_4 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Show_5 = true;
                           HW_View.HW_Text_5 = itemSubjectDetail.title;
                           HW_View.HW_Desc_5 = HW_View.HW_Desc_5 != null ? HW_View.HW_Desc_5 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 6)
                       {
                           // In slot 6, a subject with only attachment records never reaches this
                           // branch, so HW_Show_6 stays unset while HW_Attach_Show_6 can still be
                           // true.
                           HW_View.HW_Show_6 = true;
                           HW_View.HW_Text_6 = itemSubjectDetail.title;
                           HW_View.HW_Desc_6 = HW_View.HW_Desc_6 != null ? HW_View.HW_Desc_6 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Show_7 = true;
                           HW_View.HW_Text_7 = itemSubjectDetail.title;
                           HW_View.HW_Desc_7 = HW_View.HW_Desc_7 != null ? HW_View.HW_Desc_7 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Show_8 = true;
                           HW_View.HW_Text_8 = itemSubjectDetail.title;
                           HW_View.HW_Desc_8 = HW_View.HW_Desc_8 != null ? HW_View.HW_Desc_8 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Show_9 = true;
                           HW_View.HW_Text_9 = itemSubjectDetail.title;
                           HW_View.HW_Desc_9 = HW_View.HW_Desc_9 != null ? HW_View.HW_Desc_9 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 10)
                       {
                           // Slot 10 of 15. Counting continues even for titles whose records
                           // produced nothing visible, so later subjects keep their positions.
                           HW_View.HW_Show_10 = true;
                           HW_View.HW_Text_10 = itemSubjectDetail.title;
                           HW_View.HW_Desc_10 = HW_View.HW_Desc_10 != null ? HW_View.HW_Desc_10 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Show_11 = true;
                           HW_View.HW_Text_11 = itemSubjectDetail.title;
                           HW_View.HW_Desc_11 = HW_View.HW_Desc_11 != null ? HW_View.HW_Desc_11 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Show_12 = true;
                           HW_View.HW_Text_12 = itemSubjectDetail.title;
                           HW_View.HW_Desc_12 = HW_View.HW_Desc_12 != null ? HW_View.HW_Desc_12 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Show_13 = true;
                           HW_View.HW_Text_13 = itemSubjectDetail.title;
                           HW_View.HW_Desc_13 = HW_View.HW_Desc_13 != null ? HW_View.HW_Desc_13 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Show_14 = true;
                           HW_View.HW_Text_14 = itemSubjectDetail.title;
                           HW_View.HW_Desc_14 = HW_View.HW_Desc_14 != null ? HW_View.HW_Desc_14 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                       else if (iSubject == 15)
                       {
                           // Slot 15 is the last slot handled. There is no branch after it, so a
                           // Text record under a later title is dropped.
                           HW_View.HW_Show_15 = true;
                           HW_View.HW_Text_15 = itemSubjectDetail.title;
                           HW_View.HW_Desc_15 = HW_View.HW_Desc_15 != null ? HW_View.HW_Desc_15 + System.Environment.NewLine + itemSubjectDetail.description : itemSubjectDetail.description;
                       }
                   }
                   else if (itemSubjectDetail.content_type == "Document")
                   {
                       // Document in slot 1. This sets both the general attachment flag and the
                       // document flag, so a slot holding documents and images has
                       // HW_Attach_Show_1 set and both type flags true.
                       if (iSubject == 1)
                       {
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Doc_Show_1 = true;
                           // Adds one entry per document, so several documents under one title
                           // accumulate in order. Subject holds the local copy path when isRead is
                           // 'Y' and the remote content_url otherwise. AttachementUrl holds the
                           // extension with its dots removed, so '.pdf' gives 'pdf', while
                           // Extension keeps '.pdf'. FileType 'Documents' and the download.png
                           // icon mark the entry.
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead== "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 2)
                       {
                           // Slot 2 document: the same entry as in slot 1, added to
                           // HW_Attachments_2 with the slot-2 flags.
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Doc_Show_2 = true;
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           // Slot 3 document. The Text of each attachment is the record's title,
                           // so every attachment in a slot is labeled with that slot's subject.
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Doc_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           // Slot 4 document. MessagDateTime equals the card's date, because only
                           // records with that exact tdate reach this loop.
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Doc_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           // Slot 5 document. Id carries comm_trans_id, the same key the
                           // read-marking loop at the end uses to fetch a record again.
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Doc_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           // Slot 6 document. Batch_Ref_Id is 0 on every card and attachment built
                           // in this method.
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Doc_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           // Slot 7 document. IsDownload follows the same rule as Subject: true
                           // means Subject holds the remote address, and false means it holds the
                           // local path.
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Doc_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           // Slot 8 document. The colors are text_bg_color and text_color from
                           // Constants, which differ from the photo and video colors used for the
                           // other attachment types.
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Doc_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           // Slot 9 document. LoadingIcon starts empty for every attachment built
                           // here.
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Doc_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           // Slot 10 document: the same fields as in slot 1, added to
                           // HW_Attachments_10.
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Doc_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           // Slot 11 document. The list was reset at the start of this call, so
                           // entries from an earlier build of the date are not repeated.
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Doc_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           // Slot 12 document: HW_Doc_Show_12 and HW_Attach_Show_12 are set
                           // together with the entry.
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Doc_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           // Slot 13 document. HideImg and HideVideoSymbol are true and
                           // HideContent is false, the opposite of the card header's flags.
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Doc_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           // Slot 14 document: the same fields as in slot 1, added to
                           // HW_Attachments_14.
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Doc_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           // Slot 15 document. A document under a sixteenth title reaches none of
                           // these branches.
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Doc_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }
                   else if (itemSubjectDetail.content_type == "Image")
                   {
                       // Image in slot 1. This sets HW_Img_Show_1 alongside HW_Attach_Show_1, so a
                       // slot can show image and document flags together.
                       if (iSubject == 1)
                       {
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Img_Show_1 = true;
                           // Subject holds the record's description rather than an address.
                           // AttachementUrl is the local copy path when isRead is 'Y', and
                           // content_thumb_url otherwise. An unread image therefore points at its
                           // thumbnail, and a read one at its stored file. The colors are
                           // photo_bg_color and photo_text_color, and FileType is 'Images'.
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local :itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });

                       }
                       else if (iSubject == 2)
                       {
                           // Slot 2 image: the same entry as in slot 1, added to HW_Attachments_2
                           // with the slot-2 flags.
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Img_Show_2 = true;
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           // Slot 3 image. Images and documents of one subject share the same
                           // list, in record order.
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Img_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           // Slot 4 image. Extension keeps the stored content_ext unchanged,
                           // unlike the document entries, which also strip the dots into
                           // AttachementUrl.
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Img_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Img_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           // Slot 6 image. IsDownload is true unless isRead is exactly 'Y',
                           // matching the choice between the thumbnail and the local path.
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Img_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Img_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           // Slot 8 image: the same fields as in slot 1, added to
                           // HW_Attachments_8.
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Img_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Img_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           // Slot 10 image: HW_Img_Show_10 and HW_Attach_Show_10 are set with the
                           // entry.
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Img_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Img_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           // Slot 12 image: the same fields as in slot 1, added to
                           // HW_Attachments_12.
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Img_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Img_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           // Slot 14 image: the same fields as in slot 1, added to
                           // HW_Attachments_14.
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Img_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           // Slot 15 image. There is no branch for later slots.
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Img_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }
                   else if (itemSubjectDetail.content_type == "video")
                   {
                       // Video in slot 1. This sets HW_Video_Show_1 with the attachment flag. Only
                       // the lowercase 'video' reaches this branch.
                       if (iSubject == 1)
                       {
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Video_Show_1 = true;
                           // Subject keeps content_url as given. The thumbnail address removes the
                           // short-link prefix from content_url and places the remainder between
                           // the YouTube image path and the mqdefault.jpg name. A content_url in
                           // another form is inserted whole, and a null content_url throws on
                           // Replace. Extension and FileType stay empty, and the icon is
                           // videoplay.png.
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });

                       }
                       else if (iSubject == 2)
                       {
                           // Slot 2 video: the same entry as in slot 1, added to HW_Attachments_2.
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Video_Show_2 = true;
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           // Slot 3 video. The thumbnail is built from content_url whether or not
                           // the record is read, while IsDownload still follows isRead.
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Video_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Video_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           // Slot 5 video. The colors are video_bg_color and video_text_color from
                           // Constants.
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Video_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Video_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           // Slot 7 video: the same fields as in slot 1, added to
                           // HW_Attachments_7.
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Video_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Video_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           // Slot 9 video: HW_Video_Show_9 and HW_Attach_Show_9 are set with the
                           // entry.
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Video_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Video_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           // Slot 11 video: the same fields as in slot 1, added to
                           // HW_Attachments_11.
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Video_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Video_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           // Slot 13 video: the same fields as in slot 1, added to
                           // HW_Attachments_13.
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Video_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Video_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           // Slot 15 video. A video under a sixteenth title is not shown.
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Video_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }

               }

               // The next title goes to the next slot, even when this title's records added
               // nothing visible.
               iSubject = iSubject + 1;
           }

           // Non-timer path: the card is appended at the end, which keeps GetStudentList's order.
           if (!IsTimer)
           {
               mpvm.Messages.Add(HW_View);
           }
           else
           {
               // Always true, so the timer path always inserts the rebuilt card.
               if(IsUpdate)
               {
                   // The timer path puts the rebuilt card first, so a refreshed date moves to the
                   // top of the list.
                   mpvm.Messages.Insert(0, HW_View);

                   
               }
           }

           // Runs after the card is built, so the card still shows the read state its records had
           // before this call. Only students-matched records of this exact date are visited.
           // Records reached only through the result list keep their state.
           foreach (eCommunicationsLocal itemStudent in StudentList.Where(s => s.tdate == StudentRecord.tdate && Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)))
           {
               // Only Text records are marked as read here. Documents, images and videos keep
               // their isRead value and their local path.
               if (itemStudent.content_type == "Text")
               {
                   // Re-read by comm_trans_id, so the stored row is changed rather than the copy
                   // in StudentList. StudentList keeps its earlier values for the rest of this
                   // load.
                   eCommunicationsLocal HWDetail_Local = App.Database.Get_eCommunicationById(itemStudent.comm_trans_id);

                   // A record that is no longer in the database is skipped.
                   if (HWDetail_Local != null)
                   {
                       // Clears the local path and sets isRead to 'Y', so a later build shows this
                       // record as read.
                       HWDetail_Local.content_url_local = "";
                       HWDetail_Local.isRead = "Y";

                       // Saved once per record, so a date with three Text records writes to the
                       // database three times.
                       App.Database.Modify_eCommunication_Read(HWDetail_Local);
                   }
               }
           }
       }
   }
	}
