using System.Resources;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// To handle the localization in the Rich text editor control.
    /// </summary>
    internal class RTEResourceManager
    {
        /// <summary>
        /// Assigned by the host; RTEResources copies it only when InitializeResource runs, so
        /// setting it later has no effect until that runs again.
        /// </summary>
        public static ResourceManager Manager { get; set; }
    }
}
