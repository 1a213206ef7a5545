/*
 * Shows the student photo, name, class and section from Constants.UserInfo in the side menu
 * header, and opens the student profile page when the profile button is clicked.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using TeachersApp.Views;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideMenuHeaderView : ContentView
    {
        public SideMenuHeaderView()
        {
            // Must run first, because it creates StudentPhoto and the labels set below.
            InitializeComponent();
            // Values are copied once here, so later changes to Constants.UserInfo do not refresh
            // the header.
            this.StudentPhoto.Source = Constants.UserInfo.PhotoPath;
            this.StudentLabel.Text = Constants.UserInfo.StudentName;
            this.ClassLabel.Text = Constants.UserInfo.Class;
            this.SectionLabel.Text = Constants.UserInfo.Section;
        }

        void ProfileButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new StudentProfilePage());
        }
    }
}
