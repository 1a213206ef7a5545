/*
 * Supplies the four paragraph-alignment choices as an observable collection, in the order left,
 * center, right and justify. Each entry pairs an icon glyph string with its display label.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// ViewModel class to show default data sets to our control
    /// </summary>
    internal class DataSourceViewModel
    {
        public DataSourceViewModel()
        {
            //create the observable collection for the datacollection
            this.DataCollection = new ObservableCollection<AlignmentButtonDataSource>
            {
                new AlignmentButtonDataSource { IconText = LeftAlignment, Text = "Align Left" },
                new AlignmentButtonDataSource { IconText = CenterAlignment, Text = "Align Center" },
                new AlignmentButtonDataSource { IconText = RightAlignment, Text = "Align Right" },
                new AlignmentButtonDataSource { IconText = Justify, Text = "Justify" },
            };
        }

        private const string LeftAlignment = "\xE704";

        private const string RightAlignment = "\xE706";

        private const string CenterAlignment = "\xE70C";

        private const string Justify = "\xE701";

        /// <summary>
        /// The public setter lets callers replace the whole list, which the constructor fills with
        /// exactly four entries.
        /// </summary>
        public ObservableCollection<AlignmentButtonDataSource> DataCollection { get; set; }
    }
}
