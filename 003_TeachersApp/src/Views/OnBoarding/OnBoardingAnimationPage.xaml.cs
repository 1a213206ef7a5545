/*
 * Onboarding page that starts loading about-us data into shared Constants when it is built, but
 * only when SchoolOrgId is 39. On each size change it sets the safe-area row height when the page
 * is in portrait and collapses it in landscape. The skip button clears the main-load flag and
 * pushes the login page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models.OnBoarding;
using TeachersApp.ViewModels.OnBoarding;

namespace TeachersApp.Views.OnBoarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnBoardingAnimationPage : ContentPage
    {
        /// <summary>
        /// Last size handled by OnSizeAllocated; starting at 0 makes the first real allocation
        /// count as a change.
        /// </summary>
        double width = 0;
        double height = 0;

        public OnBoardingAnimationPage ()
        {
            InitializeComponent ();
            // Not awaited, so the constructor returns before AboutUsList is filled.
            GetAboutList();
        }
        public async void GetAboutList()
        {
            if (Constants.SchoolOrgId == 39)
            {
                Constants.AboutUsList = await App.TodoManager.GetAboutUsListAsync(Constants.SchoolOrgId, "a");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "Android")
            {
                if (AppSettings.Instance.IsSafeAreaEnabled)
                {
                    // OnSizeAllocated can fire repeatedly with the same size; this skips redundant
                    // height updates.
                    if (width != this.width || height != this.height)
                    {
                        double gridHeight = AppSettings.Instance.SafeAreaHeight;
                        this.width = width;
                        this.height = height;
                        // Portrait means width < height: at 375x812 the row gets SafeAreaHeight,
                        // while at 812x375 it collapses to 0.
                        if (width < height)
                        {
                            iOSSafeArea.Height = gridHeight;
                        }
                        else
                        {
                            iOSSafeArea.Height = 0;
                        }
                    }
                }
            }
        }

        private void SkipButton_Clicked(object sender, EventArgs e)
        {
            Constants.IsMainLoad = false;
            // Pushed onto the current main page's navigation stack without awaiting.
            Application.Current.MainPage.Navigation.PushAsync(new LoginPageNew());
        }

        private void NextButtonText_Clicked(object sender, EventArgs e)
        {
           
        }
    }
}
