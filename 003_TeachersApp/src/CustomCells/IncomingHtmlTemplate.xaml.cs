/*
 * A list cell whose views come from compiled XAML, with all members kept by the linker through
 * Preserve.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;


namespace TeachersApp.CustomCells
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingHtmlTemplate : ViewCell
    {
        public IncomingHtmlTemplate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Leaves args untouched, so navigation is never cancelled here.
        /// </summary>
        public void WebView_Navigating(object sender, WebNavigatingEventArgs args)
        {

        }
    }
}
