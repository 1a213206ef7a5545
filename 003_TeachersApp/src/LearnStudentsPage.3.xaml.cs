using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentsPage : ContentPage
    {
        /// <summary>
        /// Builds the swipe template shown behind a student row: a rounded border holding a
        /// gradient and three round buttons in one row, for voice call, video call and settings.
        /// </summary>
        private object LoadDataTemplate()
        {
            // Only the left corners are rounded (30), which gives a pill edge on the side the row
            // slides away from.
            var root = new Syncfusion.XForms.Border.SfBorder() { BorderColor = (Color)Application.Current.Resources["Transparent"], BorderWidth = 0, Margin = new Thickness(0, 8), CornerRadius = new Thickness(30, 0, 0, 30) };
            // A dynamic resource, so the background follows later changes to "PrimaryColor"; the
            // other lookups read the resource once when the template is built.
            root.SetDynamicResource(Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, "PrimaryColor");
            var gradientview = new Syncfusion.XForms.Graphics.SfGradientView() { Style = (Style)Application.Current.Resources["GradientViewStyle"] };
            var grid = new Grid() { };
            // Added first, so the gradient sits under the button row.
            grid.Children.Add(gradientview);
            var grid2 = new Grid() { Padding = new Thickness(15, 0), ColumnSpacing = 14, VerticalOptions = LayoutOptions.Center, ColumnDefinitions = { new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }, new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }, new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") } }, RowDefinitions = { new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") } } };
            var voiceCallSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["PhoneFill"] } };
            // The voice button also has a Clicked handler, so a tap raises the event and runs the
            // bound command.
            voiceCallSfButton.Clicked += VoiceCallSfButton_Clicked;
            // The source is the list view, so the path reaches the page's binding context rather
            // than the row's item; a command bound to the row would look for it on the student
            // object.
            voiceCallSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.MakeVoiceCallCommand", source: Students_PendingListView));
            grid2.Children.Add(voiceCallSfButton);
            var videoCallSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["Video"] } };
            videoCallSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.MakeVideoCallCommand", source: Students_PendingListView));
            // Children.Add(view, 1, 0) already places the view in column 1, row 0, so the
            // SetColumn and SetRow calls below repeat that placement.
            grid2.Children.Add(videoCallSfButton, 1, 0);
            Grid.SetColumn(videoCallSfButton, 1);
            Grid.SetRow(videoCallSfButton, 0);
            var settingsSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["Settings"] } };
            settingsSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.ShowSettingsCommand", source: Students_PendingListView));
            grid2.Children.Add(settingsSfButton, 2, 0);
            Grid.SetColumn(settingsSfButton, 2);
            Grid.SetRow(settingsSfButton, 0);
            grid.Children.Add(grid2);
            root.Content = grid;
            return root;
        }
    }
}
