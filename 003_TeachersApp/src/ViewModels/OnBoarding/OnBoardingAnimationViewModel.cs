/*
 * Drives the walkthrough carousel, which holds one Boarding built from the school name and the
 * "Description" resource. Setting SelectedIndex always refreshes the button text. Skip jumps to
 * the last item. Next advances, and on the last item clears Constants.IsMainLoad and pushes the
 * login page.
 */
using System.Collections.ObjectModel;
using TeachersApp.Models.OnBoarding;
using TeachersApp.Views.OnBoarding;
using Xamarin.Forms;

namespace TeachersApp.ViewModels.OnBoarding
{
    public class OnBoardingAnimationViewModel : BaseViewModel
    {
        int selectedIndex;
        string nextButtonText = "Next";

        public OnBoardingAnimationViewModel()
        {
            Application.Current.Resources.TryGetValue("Description", out var description);
            var boarding = new Boarding
            {
                HeaderTop = Constants.SchoolName,
                Content = description as string
            };
            // The rotator page is bound to the same Boarding that it displays.
            boarding.RotatorItem = new WalkthroughItemPage { BindingContext = boarding };
            Boardings = new ObservableCollection<Boarding> { boarding };
            // With one item, Count - 1 is 0, so the button reads "Sign In" from the start.
            UpdateNextButtonText();

            SkipCommand = new Command(() => SelectedIndex = Boardings.Count - 1);
            NextCommand = new Command(async () =>
            {
                // With the single item, index 0 is not below 0, so the first Next goes straight to
                // the login page.
                if (SelectedIndex < Boardings.Count - 1)
                {
                    SelectedIndex++;
                    return;
                }
                Constants.IsMainLoad = false;
                await Application.Current.MainPage.Navigation.PushAsync(new LoginPageNew());
            });
        }

        public ObservableCollection<Boarding> Boardings { get; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                RaisePropertyChanged();
                UpdateNextButtonText();
            }
        }

        public string NextButtonText
        {
            get { return nextButtonText; }
            set { nextButtonText = value; RaisePropertyChanged(); }
        }

        public Command SkipCommand { get; }

        public Command NextCommand { get; }

        void UpdateNextButtonText()
        {
            // Any index at or past the last item counts as last.
            NextButtonText = SelectedIndex >= Boardings.Count - 1 ? "Sign In" : "Next";
        }
    }
}
