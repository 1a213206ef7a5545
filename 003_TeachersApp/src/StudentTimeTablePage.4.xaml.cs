using Newtonsoft.Json;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using TeachersApp.Interfaces;
using System.Net.Http;
using System.Net.Http.Headers;
using Syncfusion.XForms.TabView;
using Acr.UserDialogs;
using System.Windows.Input;
using FFImageLoading.Forms;
using TeachersApp.ViewModels.Classes;

namespace TeachersApp
{
    public partial class StudentTimeTablePage : ContentPage
    {
        #region DataTemplate
        private sealed partial class uz
        {
            /// <summary>
            /// This shared gray is used by the title and both detail lines, so one change recolours
            /// all of them.
            /// </summary>
            private static readonly Color TextGray = new Color(0.278431385755539, 0.278431385755539, 0.278431385755539);

            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();

                var cellGrid = new Grid
                {
                    Padding = new Thickness(2.0),
                    Margin = new Thickness(1.0),
                    BackgroundColor = new Color(0.941176474094391, 0.941176474094391, 0.941176474094391)
                };

                var frame = new Frame
                {
                    CornerRadius = 2f,
                    Padding = new Thickness(1.0),
                    Margin = new Thickness(1.0),
                    HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS
                };
                // The outline colour comes from the item's "fileName" property and is resolved
                // against the cell's BindingContext.
                frame.SetBinding(Frame.OutlineColorProperty, "fileName");

                var contentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0.0
                };
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var grid = new Grid { RowSpacing = 0.0 };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var layoutGrid = new Grid { RowSpacing = 0.0 };
                // Column 0 has zero width, so the spacer takes no room. The title gets the
                // remaining width and the status button a fixed 120 units. For example, on a
                // 400-unit-wide card the title column gets 280 units.
                layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
                layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Rows 1 and 3 are one unit high and hold the dividers. Rows 0, 2 and 4 share the
                // rest of the height equally.
                layoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                layoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var spacerGrid = new Grid();
                Grid.SetRow(spacerGrid, 0);
                Grid.SetColumn(spacerGrid, 0);
                layoutGrid.Children.Add(spacerGrid);

