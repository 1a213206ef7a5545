/*
 * Lists the school's videos in a grid, fetched for the current user's school and campus. The "New"
 * toolbar item opens a modal add page, and closing it reloads the list only when the shared
 * PhotoTypeSaved flag was set. A "Play" swipe button opens the row's video path as a URI.
 */
using System;
using System.Collections.Generic;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DevExpress.Mobile.DataGrid;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideosPage : ContentPage
    {
        List<VideoGallery> VideoList;

        public VideosPage()
        {
            InitializeComponent();
            ToolbarItems.Add(new ToolbarItem("New", null, SelectAll, ToolbarItemOrder.Primary, 0));
            GetVideosList();
        }

       
        async void SelectAll()
        {
            var ModelPage = new VideoNewPage();
            // Subscribed before pushing, so the refresh check runs once the modal page closes.
            ModelPage.Disappearing += ModelPage_Disappearing;
            await Navigation.PushModalAsync(ModelPage);
        }

        private void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if(Constants.PhotoTypeSaved==true)
            {
                GetVideosList();
            }
            // Cleared on every close so a later close without saving does not trigger a reload.
            Constants.PhotoTypeSaved = false;
        }

        async void GetVideosList()
        {
            // The overlay blocks the page until the list is fetched and bound to the grid.
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            VideoList = await App.TodoManager.GetVideosListAsync(Constants.UserInfo.SchoolId,Constants.UserInfo.CampusId);
            grid.ItemsSource = VideoList;
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

        }

        private void grid_SwipeButtonClick(object sender, SwipeButtonEventArgs e)
        {
            if (e.ButtonInfo.ButtonName == "Play")
            {
                // The "as" cast yields null for row data that is not a VideoGallery, so those rows
                // open nothing.
                VideoGallery gallery = grid.GetRow(e.RowHandle).DataObject as VideoGallery;

                if (gallery != null)
                {
                    Device.OpenUri(new Uri(gallery.VideoPath));
                }
            }
        }
    }
}
