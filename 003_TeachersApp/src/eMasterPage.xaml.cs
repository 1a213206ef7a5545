/*
 * Runs the menu-and-detail layout for signed-in users. The constructor wires the menu handler and
 * then picks the first detail page. A student who arrived through a clicked notification with a
 * nonzero category gets the communication page. Everyone else gets the home page. Each menu choice
 * either signs out or pushes a page built from the item's type, then clears the selection and
 * closes the menu.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class eMasterPage : MasterDetailPage
    {
        [Obsolete]
        public eMasterPage()
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            if(Constants.UserInfo.IsStudent)
            {
                // Both conditions must hold, so a clicked notification with NotificationCategoryId
                // 0 still opens the home page.
                if (Constants.IsNotificationClicked & Constants.NotificationCategoryId != 0)
                    NavigateTo(new CommunicationViewPage());
                else
                    NavigateTo(new HomePageNew());
            }
            else
                NavigateTo(new HomePageNew());
        }
        async void dispalert()
        {
            await DisplayAlert("", "enter4", "OK");
        }
        [Obsolete]
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as eMasterPageMenuItem;
            // Clearing SelectedItem below fires this handler again with null, which returns here.
            if (item == null)
                return;
            if (item.Title == "Sign Out")
            {
                App.Current.Properties["IsLoggedIn"] = false;
                App.IsUserLoggedIn = false;
                App.GoToLogin();
            }
            else
            {
                // For example, Id -5 sets CategoryId to 5, and ids of zero or more leave it
                // unchanged.
                if (item.Id < 0)
                {
                    Constants.CategoryId = (Math.Abs(item.Id));
                }
                var page = (Page)System.Activator.CreateInstance(item.TargetType);
                page.Title = item.Title;
                // Every non-sign-out item is pushed, whatever its title.
                Detail.Navigation.PushAsync(page);
            }
            MasterPage.ListView.SelectedItem = null;
            IsPresented = false;
        }

        public void NavigateTo(ContentPage TargetPage)
        {
            // Wraps the target in a new NavigationPage and replaces Detail, which discards any
            // earlier detail stack.
            Detail = new NavigationPage(TargetPage)
            {
                BarBackgroundColor = Color.FromHex("#f54e5e")
            };
            this.Title = TargetPage.Title;
            IsPresented = false;
        }

        public void NavigateTo(TabbedPage TargetPage)
        {
            Detail = TargetPage;
            this.Title = TargetPage.Title;
            IsPresented = false;
        }
    }
}
