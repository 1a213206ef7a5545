/*
 * Runs the menu-and-detail layout shown to visitors who have not signed in. The constructor wires
 * the menu list's selection handler and then pushes the no-sign-in home page onto the detail area.
 * A menu choice does one of three things. It signs out through App, or it stores a category id and
 * page key in Constants and then pushes a page built from the item's type, or it opens an external
 * link. Every handled choice ends by clearing the highlight and closing the menu.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class eMasterNoSignInPage : MasterDetailPage
    {
        [Obsolete]
        public eMasterNoSignInPage()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, which is where the XAML-generated MasterPage
            // field gets its value.
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            NavigateTo(new HomePageNoSignInPage());
        }
        async void dispalert()
        {
            await DisplayAlert("", "enter4","OK");
        }
        [Obsolete]
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as eMasterPageMenuItem;
            // Clearing SelectedItem at the end of this handler raises ItemSelected again with a
            // null item, and this return ends that second call.
            if (item == null)
                return;
            if(item.Title== "Sign Out")
            {
                App.Current.Properties["IsLoggedIn"] = false;
                App.IsUserLoggedIn = false;
                App.GoToLogin();
            }
            else
            {
                // A negative Id is stored as its absolute value, so an item with Id -3 sets
                // CategoryId to 3; ids of zero or more leave CategoryId as it was.
                if (item.Id < 0)
                {
                    Constants.CategoryId = (Math.Abs(item.Id));
                }
                // Titles not matched here leave the previous NoSignInPage key in place.
                if (item.Title == "Book List")
                {
                    Constants.NoSignInPage = "BookList";
                }
                else if (item.Title == "Syllabus")
                {
                    Constants.NoSignInPage = "Syllabus";
                }
                else if (item.Title == "News & Events")
                {
                    Constants.NoSignInPage = "NewsEvents";
                }
                else if (item.Title == "Feed Back")
                {
                    Constants.NoSignInPage = "FeedBack";
                }

                // TargetType must have a public parameterless constructor and derive from Page, or
                // this line throws.
                var page = (Page)System.Activator.CreateInstance(item.TargetType);
                page.Title = item.Title;
                // Only these four titles are pushed, so any other title just closes the menu.
                if (item.Title == "Book List")
                    Detail.Navigation.PushAsync(page);
                else if (item.Title == "Syllabus")
                    Detail.Navigation.PushAsync(page);
                else if (item.Title == "News & Events")
                    Detail.Navigation.PushAsync(page);
                else if (item.Title == "Feed Back")
                    Detail.Navigation.PushAsync(page);
                else if (item.Title == "Website")
                {
                    Device.OpenUri(new System.Uri("http://www.institute.example"));
                }
                else if (item.Title == "Video Gallery")
                {
                    Device.OpenUri(new System.Uri("https://www.youtube.com/channel/example-channel"));
                }
            }
            MasterPage.ListView.SelectedItem = null;
            IsPresented = false;
        }

        /// <summary>
        /// Pushes onto the current detail's navigation stack instead of replacing Detail.
        /// </summary>
        public void NavigateTo(ContentPage TargetPage)
        {
            Detail.Navigation.PushAsync(TargetPage);
            this.Title = TargetPage.Title;

            IsPresented = false;
        }

        /// <summary>
        /// A tabbed page replaces the whole detail area rather than being pushed.
        /// </summary>
        public void NavigateTo(TabbedPage TargetPage)
        {
            Detail = TargetPage;
            this.Title = TargetPage.Title;
            IsPresented = false;
        }
    }
}
