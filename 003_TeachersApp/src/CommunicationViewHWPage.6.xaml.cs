/*
 * Builds a page that shows one homework diary entry. The constructor hands the DailyDiary to a
 * CommunicationViewHWPageViewModel that becomes the binding context, then sizes or hides the
 * attachments area by its child count and initialises the media plugin. A private factory builds,
 * in code, a list cell template: a header with a bound title, a gradient status button, a
 * separator line, the description and an attachment marker, above a four-column attachment list.
 * Clicks on the template's status buttons go to a handler that shows the button text in an alert.
 * Style and text lookups check the page's resources before the application's.
 */
using System;
using System.Linq;
using TeachersApp.ViewModels;
using TeachersApp.Models;
using System.Net.Http;
using TeachersApp.Helpers;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewHWPage : ContentPage
    {
        /// <summary>
        /// Takes the diary entry to display and passes it straight to the view model, so every
        /// binding on the page resolves against that view model.
        /// </summary>
        public CommunicationViewHWPage(DailyDiary homeWork)
        {
            InitializeComponent();

            // The binding context is set before the attachment count is read, so any children
            // created through bindings by this point are counted.
            BindingContext = new CommunicationViewHWPageViewModel(homeWork);

            if (Attachments.Children.Count > 0)
            {
                // Height grows with the child count divided by three, times 100 units, rounded up.
                // For example, 4 children give 4 / 3 * 100 = 133.33, which becomes 134, and 3
                // children give exactly 100.
                double height = Math.Ceiling(Convert.ToDouble(Attachments.Children.Count) / 3 * 100);
                Attachments.HeightRequest = height;
            }
            else
            {
                    // With no children the area is hidden rather than left at a zero or default
                    // height.
                    Attachments.IsVisible = false;
            }

            CrossMedia.Current.Initialize();
        }

        /// <summary>
        /// Shared by every status button the template creates. It shows whatever text the clicked
        /// button holds; in the template that text is bound to the item's remarks1 value. The
        /// sender is expected to be an SfButton.
        /// </summary>
        public void StatusButton_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("Status", (sender as SfButton).Text, "Ok");
        }

        /// <summary>
        /// Returns a factory template, so a fresh view tree is built for each list cell. Every
        /// control inside binds to properties of that cell's item by name: title, remarks1 to
        /// remarks3, description, IsVisible, slno, Attachments and fileName.
        /// </summary>
        private DataTemplate CreateHomeWorkTemplate()
        {
            return new DataTemplate(() =>
            {
                var headerGrid = new Grid { RowSpacing = 0 };
                // The header has three columns: a zero-width first column, a star-width title
                // column and a fixed 100-unit status column. Its rows are a star row for title and
                // status, a 1-unit row for the separator and a star row for the description.
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                // This grid sits in the zero-width first column and holds no children.
                var leftGrid = new Grid();
                Grid.SetRow(leftGrid, 0);
                Grid.SetColumn(leftGrid, 0);
                headerGrid.Children.Add(leftGrid);

                // Title
                var titleGrid = new Grid
                {
                    RowSpacing = 1,
                    Padding = new Thickness(5),
                    VerticalOptions = LayoutOptions.Center
                };
                titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                Grid.SetRow(titleGrid, 0);
                Grid.SetColumn(titleGrid, 1);

                var titleLabel = new Label
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = Color.FromRgb(71, 71, 71)
                };
                Grid.SetRow(titleLabel, 0);
                titleLabel.SetBinding(Label.TextProperty, "title");
                // Sets the title size per platform and idiom, for example 18 on an Android or iOS
                // tablet and 16 on a phone. Platforms not listed keep the default label size.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                        titleLabel.FontSize = Device.Idiom == TargetIdiom.Tablet ? 18 : 16;
                        break;
                    case Device.macOS:
                        titleLabel.FontSize = 18;
                        break;
                    case Device.UWP:
                        titleLabel.FontSize = Device.Idiom == TargetIdiom.Phone ? 18 : 20;
                        break;
                    case Device.WPF:
                        titleLabel.FontSize = 20;
                        break;
                }
                titleGrid.Children.Add(titleLabel);
                headerGrid.Children.Add(titleGrid);

                // Status
                var statusGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(statusGrid, 0);
                Grid.SetColumn(statusGrid, 2);

                var statusButton = new SfButton
                {
                    Margin = new Thickness(2, 2, 2, 2)
                };
                statusButton.Clicked += StatusButton_Clicked;
                // Both this style and the attachment marker's style are looked up by key at cell
                // creation time. A missing key yields null, which leaves the button unstyled.
                statusButton.Style = (Style)FindResource("SfGradientButtonStyleHW");
                statusButton.CornerRadius = new Thickness(1);
                statusButton.SetBinding(SfButton.TextProperty, "remarks1");
                statusButton.HorizontalTextAlignment = TextAlignment.Center;
                statusButton.VerticalTextAlignment = TextAlignment.Center;

                // The gradient runs from the colour bound to remarks2 at offset 0 to the colour
                // bound to remarks3 at offset 1, so each item supplies its own status colours.
                var statusGradient = new SfLinearGradientBrush();
                var startStop = new SfGradientStop { Offset = 0 };
                startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
                statusGradient.GradientStops.Add(startStop);
                var endStop = new SfGradientStop { Offset = 1 };
                endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");
                statusGradient.GradientStops.Add(endStop);
                statusButton.BackgroundGradient = statusGradient;

                statusGrid.Children.Add(statusButton);
                headerGrid.Children.Add(statusGrid);

                var separator = new BoxView
                {
                    Margin = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.LightGray
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spanning all three columns in the 1-unit row draws a full-width rule between the
                // title row and the description, inset 5 units on each side by the margin.
                Grid.SetColumnSpan(separator, 3);
                headerGrid.Children.Add(separator);

                // Description
                var descriptionLabel = new Label
                {
                    Padding = new Thickness(10, 0, 45, 0),
                    TextColor = Color.FromRgb(71, 71, 71),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetRow(descriptionLabel, 2);
                Grid.SetColumnSpan(descriptionLabel, 3);
                descriptionLabel.SetBinding(Label.TextProperty, "description");
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                        descriptionLabel.FontSize = Device.Idiom == TargetIdiom.Tablet ? 14 : 12;
                        break;
                    case Device.UWP:
                        descriptionLabel.FontSize = 12;
                        break;
                }
                headerGrid.Children.Add(descriptionLabel);

                // Attachment marker
                var attachmentButton = new SfButton
                {
                    Padding = new Thickness(0),
                    IsEnabled = false
                };
                Grid.SetRow(attachmentButton, 2);
                Grid.SetColumnSpan(attachmentButton, 3);
                attachmentButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
                attachmentButton.CornerRadius = new Thickness(4);
                attachmentButton.Margin = new Thickness(0, 0, 2, 0);
                attachmentButton.FontSize = 25;
                attachmentButton.WidthRequest = 45;
                attachmentButton.HorizontalOptions = LayoutOptions.End;
                attachmentButton.VerticalOptions = LayoutOptions.Center;
                attachmentButton.Style = (Style)FindResource("NavigationBarButtonStyle");
                attachmentButton.Text = (string)FindResource("Attachment");
                attachmentButton.SetDynamicResource(SfButton.TextColorProperty, "HyperLink");
                headerGrid.Children.Add(attachmentButton);

                var headerContainer = new Grid { RowSpacing = 0 };
                headerContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                headerContainer.Children.Add(headerGrid);

                // Attachments
                var attachmentsGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    BackgroundColor = Color.White,
                    Padding = new Thickness(5)
                };
                // Visibility of the whole attachment block follows the item's IsVisible property.
                // The binding is two-way, so changes on the view side are written back to the
                // item.
                attachmentsGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisible", BindingMode.TwoWay);
                Grid.SetRow(attachmentsGrid, 1);
                attachmentsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                var sessionsRow = new RowDefinition();
                // The second row's height comes from the item's slno value, which sets how much
                // vertical space the attachment list gets.
                sessionsRow.SetBinding(RowDefinition.HeightProperty, "slno");
                attachmentsGrid.RowDefinitions.Add(sessionsRow);
                attachmentsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                attachmentsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // These two BoxViews fill the 1-unit first row across both columns, drawing a thin
                // rule above the attachment list.
                var leftLine = new BoxView { BackgroundColor = Color.LightGray };
                Grid.SetRow(leftLine, 0);
                Grid.SetColumn(leftLine, 0);
                attachmentsGrid.Children.Add(leftLine);

                var rightLine = new BoxView { BackgroundColor = Color.LightGray };
                Grid.SetRow(rightLine, 0);
                Grid.SetColumn(rightLine, 1);
                attachmentsGrid.Children.Add(rightLine);

                // The list is bound to the item's Attachments collection and laid out as a grid of
                // four items per row, each item 80 units in size. Multiple items can be selected.
                var sessions = new SfListView
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    IsScrollBarVisible = false,
                    Margin = new Thickness(0, 10, 0, 0),
                    ItemSize = 80,
                    SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                    AutoFitMode = AutoFitMode.None,
                    ItemSpacing = new Thickness(4)
                };
                Grid.SetRow(sessions, 1);
                Grid.SetColumn(sessions, 0);
                Grid.SetColumnSpan(sessions, 2);
                sessions.SetBinding(SfListView.ItemsSourceProperty, "Attachments");
                sessions.ItemTemplate = CreateAttachmentTemplate();
                sessions.LayoutManager = new GridLayout { SpanCount = 4 };
                attachmentsGrid.Children.Add(sessions);

                var contentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0
                };
                // Both rows size to their content: row 0 holds the header container and row 1
                // holds the attachment block, placed there by the row set on attachmentsGrid.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.Children.Add(headerContainer);
                contentGrid.Children.Add(attachmentsGrid);

                var frame = new Frame
                {
                    CornerRadius = 2,
                    Padding = new Thickness(1),
                    Margin = new Thickness(1),
                    HasShadow = Device.RuntimePlatform == Device.Android
                        || Device.RuntimePlatform == Device.UWP
                        || Device.RuntimePlatform == Device.WPF,
                    Content = contentGrid
                };
                // The frame's outline colour is bound to the item's fileName value.
                frame.SetBinding(Frame.OutlineColorProperty, "fileName");

                var cellGrid = new Grid
                {
                    Padding = new Thickness(2),
                    Margin = new Thickness(1),
                    BackgroundColor = Color.FromRgb(240, 240, 240)
                };
                cellGrid.Children.Add(frame);

                return new ViewCell { View = cellGrid };
            });
        }

        /// <summary>
        /// Resolves a resource key from the page's own dictionary first, then falls back to the
        /// application dictionary. If neither has the key, TryGetValue leaves the value null and
        /// null is returned.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            Application.Current.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