                var titleGrid = new Grid
                {
                    RowSpacing = 1.0,
                    Padding = new Thickness(5.0),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(titleGrid, 0);
                Grid.SetColumn(titleGrid, 1);
                titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var titleLabel = new Label
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = TextGray,
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(titleLabel, 0);
                titleLabel.SetBinding(Label.TextProperty, "title");
                // A null size leaves the label at its platform default font size.
                double? titleFontSize = TitleFontSize();
                if (titleFontSize.HasValue)
                    titleLabel.FontSize = titleFontSize.Value;
                titleGrid.Children.Add(titleLabel);
                layoutGrid.Children.Add(titleGrid);

                var buttonGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(buttonGrid, 0);
                Grid.SetColumn(buttonGrid, 2);

                var statusButton = new Syncfusion.XForms.Buttons.SfButton
                {
                    Margin = new Thickness(2.0, 2.0, 2.0, 2.0)
                };
                // Every card's button uses the same page handler, so the handler has to tell cards
                // apart by the sender or its binding context.
                statusButton.Clicked += root.StatusButton_Clicked;
                // FindStyle returns null when neither dictionary has this key, and the button then
                // keeps its default look.
                statusButton.Style = FindStyle("SfGradientButtonStyleLive");
                statusButton.SetValue(Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new Thickness(1.0));
                // The button is shown or hidden per item by its "IsVisible" property. The button
                // column keeps its 120 units even when the button is hidden.
                statusButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
                statusButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.TextProperty, "remarks1");
                statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.HorizontalTextAlignmentProperty, TextAlignment.Center);
                statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.VerticalTextAlignmentProperty, TextAlignment.Center);

                var gradientBrush = new Syncfusion.XForms.Graphics.SfLinearGradientBrush();
                // The gradient runs from the "remarks2" colour at offset 0 to the "remarks3"
                // colour at offset 1. The button text comes from "remarks1".
                var startStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 0.0 };
                startStop.SetBinding(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "remarks2");
                gradientBrush.GradientStops.Add(startStop);
                var endStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 1.0 };
                endStop.SetBinding(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "remarks3");
                gradientBrush.GradientStops.Add(endStop);
                statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.BackgroundGradientProperty, gradientBrush);

                buttonGrid.Children.Add(statusButton);
                layoutGrid.Children.Add(buttonGrid);

                layoutGrid.Children.Add(CreateDivider(1));
                layoutGrid.Children.Add(CreateDetailLabel(2, "content_url_local"));
                layoutGrid.Children.Add(CreateDivider(3));
                layoutGrid.Children.Add(CreateDetailLabel(4, "description"));

                grid.Children.Add(layoutGrid);
                contentGrid.Children.Add(grid);
                frame.Content = contentGrid;
                cellGrid.Children.Add(frame);
                viewCell.View = cellGrid;

                // Each cell gets its own name scope, so every card can register "frame", "grid"
                // and "StatusButton" without clashing with the other cards in the list.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("frame", frame);
                // StyleId is filled in only when it is unset, so a value given elsewhere is kept.
                // Otherwise it takes the registered name.
                if (frame.StyleId == null)
                    frame.StyleId = "frame";
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("grid", grid);
                if (grid.StyleId == null)
                    grid.StyleId = "grid";
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("StatusButton", statusButton);
                if (statusButton.StyleId == null)
                    statusButton.StyleId = "StatusButton";

                return viewCell;
            }

            private Xamarin.Forms.Style FindStyle(string key)
            {
                object value;
                // The page's own resources are searched before the application's, so a page style
                // wins over an application style with the same key. A key that is found but holds
                // something other than a Style returns null; it does not fall through to the
                // application resources.
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                    return value as Xamarin.Forms.Style;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as Xamarin.Forms.Style;
                return null;
            }

            private static BoxView CreateDivider(int row)
            {
                var divider = new BoxView
                {
                    Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
                    BackgroundColor = Color.LightGray
                };
                Grid.SetRow(divider, row);
                Grid.SetColumn(divider, 0);
                // Dividers span all three columns so the line runs across the full card width.
                Grid.SetColumnSpan(divider, 3);
                return divider;
            }

            private static Label CreateDetailLabel(int row, string path)
            {
                var label = new Label
                {
                    Padding = new Thickness(10.0, 0.0, 0.0, 0.0),
                    TextColor = TextGray,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(label, row);
                // Detail lines span all columns from column 0. This lets them start at the left
                // edge under both the title and the button.
                Grid.SetColumnSpan(label, 3);
                label.SetBinding(Label.TextProperty, path);
                double? fontSize = DetailFontSize();
                if (fontSize.HasValue)
                    label.FontSize = fontSize.Value;
                return label;
            }

            private static double? TitleFontSize()
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                        // On Android and iOS, any idiom other than phone or tablet gets null, so
                        // the title keeps the default size.
                        return ByIdiom(16, 18, null);
                    case Device.macOS:
                        return 18;
                    case Device.UWP:
                        // UWP titles are 18 on phones and 20 on tablets and every other idiom.
                        return ByIdiom(18, 20, 20);
                    case Device.WPF:
                        return 20;
                    default:
                        return null;
                }
            }

            private static double? DetailFontSize()
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                        return ByIdiom(16, 18, null);
                    case Device.UWP:
                        // UWP detail lines are 12 on every idiom. Platforms not listed here return
                        // null and keep the default size.
                        return 12;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// The idiom is chosen at run time. For example, ByIdiom(16, 18, null) gives 16 on a
            /// phone, 18 on a tablet and null on a desktop.
            /// </summary>
            private static double? ByIdiom(double phone, double tablet, double? other)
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
        }
        #endregion
    }
}
