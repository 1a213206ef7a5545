/*
 * Shows the current user's school and campus photo types in a grid, opens a modal form for adding
 * one, and opens the photos page for a chosen type. The list reloads after the modal closes only
 * if a shared Constants flag reports a save, and the flag is then cleared. A chosen row is handed
 * on through Constants rather than through the next page's constructor.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PhotoTypesPage : ContentPage
    {
        List<PhotoTypes> PhotoTypesList;

        public PhotoTypesPage()
        {
            InitializeComponent();
              // The "New" toolbar item runs SelectAll, which opens the add form.
              ToolbarItems.Add(new ToolbarItem("New", null, SelectAll, ToolbarItemOrder.Primary, 0));

            GetPhotoTypesList();
        }

        private async void SelectAll()
        {
            var modelPage = new PhotoTypesNewPage();
            // Subscribing before the push means the reload check runs when the modal closes.
            modelPage.Disappearing += ModelPage_Disappearing;
            await Navigation.PushModalAsync(modelPage);
        }
        
        private void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if (Constants.PhotoTypeSaved)
            {
                GetPhotoTypesList();
            }

            // Clearing the flag stops a later close without a save from reloading the list.
            Constants.PhotoTypeSaved = false;
        }

        private async void GetPhotoTypesList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            PhotoTypesList = await App.TodoManager.GetPhotoTypesListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId);
            // Assigning the fetched list replaces the grid's rows.
            grid.ItemsSource = PhotoTypesList;
            UserDialogs.Instance.HideLoading();
        }

        void SearchEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        void OnPhotosButtonClicked(object sender, EventArgs e)
        {
            // The button's binding context is the grid cell, and the cell's Source is that row's
            // PhotoTypes record.
            var cellData = (sender as Button).BindingContext as DevExpress.Mobile.DataGrid.CellData;
            var PhotoTypesRec = cellData.Source as PhotoTypes;
            if (PhotoTypesRec != null)
            {
                Constants.SelPhotoTypeRecord = PhotoTypesRec;
                ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
            }
        }

        void OnBackButtonClicked(object sender, EventArgs e)

        {
           
        }

        void OnNextButtonClicked(object sender, EventArgs e)
        {
          
        }

    }
}
