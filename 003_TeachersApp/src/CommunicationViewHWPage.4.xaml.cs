/*
 * Builds, in code, one cell of a data template: an 80-wide light-gray grid that holds a rounded
 * button. The button shows an icon over a label, and its background is a two-color gradient. All
 * of these values are bound to fields of the current item. Clicks go to the page's
 * ChapterButton_OnClicked handler, which is reached through the root field.
 */
using System;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;

namespace TeachersApp {
    public partial class CommunicationViewHWPage : ContentPage {
        private sealed partial class dq {
            internal sealed class dr {
                internal object[] parentValues;
                internal CommunicationViewHWPage root;

                /// <summary>
                /// Creates a new view tree on each call. Every binding path is relative to the item
                /// that becomes the binding context, so the item needs content_type, content_ext,
                /// remarks2 and remarks3.
                /// </summary>
                internal object LoadDataTemplate() {
                    var grid = new Grid();
                    grid.WidthRequest = 80D;
                    grid.BackgroundColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1D);

                    var button = new SfButton();
                    // The same content_type value is bound both here and to the inner label below.
                    button.SetBinding(SfButton.TextProperty, "content_type");
                    button.CornerRadius = new Thickness(4D);
                    // The handler is taken from root, so root must be set before this method runs.
                    button.Clicked += new EventHandler<EventArgs>(root.ChapterButton_OnClicked);

                    var stack = new StackLayout();
                    stack.Spacing = 8D;
                    stack.Padding = new Thickness(0D, 12D);

                    var icon = new Image();
                    icon.SetBinding(Image.SourceProperty, "content_ext");
                    icon.HorizontalOptions = LayoutOptions.Center;
                    icon.VerticalOptions = LayoutOptions.Center;
                    icon.WidthRequest = 32D;
                    icon.HeightRequest = 32D;
                    stack.Children.Add(icon);

                    var label = new Label();
                    label.SetDynamicResource(Label.TextColorProperty, "Gray-White");
                    label.LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1;
                    object fontFamily;
                    // Page resources are checked first and application resources second. If
                    // neither has the key, fontFamily stays null and the cast gives a null font
                    // family.
                    if (!root.Resources.TryGetValue("Montserrat-SemiBold", out fontFamily))
                        Application.Current.Resources.TryGetValue("Montserrat-SemiBold", out fontFamily);
                    label.FontFamily = (string)fontFamily;
                    label.FontSize = 12D;
                    label.SetBinding(Label.TextProperty, "content_type");
                    label.HorizontalOptions = LayoutOptions.Center;
                    stack.Children.Add(label);
                    // Setting Content replaces the button's plain text display with the
                    // icon-and-label stack.
                    button.Content = stack;

                    // Offsets 0 and 1 stretch the gradient across the whole button.
                    var gradient = new SfLinearGradientBrush();
                    var startStop = new SfGradientStop();
                    startStop.Offset = 0D;
                    startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
                    gradient.GradientStops.Add(startStop);
                    var endStop = new SfGradientStop();
                    endStop.Offset = 1D;
                    endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");
                    gradient.GradientStops.Add(endStop);
                    button.BackgroundGradient = gradient;

                    grid.Children.Add(button);
                    return grid;
                }
            }
        }

        private sealed partial class ds {
            internal object[] parentValues;
            internal CommunicationViewHWPage root;
            public ds() {
            }
        }
    }
}
