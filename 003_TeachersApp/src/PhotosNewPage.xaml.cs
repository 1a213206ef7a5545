/*
 * Collects up to five picked files into one shared photo record, each stored in the slot that
 * matches the tapped button's caption, and shows each file name in a label. The Next handler then
 * fills in the selected photo type and the user's school and campus, and sends the record through
 * the save manager. It sets a shared flag on success so the calling page can tell a save happened,
 * then closes the modal.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using TeachersApp.Models;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotosNewPage : ContentPage
    {
        /// <summary>
        /// Kept across all button clicks, so each pick adds to the same record. Picking again for a
        /// slot overwrites that slot.
        /// </summary>
        PhotoGallery InsertRecord = new PhotoGallery();

        public PhotosNewPage()
        {
            InitializeComponent();

            // Reset on every open, so the flag only reports a save made from this page instance.
            Constants.PhotoTypeSaved = false;
        }

        //Photo Button clicked.
        async void OnPhoto1ButtonClicked(object sender, EventArgs e)
        {
            // The slot is chosen by the button text, which must be exactly "Photo 1" to "Photo 5".
            // Any other text still opens the picker but stores nothing.
            string PhotoName = (sender as Button).Text;

            try
            {
                FileData Filepath = await CrossFilePicker.Current.PickFile();

                // A null result means the picker was dismissed, so nothing changes.
                if (Filepath != null)
                {
                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);

                    FileMast newFile = new FileMast();
                    newFile.Agent_ID = Constants.UserInfo.Agency_ID;
                    newFile.empId = Constants.UserInfo.Emp_ID;
                    newFile.filedata = Filepath.DataArray;
                    newFile.FileName = Filepath.FileName;
                    newFile.ptype = "";

                    // With no name, the byte count becomes the name. For example, a 2048-byte file
                    // becomes "2048.jpg".
                    if(newFile.FileName == "")
                    {
                        newFile.FileName = Filepath.DataArray.Length.ToString() + ".jpg";
                    }

                    if(PhotoName == "Photo 1")
                    {
                        InsertRecord.filedata = Filepath.DataArray;
                        InsertRecord.FileName = newFile.FileName;

                        Photo1Label.Text = "Photo 1: " + newFile.FileName;
                    }
                    else if (PhotoName == "Photo 2")
                    {
                        InsertRecord.filedata2 = Filepath.DataArray;
                        InsertRecord.FileName2 = newFile.FileName;

                        Photo2Label.Text = "Photo 2: " + newFile.FileName;
                    }
                    else if (PhotoName == "Photo 3")
                    {
                        InsertRecord.filedata3 = Filepath.DataArray;
                        InsertRecord.FileName3 = newFile.FileName;

                        Photo3Label.Text = "Photo 3: " + newFile.FileName;
                    }
                    else if (PhotoName == "Photo 4")
                    {
                        InsertRecord.filedata4 = Filepath.DataArray;
                        InsertRecord.FileName4 = newFile.FileName;

                        Photo4Label.Text = "Photo 4: " + newFile.FileName;
                    }
                    else if (PhotoName == "Photo 5")
                    {
                        InsertRecord.filedata5 = Filepath.DataArray;
                        InsertRecord.FileName5 = newFile.FileName;

                        Photo5Label.Text = "Photo 5: " + newFile.FileName;
                    }

                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        //Upload the Photos.
        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            // The selected photo type and user info must already be set, because this handler has
            // no try block.
            InsertRecord.PhotoTypeId = Constants.SelPhotoTypeRecord.PhotoTypeId;
            InsertRecord.PhotoCaption = "";
            InsertRecord.Path_Large = "";
            InsertRecord.Path_Small = "";
            InsertRecord.SlNo = 1;
            InsertRecord.OrgId = Constants.UserInfo.SchoolId;
            InsertRecord.CampusId = Constants.UserInfo.CampusId;

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);

            // The returned record replaces the local one, and its result text decides the message
            // shown.
            InsertRecord = await App.TodoManager.SavePhotosAsync(InsertRecord);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if (InsertRecord.result == "success")
            {
                Constants.PhotoTypeSaved = true;
                await DisplayAlert("", "Photos information successfully uploaded.", "OK");
            }
            else
            {
                await DisplayAlert("", InsertRecord.result, "OK");
            }

            // Closes the page whether or not the save succeeded.
            await Navigation.PopModalAsync();
        }

        //Close button click.
        async void CloseButton_Clicked(object sender, EventArgs e)
        {
            // Closes without saving, so the saved flag stays false unless Next succeeded first.
            await Navigation.PopModalAsync();
        }
    }
}
