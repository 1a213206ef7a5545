/*
 * Runs a modal page where the user enters a YouTube short link, sees its thumbnail as they type,
 * and on confirmation stores a video record in the shared Constants before closing. The
 * constructor clears Constants.PhotoTypeSaved, and only a validated Next sets it true. Both
 * buttons are wired through tap gestures, and both pop the modal.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using TeachersApp.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Syncfusion.SfBusyIndicator.XForms;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoNewPage : ContentPage
    {
        public VideoNewPage()
        {
            InitializeComponent();
            // Cleared first, so closing without a valid URL leaves the flag false.
            Constants.PhotoTypeSaved = false;

            var nextButtonTapped = new TapGestureRecognizer();
            nextButtonTapped.Tapped += (s, e) =>
            {
                CloseButton_Clicked();
            };
            CloseButton.GestureRecognizers.Add(nextButtonTapped);


            Xamarin.Forms.TapGestureRecognizer gesture15 = new TapGestureRecognizer();
            gesture15.Tapped += (s, e) =>
            {
                OnNextButtonClicked();

            };
            NextButton.GestureRecognizers.Add(gesture15);

        }

        async void OnNextButtonClicked()
        {
            if (string.IsNullOrEmpty(IdEntry.Text))
            {
                await DisplayAlert("", "Video Id not entered.", "OK");
                return;
            }

            // Only links containing the youtu.be short prefix pass, so a full youtube.com watch
            // URL is rejected.
            if (!IdEntry.Text.Contains("https://youtu.be/"))
            {
                await DisplayAlert("", "Enter valid youtube url", "OK");
                return;
            }

            Constants.VideoRecord = new eCommunications_Trans();
            Constants.VideoRecord.content_url = IdEntry.Text;
            Constants.VideoRecord.content_type = "video";
            // Set only after the record is filled, marking that this modal produced a video.
            Constants.PhotoTypeSaved = true;

            await Navigation.PopModalAsync();
        }

        async void CloseButton_Clicked()
        {
             await Navigation.PopModalAsync();
        }

        private void IdEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IdEntry.Text.Contains("https://youtu.be/"))
            {
                var url = "http://img.youtube.com/vi/" + IdEntry.Text.Replace("https://youtu.be/", "") + "/mqdefault.jpg";
                ImageCtrl.Source = url;
            }
        }
    }
}
