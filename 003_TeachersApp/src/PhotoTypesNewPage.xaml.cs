using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoTypesNewPage : ContentPage
    {
        public PhotoTypesNewPage()
        {
            InitializeComponent();
            Constants.PhotoTypeSaved = false;
        }

        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            if (TitleEntry.Text == "")
            {
                await DisplayAlert("", "Title not entered.", "OK");
                return;
            }
            if (SlNoEntry.Text == "")
            {
                await DisplayAlert("", "Sl.No not entered.", "OK");
                return;
            }         
            Models.PhotoTypes phototype = new Models.PhotoTypes();
            phototype.PhotoType = TitleEntry.Text;
            // Convert.ToInt32 needs numeric text; input such as "3a" throws here, before anything
            // is sent.
            phototype.SlNo = Convert.ToInt32(SlNoEntry.Text);
            phototype.OrgId = Constants.UserInfo.SchoolId;
            phototype.CampusId = Constants.UserInfo.CampusId;
            // HideLoading is reached only if the awaited save returns normally.
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            phototype = await App.TodoManager.SavePhotoTypesAsync(phototype);
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            if (phototype.result == "success")
            {
                Constants.PhotoTypeSaved = true;
                await DisplayAlert("", "Photo Type information successfully sent.", "OK");

            }
            else
            {
                // Any result other than "success" is shown to the user as the message.
                await DisplayAlert("", phototype.result, "OK");
            }
            // The page closes after either outcome.
            await Navigation.PopModalAsync();
        }

        async void CloseButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
