using System.Globalization;
using System.Resources;
using Xamarin.Forms;
namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// To get the translated text from resource.
    /// </summary>
    internal static class RTEResources
    {
        /// <summary>
        /// Stays null until InitializeResource runs with a live Application, and every caption then
        /// uses its English fallback.
        /// </summary>
        internal static ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Resolved through DependencyService on every access, so a platform IResource
        /// implementation must be registered or this access throws.
        /// </summary>
        internal static CultureInfo Culture { get { return DependencyService.Get<IResource>().GetCulture(); } }

        /// <summary>
        /// Gets the sfrte_subscriptbutton from resource
        /// </summary>
        internal static string Sfrte_subscriptbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_subscriptbutton")) ? GetString(Culture, "sfrte_subscriptbutton") : "SubScript"; } }

        /// <summary>
        /// Gets the sfrte_superscriptbutton from resource
        /// </summary>
        internal static string Sfrte_superscriptbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_superscriptbutton")) ? GetString(Culture, "sfrte_superscriptbutton") : "SuperScript"; } }

        /// <summary>
        /// Gets the sfrte_boldbutton from resource
        /// </summary>
        internal static string Sfrte_boldbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_boldbutton")) ? GetString(Culture, "sfrte_boldbutton") : "Bold"; } }

        /// <summary>
        /// Gets the sfrte_italicbutton from resource
        /// </summary>
        internal static string Sfrte_italicbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_italicbutton")) ? GetString(Culture, "sfrte_italicbutton") : "Italic"; } }

        /// <summary>
        /// Gets the sfrte_underlinebutton from resource
        /// </summary>
        internal static string Sfrte_underlinebutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_underlinebutton")) ? GetString(Culture, "sfrte_underlinebutton") : "UnderLine"; } }

        /// <summary>
        /// Gets the sfrte_fontcolorbutton from resource
        /// </summary>
        internal static string Sfrte_fontcolorbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_fontcolorbutton")) ? GetString(Culture, "sfrte_fontcolorbutton") : "FontColor"; } }

        /// <summary>
        /// Gets the sfrte_backcolorbutton from resource
        /// </summary>
        internal static string Sfrte_backcolorbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_backcolorbutton")) ? GetString(Culture, "sfrte_backcolorbutton") : "BackgroundColor"; } }

        /// <summary>
        /// Gets the sfrte_fontsizebutton from resource
        /// </summary>
        internal static string Sfrte_fontsizebutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_fontsizebutton")) ? GetString(Culture, "sfrte_fontsizebutton") : "FontSize"; } }

        /// <summary>
        /// Gets the sfrte_fontstylebutton from resource
        /// </summary>
        internal static string Sfrte_fontstylebutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_fontstylebutton")) ? GetString(Culture, "sfrte_fontstylebutton") : "FontStyle"; } }

        /// <summary>
        /// Gets the sfrte_bulletlistbutton from resource
        /// </summary>
        internal static string Sfrte_bulletlistbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_bulletlistbutton")) ? GetString(Culture, "sfrte_bulletlistbutton") : "BulletList"; } }

        /// <summary>
        /// Gets the sfrte_numberlistbutton from resource
        /// </summary>
        internal static string Sfrte_numberlistbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_numberlistbutton")) ? GetString(Culture, "sfrte_numberlistbutton") : "NumberList"; } }

        /// <summary>
        /// Gets the sfrte_alignmentbutton from resource
        /// </summary>
        internal static string Sfrte_alignmentbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_alignmentbutton")) ? GetString(Culture, "sfrte_alignmentbutton") : "Alignment"; } }

        /// <summary>
        /// Gets the sfrte_increaseindentbutton from resource
        /// </summary>
        internal static string Sfrte_increaseindentbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_increaseindentbutton")) ? GetString(Culture, "sfrte_increaseindentbutton") : "IncreaseIndent"; } }

        /// <summary>
        /// Gets the sfrte_decreaseindentbutton from resource
        /// </summary>
        internal static string Sfrte_decreaseindentbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_decreaseindentbutton")) ? GetString(Culture, "sfrte_decreaseindentbutton") : "DecreaseIndent"; } }

        /// <summary>
        /// Gets the sfrte_clearformattbutton from resource
        /// </summary>
        internal static string Sfrte_clearformattbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_clearformattbutton")) ? GetString(Culture, "sfrte_clearformattbutton") : "ClearFormat"; } }

        /// <summary>
        /// Gets the sfrte_hyperlinkbutton from resource
        /// </summary>
        internal static string Sfrte_hyperlinkbutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_hyperlinkbutton")) ? GetString(Culture, "sfrte_hyperlinkbutton") : "Hyperlink"; } }

        /// <summary>
        /// Gets the sfrte_insertimagebutton from resource
        /// </summary>
        internal static string Sfrte_insertimagebutton { get { return !string.IsNullOrEmpty(GetString(Culture, "sfrte_insertimagebutton")) ? GetString(Culture, "sfrte_insertimagebutton") : "InsertImage"; } }

        /// <summary>
        /// Skipped while no Application exists, such as in a designer or before startup, which
        /// leaves ResourceManager unset.
        /// </summary>
        internal static void InitializeResource()
        {
            if (Application.Current != null)
            {
                ResourceManager = RTEResourceManager.Manager;
            }
        }

        /// <summary>
        /// To get text from resource.
        /// </summary>
        /// <param name="text">Text to get translated text from resource</param>
        /// <param name="culture">The culture info to get the resource value</param>
        /// <returns>Returns translated string</returns>
        internal static string GetString(CultureInfo culture, string text)
        {
            // Null from a missing manager and an empty result both make the caller fall back to
            // its English literal.
            var str = string.Empty;
            try
            {
                // A MissingManifestResourceException is swallowed so that an absent resource set
                // degrades to the fallback text instead of throwing from a property getter.
                str = ResourceManager?.GetString(text, culture);
            }
            catch (MissingManifestResourceException)
            {
            }

            return str;
        }
    }
}
