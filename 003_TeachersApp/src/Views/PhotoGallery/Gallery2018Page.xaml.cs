/*
 * Builds a photo gallery page bound to the category view model held by CategoryDataService,
 * emptying its gallery and category lists when SchoolOrgId is 70, and opens a detail template page
 * when a tile is selected.
 */
using TeachersApp.DataService;
using TeachersApp.Models;
using TeachersApp.ViewModels.Catalog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.PhotoGallery
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Gallery2018Page : ContentPage
    {
        public Gallery2018Page()
        {
            InitializeComponent();
            var viewmodel = CategoryDataService.Instance.CategoryPageViewModel;
            if(Constants.SchoolOrgId==70)
            {
                // Replaces both collections with new empty ones before binding.
                viewmodel.Gallery2018 = new System.Collections.ObjectModel.ObservableCollection<Category>();
                viewmodel.Categories =new System.Collections.ObjectModel.ObservableCollection<Category>();
            }    
            
            // Assigned after the reset, so bindings see the emptied lists.
            BindingContext = viewmodel;
        }

        private void CategoryTile_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Every selection opens this same template; nothing from e is read.
            TeachersApp.AppLayout.Models.Template template = new AppLayout.Models.Template("Photo Gallery",
                "Description",
                "Views.Detail.DetailPage", true, "",false);

            App.CurrentApp.MainPage.Navigation.PushAsync(new AppLayout.Views.TemplateHostPage(template));
        }
    }
}
