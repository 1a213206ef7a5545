/*
 * Hosts the app Shell and offers a command that navigates to the leave-application route, then
 * closes the flyout.
 */
using System;



using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainShellPage : Shell
    {
        /// <summary>
        /// Each read builds a new Command wrapping the async navigation.
        /// </summary>
        public ICommand ApplyLeavePageCommand =>
         new Command(async () => { await NavigateToApplyLeavePageAsync(); });

        public MainShellPage()
        {
            InitializeComponent();          
        }

        private async Task NavigateToApplyLeavePageAsync()
        {
            await Shell.Current.GoToAsync($"applyLeavePage");
            // Runs only after GoToAsync completes.
            Shell.Current.FlyoutIsPresented = false;
        }

        private void Shell_Navigating(object sender, ShellNavigatingEventArgs e)
        {
        }
    }
}
