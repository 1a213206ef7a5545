/*
 * Builds a list row template: a 20-unit-high stack holding a gray, word-wrapped label bound to
 * each item's "fileName", then a one-unit light-gray divider inset 5 units on each side, with the
 * label's font size chosen by platform and device type.
 */
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class HomePageNew : ContentPage
    {
        private sealed partial class mz
        {
            internal sealed class na
            {
                internal object[] parentValues;
                internal HomePageNew root;

                public na()
                {
                }

                /// <summary>
                /// Creates a new ViewCell with new controls on every call, so rows built from this
                /// template never share a label or divider.
                /// </summary>
                internal object LoadDataTemplate()
                {
                    var viewCell = new ViewCell();

                    var stackLayout = new StackLayout
                    {
                        HeightRequest = 20.0
                    };

                    var fileNameLabel = new Label
                    {
                        Padding = new Thickness(10.0, 0.0, 45.0, 0.0),
                        TextColor = new Color(0.27843138575553894, 0.27843138575553894, 0.27843138575553894, 1.0),
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Start,
                        LineBreakMode = LineBreakMode.WordWrap,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    // The path is resolved against each row's binding context, so the label shows
                    // that item's fileName value.
                    fileNameLabel.SetBinding(Label.TextProperty, "fileName");

                    double? fontSize = GetFileNameFontSize();
                    // A null result leaves the label at its default font size instead of forcing
                    // one.
                    if (fontSize.HasValue)
                    {
                        fileNameLabel.FontSize = fontSize.Value;
                    }

                    stackLayout.Children.Add(fileNameLabel);

                    var separator = new BoxView
                    {
                        HeightRequest = 1.0,
                        Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
                        BackgroundColor = Color.LightGray
                    };
                    stackLayout.Children.Add(separator);

                    viewCell.View = stackLayout;
                    return viewCell;
                }

                /// <summary>
                /// For example, an Android or iOS phone gets 12 and a tablet gets 14, while any
                /// other idiom on those platforms gets null. UWP gets 12 regardless of idiom, and
                /// unlisted platforms get null.
                /// </summary>
                private static double? GetFileNameFontSize()
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                        case Device.iOS:
                            if (Device.Idiom == TargetIdiom.Phone)
                            {
                                return 12.0;
                            }
                            if (Device.Idiom == TargetIdiom.Tablet)
                            {
                                return 14.0;
                            }
                            return null;
                        case Device.UWP:
                            return 12.0;
                        default:
                            return null;
                    }
                }
            }
        }
    }
}
