using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Detail
{
    [Preserve (AllMembers = true)]
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Shared by all pages, but the factory runs on each use, so every page gets its own scroll
        /// view.
        /// </summary>
        internal static readonly ControlTemplate ScrollableContentTemplate = new ControlTemplate (() =>
        {
            // The templated page's content is shown here.
            var presenter = new ContentPresenter ();
            var scroll = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = presenter
            };
            return scroll;
        });
    }
}
