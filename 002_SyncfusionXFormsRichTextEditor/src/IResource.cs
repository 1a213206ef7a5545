using System.Globalization;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Platform service that tells the culture of the device, resolved through DependencyService.
    /// </summary>
    public interface IResource
    {
        CultureInfo GetCulture();
    }
}
