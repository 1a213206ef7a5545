namespace Syncfusion.XForms.RichTextEditor
{
    using Syncfusion.XForms.Buttons;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Specifies a collection to hold the toolbar items
    /// </summary>
    internal class SfToolbarItemCollection : ObservableCollection<SfToolbarItem>
    {
        #region Constructor

        /// <summary>
        /// Initializes new instance  of the <see cref="SfToolbarItemCollection"/> class
        /// </summary>
        public SfToolbarItemCollection()
            : base()
        {
        }

        #endregion
    }
}
