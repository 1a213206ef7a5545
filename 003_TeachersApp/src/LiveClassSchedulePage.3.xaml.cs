/*
 * Builds the row layout shared by the pending and completed schedule lists on the page's first
 * appearance. Each row is a card whose labels, buttons, gradient colours and border colour bind to
 * properties of the row's item. Font sizes are picked first by device idiom through IdiomSize and
 * then by runtime platform through FontSizeFor, and ApplyFontSize sets a size only when the result
 * is not null. CreateLiveGradient gives each button its own brush.
 */
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class LiveClassSchedulePage : ContentPage
    {
        /// <summary>
        /// OnAppearing runs every time the page is shown, so this flag keeps the templates from
        /// being rebuilt and reassigned on later appearances.
        /// </summary>
        bool loaded = false;
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if(!loaded)
            {
                // Both lists get the same header template and the same item template instance, so
                // any change to the row layout affects both lists.
                PendingListView.GroupHeaderTemplate = CompletedListView.GroupHeaderTemplate = CreateScheduleGroupHeaderTemplate();
                // The factory lambda runs once for each cell the list creates, so every row gets
                // its own controls, brushes and Clicked subscriptions.
                PendingListView.ItemTemplate = CompletedListView.ItemTemplate = new DataTemplate(() =>
                 {
                     var titleLabel = new Label
                     {
                         LineBreakMode = LineBreakMode.NoWrap,
                         VerticalTextAlignment = TextAlignment.Center,
                         HorizontalTextAlignment = TextAlignment.Start,
                         TextColor = Color.FromHex("474747"),
                         FontAttributes = FontAttributes.Bold,
                     };
                     titleLabel.SetBinding(Label.TextProperty, "title");
                     // For example, on an Android phone IdiomSize(16, 18) yields 16 and
                     // FontSizeFor picks its Android argument, giving 16. On a UWP tablet it
                     // yields 20, and on macOS the fixed 18 applies whatever the idiom.
                     ApplyFontSize(titleLabel, FontSizeFor(IdiomSize(16, 18), IdiomSize(16, 18), 18, IdiomSize(18, 20, 20), 20));

                     var titleGrid = new Grid
                     {
                         RowSpacing = 1,
                         Padding = 5,
                         VerticalOptions = LayoutOptions.Center,
                         RowDefinitions =
                         {
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Star)}
                         },
                     };
                     titleGrid.Children.Add(titleLabel, 0, 0);

                     // The style is looked up in the page's Resources when each cell is built, so
                     // the "SfGradientButtonStyleLive" key must be present by then.
                     var statusButton = new SfButton
                     {
                         StyleId = "StatusButton",
                         Margin = new Thickness(2, 2, 2, 2),
                         Style = (Style)(Resources["SfGradientButtonStyleLive"]),
                         CornerRadius = new Thickness(1, 1, 1, 1),
                         HorizontalTextAlignment = TextAlignment.Center,
                         VerticalTextAlignment = TextAlignment.Center,
                         BackgroundGradient = CreateLiveGradient(),
                     };
                     // The handler is attached to each row's button separately; the button passed
                     // as sender carries that row's binding context.
                     statusButton.Clicked += StatusButton_Clicked;
                     statusButton.SetBinding(SfButton.TextProperty, "remarks1");

                     var statusGrid = new Grid
                     {
                         HorizontalOptions = LayoutOptions.Center,
                         VerticalOptions = LayoutOptions.Center,
                         Children = { statusButton }
                     };

                     // This BoxView is the first divider and lands in the 1-unit absolute row of
                     // detailGrid.
                     var topLine = new BoxView { BackgroundColor = Color.LightGray, Margin = new Thickness(5, 0, 5, 0) };

                     var contentLabel = new Label
                     {
                         Padding = new Thickness(10, 0, 0, 0),
                         TextColor = Color.FromHex("474747"),
                         VerticalTextAlignment = TextAlignment.Center,
                         HorizontalTextAlignment = TextAlignment.Start,
                         LineBreakMode = LineBreakMode.NoWrap,
                     };
                     contentLabel.SetBinding(Label.TextProperty, "content_url_local");
                     // The macOS and WPF arguments are null, so on those platforms ApplyFontSize
                     // leaves the label's default size. UWP gets 12 on every idiom.
                     ApplyFontSize(contentLabel, FontSizeFor(IdiomSize(16, 18), IdiomSize(16, 18), null, IdiomSize(12, 12, 12), null));

                     var stopButton = new SfButton
                     {
                         StyleId = "StopButton",
                         Padding = new Thickness(0),
                         CornerRadius = new Thickness(1, 1, 1, 1),
                         Margin = new Thickness(2, 2, 2, 2),
                         HorizontalOptions = LayoutOptions.End,
                         VerticalOptions = LayoutOptions.Center,
                         Style = (Style)(Resources["SfGradientButtonStyleLive"]),
                         BackgroundGradient = CreateLiveGradient(),
                     };
                     // The stop button's visibility follows the item's IsVisible property, and its
                     // caption comes from isDownload.
                     stopButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
                     // A dynamic resource keeps tracking the "Gray-White" entry if that resource
                     // is replaced while the page is shown.
                     stopButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
                     stopButton.Clicked += StopButton_Clicked;
                     stopButton.SetBinding(SfButton.TextProperty, "isDownload");

                     var bottomLine = new BoxView { BackgroundColor = Color.LightGray, Margin = new Thickness(5, 0, 5, 0) };

                     var descriptionLabel = new Label
                     {
                         Padding = new Thickness(10, 0, 0, 0),
                         TextColor = Color.FromHex("474747"),
                         VerticalTextAlignment = TextAlignment.Center,
                         HorizontalTextAlignment = TextAlignment.Start,
                         LineBreakMode = LineBreakMode.NoWrap,
                     };
                     descriptionLabel.SetBinding(Label.TextProperty, "description");
                     ApplyFontSize(descriptionLabel, FontSizeFor(IdiomSize(16, 18), IdiomSize(16, 18), null, IdiomSize(12, 12, 12), null));

                     var editButton = new SfButton
                     {
                         StyleId = "EditButton",
                         Padding = new Thickness(0),
                         CornerRadius = new Thickness(1, 1, 1, 1),
                         Margin = new Thickness(2, 2, 2, 2),
                         HorizontalOptions = LayoutOptions.End,
                         VerticalOptions = LayoutOptions.Center,
                         Style = (Style)(Resources["SfGradientButtonStyleLive"]),
                         Text = "Edit",
                         BackgroundGradient = CreateLiveGradient(),
                     };
                     // The Edit button shows only when the item's EnableButton property is true;
                     // its caption is fixed.
                     editButton.SetBinding(VisualElement.IsVisibleProperty, "EnableButton");
                     editButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
                     editButton.Clicked += EditButton_Clicked;

                     // Columns are a zero-width spacer, a star column for text and a 120-unit
                     // button column. The rows alternate star content rows with 1-unit divider
                     // rows at indices 1 and 3.
                     var detailGrid = new Grid
                     {
                         RowSpacing = 0,
                         ColumnDefinitions =
                         {
                             new ColumnDefinition{Width=new GridLength(0,GridUnitType.Absolute)},
                             new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                             new ColumnDefinition{Width=new GridLength(120,GridUnitType.Absolute)},
                         },
                         RowDefinitions =
                         {
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Absolute)},
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Absolute)},
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                         },
                     };
                     // An empty grid occupies the zero-width first column of row 0.
                     detailGrid.Children.Add(new Grid(), 0, 0);
                     detailGrid.Children.Add(titleGrid, 1, 0);
                     detailGrid.Children.Add(statusGrid, 2, 0);
                     // This overload takes left, right, top and bottom, so the divider spans
                     // columns 0 to 2 in row 1 only.
                     detailGrid.Children.Add(topLine, 0, 3, 1, 2);
                     // The content label spans all three columns of row 2, while the stop button
                     // is placed in column 2 of the same row, so the two overlap there.
                     detailGrid.Children.Add(contentLabel, 0, 3, 2, 3);
                     detailGrid.Children.Add(stopButton, 2, 2);
                     detailGrid.Children.Add(bottomLine, 0, 3, 3, 4);
                     // As with the content label, the description spans the full width of row 4
                     // and shares column 2 with the Edit button.
                     detailGrid.Children.Add(descriptionLabel, 0, 3, 4, 5);
                     detailGrid.Children.Add(editButton, 2, 4);

                     var grid = new Grid
                     {
                         StyleId = "grid",
                         RowSpacing = 0,
                         RowDefinitions =
                         {
                             new RowDefinition{Height=new GridLength(1,GridUnitType.Star)}
                         },
                         Children = { detailGrid }
                     };

                     // Two auto rows are declared, but the single child goes into row 0, so row 1
                     // stays empty.
                     var cardGrid = new Grid
                     {
                         VerticalOptions = LayoutOptions.FillAndExpand,
                         BackgroundColor = Color.White,
                         HorizontalOptions = LayoutOptions.FillAndExpand,
                         RowSpacing = 0,
                         RowDefinitions =
                         {
                             new RowDefinition{Height=new GridLength(0,GridUnitType.Auto)},
                             new RowDefinition{Height=new GridLength(0,GridUnitType.Auto)},
                         },
                         Children = { grid }
                     };

                     // The shadow is turned off only on iOS and macOS and is enabled on every
                     // other platform.
                     var frame = new Frame
                     {
                         StyleId = "frame",
                         CornerRadius = 2,
                         Padding = 1,
                         Margin = 1,
                         HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS,
                         Content = cardGrid,
                     };
                     // The card's border colour is taken from the row item's fileName property.
                     frame.SetBinding(Frame.OutlineColorProperty, "fileName");

                     var rootGrid = new Grid
                     {
                         Padding = 2,
                         Margin = 1,
                         BackgroundColor = Color.FromRgba(240, 240, 240, 255),
                         Children = { frame }
                     };

                     var viewCell = new ViewCell
                     {
                         View = rootGrid,
                     };
                     return viewCell;
                 });
                // The flag is set only after both templates are assigned, so a later appearance
                // skips the whole block.
                loaded = true;
            }
        }

        /// <summary>
        /// Each call returns a new brush, so every button owns its stops. Their colours bind to
        /// remarks2 and remarks3 of the row item, with offsets 0 and 1 covering the full gradient.
        /// </summary>
        SfLinearGradientBrush CreateLiveGradient()
        {
            var start = new SfGradientStop { Offset = 0 };
            start.SetBinding(SfGradientStop.ColorProperty, "remarks2");
            var end = new SfGradientStop { Offset = 1 };
            end.SetBinding(SfGradientStop.ColorProperty, "remarks3");
            var brush = new SfLinearGradientBrush();
            brush.GradientStops.Add(start);
            brush.GradientStops.Add(end);
            return brush;
        }

        /// <summary>
        /// The result depends on the idiom: Phone returns phone and Tablet returns tablet. Any
        /// other idiom, such as Desktop, returns other, which defaults to null.
        /// </summary>
        static double? IdiomSize(double? phone, double? tablet, double? other = null)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                default:
                    return other;
            }
        }

        /// <summary>
        /// The parameters map in order to Android, iOS, macOS, UWP and WPF. Any other runtime
        /// platform returns null, so callers then keep the default font size.
        /// </summary>
        static double? FontSizeFor(double? android, double? iOS, double? macOS, double? uwp, double? wpf)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return iOS;
                case Device.macOS:
                    return macOS;
                case Device.UWP:
                    return uwp;
                case Device.WPF:
                    return wpf;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A null size leaves the label's existing FontSize untouched instead of setting it to
        /// zero.
        /// </summary>
        static void ApplyFontSize(Label label, double? size)
        {
            if (size.HasValue)
                label.FontSize = size.Value;
        }
    }
}
