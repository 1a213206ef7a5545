/*
 * Builds, in code, the row cell for a list of student timetable entries: each cell is a framed
 * card with a bold title, a status button and two detail lines, all bound to fields of the row's
 * data item. LoadDataTemplate assembles the visual tree from the inside out and returns the
 * finished ViewCell. CreateDetailLabel, FindStyle, ByIdiom and ByPlatform are helpers it calls for
 * repeated label setup, style lookup and per-device values. The status button's click is routed to
 * a handler on the page held in root.
 */
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Graphics;
using TeachersApp.Helpers;
using TeachersApp.Model;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    public partial class StudentTimeTablePage : ContentPage
    {
        private sealed partial class vb
        {
            /// <summary>
            /// Called once per cell, so each call returns a new ViewCell with its own controls and
            /// its own name scope. Children are attached to their parents near the end: contentGrid
            /// into grid, then cardGrid, frame, outerGrid and the cell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();
                var outerGrid = new Grid();
                var frame = new Frame();
                var cardGrid = new Grid();
                var grid = new Grid();
                var contentGrid = new Grid();

                // The scope is set on the cell, so "frame", "grid" and "StatusButton" are
                // registered per cell and the same names in other cells do not collide.
                var nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);

                outerGrid.Padding = new Thickness(2);
                outerGrid.Margin = new Thickness(1);
                outerGrid.BackgroundColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1);

                frame.CornerRadius = 2f;
                frame.Padding = new Thickness(1);
                frame.Margin = new Thickness(1);
                // The frame's outline colour comes from the item's "fileName" value, so each
                // card's border can differ by row.
                frame.SetBinding(Frame.OutlineColorProperty, "fileName");
                // Arguments run Android, iOS, macOS, UWP, WPF, other: the shadow is on for
                // Android, UWP, WPF and unlisted platforms, and off for iOS and macOS.
                frame.HasShadow = ByPlatform(true, false, false, true, true, true);
                frame.StyleId = "frame";
                ((INameScope)nameScope).RegisterName("frame", frame);

                cardGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                cardGrid.BackgroundColor = Color.White;
                cardGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                cardGrid.RowSpacing = 0;
                // Both card rows size to content, but only one child is added, so the second row
                // stays empty.
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                grid.RowSpacing = 0;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.StyleId = "grid";
                ((INameScope)nameScope).RegisterName("grid", grid);

                contentGrid.RowSpacing = 0;
                // Column 0 has zero width, so emptyGrid in it takes no space. The title gets the
                // star column and the button a fixed 120 units. Rows 1 and 3 are one unit high and
                // hold the separator lines.
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var emptyGrid = new Grid();
                Grid.SetRow(emptyGrid, 0);
                Grid.SetColumn(emptyGrid, 0);
                contentGrid.Children.Add(emptyGrid);

                var titleGrid = new Grid();
                Grid.SetRow(titleGrid, 0);
                Grid.SetColumn(titleGrid, 1);
                titleGrid.RowSpacing = 1;
                titleGrid.Padding = new Thickness(5);
                titleGrid.VerticalOptions = LayoutOptions.Center;
                titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var titleLabel = new Label();
                Grid.SetRow(titleLabel, 0);
                titleLabel.LineBreakMode = LineBreakMode.NoWrap;
                titleLabel.VerticalTextAlignment = TextAlignment.Center;
                titleLabel.HorizontalTextAlignment = TextAlignment.Start;
                titleLabel.TextColor = new Color(0.27843138575553894, 0.27843138575553894, 0.27843138575553894, 1);
                titleLabel.SetBinding(Label.TextProperty, "title");
                titleLabel.FontAttributes = FontAttributes.Bold;
                // A null result leaves the label's default font size. For example, Android on a
                // phone gives 16 and on a tablet 18. macOS gives 18. A UWP desktop falls to the
                // third ByIdiom value, 20. iOS on any idiom other than phone or tablet, or an
                // unlisted platform, gets null.
                double? titleFontSize = ByPlatform<double?>(
                    ByIdiom(16, 18, null),
                    ByIdiom(16, 18, null),
                    18,
                    ByIdiom(18, 20, 20),
                    20,
                    null);
                if (titleFontSize.HasValue)
                    titleLabel.FontSize = titleFontSize.Value;
                titleGrid.Children.Add(titleLabel);
                contentGrid.Children.Add(titleGrid);

                var buttonGrid = new Grid();
                Grid.SetRow(buttonGrid, 0);
                Grid.SetColumn(buttonGrid, 2);
                buttonGrid.HorizontalOptions = LayoutOptions.Center;
                buttonGrid.VerticalOptions = LayoutOptions.Center;

                var statusButton = new SfButton();
                statusButton.StyleId = "StatusButton";
                ((INameScope)nameScope).RegisterName("StatusButton", statusButton);
                statusButton.Margin = new Thickness(2, 2, 2, 2);
                // The handler is on the page, so every cell's button calls the same page method.
                statusButton.Clicked += root.StatusButton_Clicked;
                // FindStyle can return null, in which case the button gets no style.
                statusButton.Style = FindStyle("SfGradientButtonStyleHW");
                statusButton.CornerRadius = new Thickness(1);
                // The button starts hidden; nothing in this template shows it.
                statusButton.IsVisible = false;
                statusButton.SetBinding(SfButton.TextProperty, "remarks1");
                statusButton.HorizontalTextAlignment = TextAlignment.Center;
                statusButton.VerticalTextAlignment = TextAlignment.Center;

                // The background runs from the colour bound to "remarks2" at offset 0 to the one
                // bound to "remarks3" at offset 1, so each row can carry its own status colours.
                var gradientBrush = new SfLinearGradientBrush();
                var startStop = new SfGradientStop();
                startStop.Offset = 0;
                startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
                gradientBrush.GradientStops.Add(startStop);
                var endStop = new SfGradientStop();
                endStop.Offset = 1;
                endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");
                gradientBrush.GradientStops.Add(endStop);
                statusButton.BackgroundGradient = gradientBrush;

                buttonGrid.Children.Add(statusButton);
                contentGrid.Children.Add(buttonGrid);

                var firstSeparator = new BoxView();
                Grid.SetRow(firstSeparator, 1);
                Grid.SetColumn(firstSeparator, 0);
                firstSeparator.Margin = new Thickness(5, 0, 5, 0);
                // Spanning all three columns makes the line run the full card width, inset 5 units
                // on each side by the margin.
                Grid.SetColumnSpan(firstSeparator, 3);
                firstSeparator.BackgroundColor = Color.LightGray;
                contentGrid.Children.Add(firstSeparator);

                // Row 2 is the star row between the two one-unit separator rows. Row 4, used
                // below, is the last star row.
                var contentLabel = CreateDetailLabel(2, "content_url_local");
                contentGrid.Children.Add(contentLabel);

                var secondSeparator = new BoxView();
                Grid.SetRow(secondSeparator, 3);
                Grid.SetColumn(secondSeparator, 0);
                secondSeparator.Margin = new Thickness(5, 0, 5, 0);
                Grid.SetColumnSpan(secondSeparator, 3);
                secondSeparator.BackgroundColor = Color.LightGray;
                contentGrid.Children.Add(secondSeparator);

                var descriptionLabel = CreateDetailLabel(4, "description");
                contentGrid.Children.Add(descriptionLabel);

                grid.Children.Add(contentGrid);
                cardGrid.Children.Add(grid);
                frame.Content = cardGrid;
                outerGrid.Children.Add(frame);
                viewCell.View = outerGrid;
                return viewCell;
            }

            /// <summary>
            /// Builds one full-width detail line bound to the given property path. The caller still
            /// has to add it to the grid.
            /// </summary>
            private static Label CreateDetailLabel(int row, string path)
            {
                var label = new Label();
                Grid.SetRow(label, row);
                Grid.SetColumnSpan(label, 3);
                label.Padding = new Thickness(10, 0, 0, 0);
                label.TextColor = new Color(0.27843138575553894, 0.27843138575553894, 0.27843138575553894, 1);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.HorizontalTextAlignment = TextAlignment.Start;
                label.LineBreakMode = LineBreakMode.NoWrap;
                label.SetBinding(Label.TextProperty, path);
                // Only Android and iOS phones (16) and tablets (18), and UWP on any idiom (12),
                // set a size. Every other case leaves the default.
                double? fontSize = ByPlatform<double?>(
                    ByIdiom(16, 18, null),
                    ByIdiom(16, 18, null),
                    null,
                    ByIdiom(12, 12, 12),
                    null,
                    null);
                if (fontSize.HasValue)
                    label.FontSize = fontSize.Value;
                return label;
            }

            /// <summary>
            /// Looks in the page's resources first, so a page-level style with the same key wins
            /// over the application-wide one.
            /// </summary>
            private Style FindStyle(string key)
            {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value as Style;
                // Application.Current may be null, for example before an application is running.
                // The null-conditional check then skips this lookup and the method returns null.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as Style;
                return null;
            }

            /// <summary>
            /// Any idiom other than Phone or Tablet, such as Desktop or TV, takes the third value.
            /// </summary>
            private static double? ByIdiom(double? phone, double? tablet, double? other)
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
            /// Matches Device.RuntimePlatform against the known platform names. Any name not listed
            /// returns the last argument, so that value acts as the fallback.
            /// </summary>
            private static T ByPlatform<T>(T android, T iOS, T macOS, T uwp, T wpf, T other)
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
                        return other;
                }
            }
        }
    }
}
