/*
 * Builds, in code, the swipe view for a student list item: a bordered, gradient-backed row of
 * three icon buttons for voice call, video call and settings. Each button's command is bound
 * through the BindingContext of root.Students_ViewedListView, so the commands come from that list
 * view's context and not from the swiped item. Styles, colors and icon glyph text are looked up by
 * key through FindResource, which checks root's resources before the application's. Each call to
 * LoadDataTemplate returns a newly built tree.
 */
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    public partial class LearnStudentsPage : ContentPage
    {
        private sealed partial class SwipeTemplate
        {
            internal object LoadDataTemplate()
            {
                var border = new SfBorder
                {
                    Margin = new Thickness(0, 8)
                };
                // SetDynamicResource keeps the background tied to the "PrimaryColor" key, so a
                // later change to that resource recolours the border; the other border properties
                // are read once and fixed.
                border.SetDynamicResource(SfBorder.BackgroundColorProperty, "PrimaryColor");
                border.BorderColor = (Color)FindResource("Transparent");
                border.BorderWidth = 0;
                border.CornerRadius = new Thickness(30, 0, 0, 30);

                var outerGrid = new Grid();

                var gradientView = new SfGradientView
                {
                    Style = (Style)FindResource("GradientViewStyle")
                };
                // Added before buttonsGrid, so the gradient is drawn beneath the buttons in the
                // same grid cell.
                outerGrid.Children.Add(gradientView);

                var buttonsGrid = new Grid
                {
                    Padding = new Thickness(15, 0),
                    ColumnSpacing = 14,
                    VerticalOptions = LayoutOptions.Center
                };
                // Three auto-width columns, one per button, so each takes only its content width,
                // with 14 units between them.
                buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var voiceCallButton = new SfButton();
                // Only this button also raises a page Clicked handler alongside its bound command.
                voiceCallButton.Clicked += root.VoiceCallSfButton_Clicked;
                voiceCallButton.SetBinding(SfButton.CommandProperty,
                    new Binding("BindingContext.MakeVoiceCallCommand", source: root.Students_ViewedListView));
                voiceCallButton.Style = (Style)FindResource("SwipeTemplateBorderStyle");
                voiceCallButton.Content = new Label
                {
                    Style = (Style)FindResource("SwipeTemplateButtonStyle"),
                    Text = (string)FindResource("PhoneFill")
                };
                // No Grid.SetColumn call, so this button stays in the default column 0.
                buttonsGrid.Children.Add(voiceCallButton);

                var videoCallButton = new SfButton();
                Grid.SetColumn(videoCallButton, 1);
                videoCallButton.SetBinding(SfButton.CommandProperty,
                    new Binding("BindingContext.MakeVideoCallCommand", source: root.Students_ViewedListView));
                videoCallButton.Style = (Style)FindResource("SwipeTemplateBorderStyle");
                videoCallButton.Content = new Label
                {
                    Style = (Style)FindResource("SwipeTemplateButtonStyle"),
                    Text = (string)FindResource("Video")
                };
                buttonsGrid.Children.Add(videoCallButton);

                var settingsButton = new SfButton();
                Grid.SetColumn(settingsButton, 2);
                settingsButton.SetBinding(SfButton.CommandProperty,
                    new Binding("BindingContext.ShowSettingsCommand", source: root.Students_ViewedListView));
                settingsButton.Style = (Style)FindResource("SwipeTemplateBorderStyle");
                settingsButton.Content = new Label
                {
                    Style = (Style)FindResource("SwipeTemplateButtonStyle"),
                    Text = (string)FindResource("Settings")
                };
                buttonsGrid.Children.Add(settingsButton);

                outerGrid.Children.Add(buttonsGrid);
                border.Content = outerGrid;
                return border;
            }

            private object FindResource(string key)
            {
                // Page-level resources take precedence over application-wide ones with the same
                // key; a null Resources skips straight to the fallback.
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value;
                // A key missing from both dictionaries makes this indexer throw, and a value of
                // the wrong type makes the caller's cast throw.
                return Application.Current.Resources[key];
            }
        }
    }
}
