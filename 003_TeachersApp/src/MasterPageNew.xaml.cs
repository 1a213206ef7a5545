/*
 * Code behind for the menu page. It exposes the page's list view to other code and fills that list
 * with menu entries only when a user is logged in.
 */
using System.Collections.Generic;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPageNew : ContentPage
    {
        /// <summary>
        /// Exposes the page's listView field to other code.
        /// </summary>
        public ListView ListView { get { return listView; } }

        public MasterPageNew()
        {
            InitializeComponent();
            var masterPageItems = new List<MasterPageItem>();

            // When no user is logged in, the list view gets no items, because the empty list
            // created above is never assigned.
            if(App.IsUserLoggedIn)
            {
                 // Builds six entries, each with a title, an icon file and the page type to open;
                 // four of them point at the same Attendance1PageNew type.
                 masterPageItems = new List<MasterPageItem>
              {
                  new MasterPageItem{Title="Home",IconSource="icon.png",TargetType=typeof(HomePageNew)},
                  new MasterPageItem{Title="Send Invitations",IconSource="invitation.png",TargetType=typeof(Attendance1PageNew)},
                  new MasterPageItem{Title="Outbox", IconSource="outbox.png",TargetType=typeof(Attendance1PageNew)},
                  new MasterPageItem{Title="Sent List", IconSource="sentList.png",TargetType=typeof(Attendance1PageNew)},
                  new MasterPageItem{Title="Settings",IconSource="settings.png",TargetType=typeof(Attendance1PageNew)},
                  new MasterPageItem{Title="Sign Out", IconSource="logout.png",TargetType=typeof(LoginPageNew)}
              };

                listView.ItemsSource = masterPageItems;
            }
        }
    }
}
