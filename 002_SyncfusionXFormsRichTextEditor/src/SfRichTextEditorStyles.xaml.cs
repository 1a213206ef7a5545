using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Syncfusion rich text editor default styles.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SfRichTextEditorStyles : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SfRichTextEditorStyles"/> class.
        /// </summary>
        public SfRichTextEditorStyles()
        {
            // Loads the style. Its colours come from DynamicResource keys, so they follow later
            // changes to those resources.
            InitializeComponent();
        }
    }
}
