/*
 * Code-behind for a messaging page that takes its bindings from a view model exposed by App, hides
 * the navigation bar, and on iOS enlarges the top spacing. The grouped message list gets date
 * headers built in code, which look up their font and converter first in the page's resources and
 * then in the application's. Each button handler hands its click straight to a view model method.
 */
using System;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class CommunicationHWStatusPage : ContentPage
    {
        public CommunicationHWStatusPage()
        {
            InitializeComponent();
            BindingContext = App.CommunicationHWStatusPageViewModel;
            NavigationPage.SetHasNavigationBar(this, false);
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only iOS gets the taller spacer and the 28-unit top margin; other platforms keep
                // the values set in XAML.
                iOSSafeArea.Height = 95;
                ActionBarContent.Margin = new Thickness(0, 28, 0, 0);
            }
            // The template calls this factory once per group, so each header gets its own Label.
            MessagesListView.GroupHeaderTemplate = new DataTemplate(CreateDateGroupHeader);
        }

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
            // Binds to the group's Key; if the converter key is not found, the binding has no
            // converter and shows the Key's default text.
            label.SetBinding(Label.TextProperty, new Binding("Key", converter: FindResource("DateTimeToStringConverter") as IValueConverter));
            // A dynamic resource, so the color follows later changes to "Gray-700".
            label.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            return label;
        }

        private object FindResource(string key)
        {
            // Page resources win over application resources for the same key; null comes back when
            // neither has it, and the callers' 'as' casts then give null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private void OnBackClicked(object sender, EventArgs e)
        {
            App.CommunicationHWStatusPageViewModel.OnBackCommand();
        }
        private void OnCameraClicked(object sender, EventArgs e)
        {
            App.CommunicationHWStatusPageViewModel.OnCameraCommand();
        }
        private void OnPhotosClicked(object sender, EventArgs e)
        {
            App.CommunicationHWStatusPageViewModel.OnPhotosCommand();
        }
        private void OnAttachClicked(object sender, EventArgs e)
        {
            App.CommunicationHWStatusPageViewModel.OnAttachCommand();
        }

        private void OnCamClicked(object sender, EventArgs e)
        {
            // One button does two jobs: while IsNext is true it advances, otherwise it runs the
            // camera command.
            if (App.CommunicationHWStatusPageViewModel.IsNext)
                App.CommunicationHWStatusPageViewModel.OnNextCommand();
            else
                App.CommunicationHWStatusPageViewModel.OnCamCommand();
        }
    }
}
