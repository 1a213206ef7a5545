/*
 * Binds the page to the category view model held by CategoryDataService.Instance and empties two
 * of its collections for one school org id. Selecting a tile opens a detail template page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.ViewModels.Catalog;
using Syncfusion.XForms.Buttons;
using TeachersApp.AppLayout.Models;
using TeachersApp.AppLayout.Views;
using TeachersApp.Models;
using TeachersApp.DataService;
using Syncfusion.ListView.XForms;

namespace TeachersApp.Views.PhotoGallery
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Gallery2019Page : ContentPage
    {
        public Gallery2019Page()
        {
            InitializeComponent();
            var viewModel = CategoryDataService.Instance.CategoryPageViewModel;
            // For org id 70, Gallery2018 and Categories are replaced with new empty collections on
            // the shared instance, so anything else holding that view model sees them empty too.
            if (Constants.SchoolOrgId == 70)
            {
                viewModel.Gallery2018 = new System.Collections.ObjectModel.ObservableCollection<Category>();
                viewModel.Categories = new System.Collections.ObjectModel.ObservableCollection<Category>();
            }
            BindingContext = viewModel;
        }

        private void CategoryTile_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Every selection builds the same template, whichever tile was picked, and the
            // navigation push is not awaited.
            var template = new Template("Photo Gallery", "Description", "Views.Detail.DetailPage", true, "", false);
            App.CurrentApp.MainPage.Navigation.PushAsync(new TemplateHostPage(template));
        }
    }
}
