/*
 * Lets the user write the SMS text of an invitation, keeping it in the shared
 * Constants.TextMessage so a new instance of the page can show it again. The Next handler checks
 * that text exists and, when Constants.First_InvitationType contains "Voice", that
 * Constants.RecordAudioFile is set, before pushing belvoMextionFinalPage.
 */
using TeachersApp.Controls;
using TeachersApp.Converters;
using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.ViewModels;
using TeachersApp.Views;
using Syncfusion.XForms.ComboBox;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Button = Xamarin.Forms.Button;

using System.Linq;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class belvoMextionMsgPage : ContentPage
    {
        
        public belvoMextionMsgPage()
        {
            
            InitializeComponent();
            TitleLabel.Text = "SMS - Message";
            // Restores text kept from an earlier visit to this page.
            if (Constants.TextMessage != "")
            {
                MessageEntry.Text = Constants.TextMessage;
            }

        }

        void OnMessageEntryTextChanged(object sender, EventArgs e)
        {
            // Null text is skipped, so the last stored message stays in Constants.TextMessage.
            if (MessageEntry.Text != null)
            {
                Constants.TextMessage = MessageEntry.Text;
            }
        }


        void OnBackButtonClicked(object sender, EventArgs e)
        {
            // Pushes a new contact book page instead of popping, so the navigation stack grows by
            // one.
            Navigation.PushAsync(new belvoMextionContactBookPage());
        }

        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            // Null and empty text give the same alert; whitespace-only text passes.
            if (MessageEntry.Text == null)
            {
                await DisplayAlert("Alert", "Text Message not found", "OK");
            }
            else if(MessageEntry.Text == "")
            {
                await DisplayAlert("Alert", "Text Message not found", "OK");
            }
           else if(Constants.First_InvitationType.Contains("Voice"))
            {
                // An empty audio path blocks Voice invitations from moving on.
                if(Constants.RecordAudioFile == "")
                {
                    await DisplayAlert("Alert", "Audio file not found", "OK");
                }
                else
                {
                    Constants.TextMessage = MessageEntry.Text;
                    Navigation.PushAsync(new belvoMextionFinalPage());
                }
            }
            else
            {
                Constants.TextMessage = MessageEntry.Text;
                Navigation.PushAsync(new belvoMextionFinalPage());
            }
            
        }

        

        void BackButtonPressed(object sender, EventArgs e)
        {

            // Pops this page with animation, unlike OnBackButtonClicked, which pushes a new page.
            Navigation.PopAsync(true);


        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When safe-area handling is off, the spacer's height is left unchanged.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }



    }
}
