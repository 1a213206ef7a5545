/*
 * Shows a team list page and tracks which member is selected, defaulting to the first list item.
 * The Next button opens the home page that needs no sign-in. The Skip button stores the selected
 * member in Constants.aboutUs and opens a template host page titled with that member's name.
 */
using System;
using TeachersApp.AppLayout.Models;
using TeachersApp.AppLayout.Views;
using TeachersApp.Models.About;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.AboutUs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class AboutUsWithScrollPage : ContentPage
    {
        /// <summary>
        /// Null until the list yields a first item or a tap.
        /// </summary>
        AboutUsModel SelItem;

        public AboutUsWithScrollPage()
        {
            InitializeComponent();
            // Any other ItemsSource type leaves SelItem null.
            if (OurTeam.ItemsSource is System.Collections.ObjectModel.ObservableCollection<AboutUsModel> ObservableData)
            {
                if (ObservableData.Count > 0)
                {
                    SelItem = ObservableData[0];
                }
            }

            // When the configured id matches, both buttons take alternative styles looked up by
            // resource key.
            if (Constants.SchoolOrgId == 39)
            {
                NextButtonText.SetDynamicResource(VisualElement.StyleProperty, "SfButtonStyle_SOLROTIA");
                SkipButton.SetDynamicResource(VisualElement.StyleProperty, "SfButtonStyleMore_SOLROTIA");
            }
        }

        private void NextButtonText_Clicked(object sender, EventArgs e)
        {
            var Data = new Template
            {
                Name = Constants.SchoolName,
                PageName = "AppLayout.Views.HomePage"
            };
            App.CurrentApp.MainPage.Navigation.PushAsync(new HomePageNoSignInPage());
        }

        void SkipButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // With no selection, the click does nothing.
            if (SelItem != null)
            {
                // Store the selection in shared static state before navigating.
                Constants.aboutUs = SelItem;
                Template Data = new Template
                {
                    Name = Constants.aboutUs.EmployeeName,
                    PageName = "Views.Detail.ArticleDetailPage",
                };
                Application.Current.MainPage.Navigation.PushAsync(new TemplateHostPage(Data));
            }
        }

        void OurTeam_ItemTapped(System.Object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (e.ItemData != null)
            {
                // The as-cast yields null for non-AboutUsModel items, which disables Skip.
                SelItem = e.ItemData as AboutUsModel;
                var x = (e.ItemData as AboutUsModel).FullDescription;
            }
        }
    }
}
