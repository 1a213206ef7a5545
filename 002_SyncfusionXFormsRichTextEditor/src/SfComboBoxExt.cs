namespace Syncfusion.XForms.RichTextEditor
{
    using Syncfusion.XForms.ComboBox;
    using Xamarin.Forms;

    /// <summary>
    /// Toolbar item that hosts a drop-down list, with 5 units of horizontal margin on each side.
    /// </summary>
    internal class SfComboBoxExt : SfToolbarItem
    {
        #region Internal Constructor

        /// <summary>
        /// Initialzies new instance for <see cref="SfComboBoxExt"/> class.
        /// </summary>
        internal SfComboBoxExt(SfRichTextEditor editor) : base(editor)
        {
            this.ComboBox = new SfComboBox()
            {
                Margin = new Thickness(5, 0, 5, 0)
            };
        }
        #endregion

        #region Inernal Property

        /// <summary>
        /// Gets or Sets combobox instance of SfCompoboxExt
        /// </summary>
        internal SfComboBox Combobox
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the combobox instance through the <see cref="Combobox"/> property.
        /// </summary>
        internal SfComboBox ComboBox
        {
            get
            {
                return Combobox;
            }
            set
            {
                Combobox = value;
            }
        }
        #endregion
    }
}
