/*
 * Shows absence records in a data grid bound to the shared Constants.AbsentList, sets the title on
 * construction, pops the page on back, and sizes a spacer to the safe-area height when that
 * setting is on.
 */
using System;
using System.Net.Http;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfDataGrid.XForms;
using FFImageLoading.Forms;
using Acr.UserDialogs;

using Newtonsoft.Json;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAbsentsPage : ContentPage
    {
        public StudentAbsentsPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Attendance";
            // Must follow InitializeComponent, because grid and TitleLabel exist only once the
            // XAML has loaded.
            Fill_Absents();         
        }

        void Fill_Absents()
        {          
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            grid.ItemsSource= Constants.AbsentList;
            UserDialogs.Instance.HideLoading();      
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                // When the setting is off, the spacer keeps whatever height the XAML gives it.
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
