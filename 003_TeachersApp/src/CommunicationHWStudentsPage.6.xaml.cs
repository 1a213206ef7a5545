/*
 * Code-behind for a Xamarin.Forms content page whose layout comes from compiled XAML.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        public CommunicationHWStudentsPage()
        {
            // Builds the XAML layout, and the page's named elements are only set once this runs.
            InitializeComponent();
        }

        private void VoiceCallSfButton_Clicked(object sender, EventArgs e)
        {
        }

    }
}
