namespace Syncfusion.XForms.RichTextEditor
{
    using Syncfusion.SfPicker.XForms;

    /// <summary>
    /// Toolbar item that hosts a picker; the picker exists as soon as the item is built.
    /// </summary>
    internal class PickerExt : SfToolbarItem
    {
        #region Internal Properties

        /// <summary>
        /// Gets or sets the SfPicker instance.
        /// </summary>
        internal SfPicker Picker { get; set; }
        #endregion

        #region Internal Constructor

        /// <summary>
        /// Initialzies new instance for <see cref="PickerExt"/> class.
        /// </summary>
        internal PickerExt(SfRichTextEditor editor) : base(editor)
        {
            Picker = new SfPicker();
        }
        #endregion
    }
}
