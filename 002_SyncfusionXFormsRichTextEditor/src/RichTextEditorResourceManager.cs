namespace Syncfusion.XForms.RichTextEditor
{
    using System.Resources;
    using System.Threading;
    using Xamarin.Forms;
    /// <summary>
    /// Resource manager class to handle multi language option in plaform images.
    /// </summary>
    public class RichTextEditorResourceManager
    {
        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        public static ResourceManager Manager { get; set; }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Select { get { return !string.IsNullOrEmpty(GetString(Culture, "Select")) ? GetString(Culture, "Select") : "SELECT"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Cancel { get { return !string.IsNullOrEmpty(GetString(Culture, "Cancel")) ? GetString(Culture, "Cancel") : "CANCEL"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string FontSizeTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "FontSizeTitle")) ? GetString(Culture, "FontSizeTitle") : "FONT SIZE"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string FontFormatTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "FontFormatTitle")) ? GetString(Culture, "FontFormatTitle") : "FONT FORMAT"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string EditInsertLinkTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "EditInsertLinkTitle")) ? GetString(Culture, "EditInsertLinkTitle") : "Edit Link"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Update { get { return !string.IsNullOrEmpty(GetString(Culture, "Update")) ? GetString(Culture, "Update") : "UPDATE"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string InsertLinkTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "InsertLinkTitle")) ? GetString(Culture, "InsertLinkTitle") : "Insert Link"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Insert { get { return !string.IsNullOrEmpty(GetString(Culture, "Insert")) ? GetString(Culture, "Insert") : "INSERT"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string URLTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "URLTitle")) ? GetString(Culture, "URLTitle") : "URL"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string DisplayTextTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "DisplayTextTitle")) ? GetString(Culture, "DisplayTextTitle") : "Display Text"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string URLPlaceHolder { get { return !string.IsNullOrEmpty(GetString(Culture, "URLPlaceHolder")) ? GetString(Culture, "URLPlaceHolder") : "http://www.example.com"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string DisplayTextPlaceHolder { get { return !string.IsNullOrEmpty(GetString(Culture, "DisplayTextPlaceHolder")) ? GetString(Culture, "DisplayTextPlaceHolder") : "Enter the text to display"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string FontFamilyTitle { get { return !string.IsNullOrEmpty(GetString(Culture, "FontFamilyTitle")) ? GetString(Culture, "FontFamilyTitle") : "FONT"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string RobotoFont { get { return !string.IsNullOrEmpty(GetString(Culture, "RobotoFont")) ? GetString(Culture, "RobotoFont") : "Roboto"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string TimesNewRomanFont { get { return !string.IsNullOrEmpty(GetString(Culture, "TimesNewRomanFont")) ? GetString(Culture, "TimesNewRomanFont") : "Times New Roman"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Heading1 { get { return !string.IsNullOrEmpty(GetString(Culture, "Heading1")) ? GetString(Culture, "Heading1") : "Heading 1"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Heading2 { get { return !string.IsNullOrEmpty(GetString(Culture, "Heading2")) ? GetString(Culture, "Heading2") : "Heading 2"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Heading3 { get { return !string.IsNullOrEmpty(GetString(Culture, "Heading3")) ? GetString(Culture, "Heading3") : "Heading 3"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Heading4 { get { return !string.IsNullOrEmpty(GetString(Culture, "Heading4")) ? GetString(Culture, "Heading4") : "Heading 4"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Code { get { return !string.IsNullOrEmpty(GetString(Culture, "Code")) ? GetString(Culture, "Code") : "Code"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Quotation { get { return !string.IsNullOrEmpty(GetString(Culture, "Quotation")) ? GetString(Culture, "Quotation") : "Quotation"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string Paragraph { get { return !string.IsNullOrEmpty(GetString(Culture, "Paragraph")) ? GetString(Culture, "Paragraph") : "Paragraph"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string URLTextEntry { get { return !string.IsNullOrEmpty(GetString(Culture, "URLTextEntry")) ? GetString(Culture, "URLTextEntry") : "URLTextEntry"; } }

        /// <summary>
        /// Gets the some text.
        /// </summary>
        internal static string DisplayTextEntry { get { return !string.IsNullOrEmpty(GetString(Culture, "DisplayTextEntry")) ? GetString(Culture, "DisplayTextEntry") : "DisplayTextEntry"; } }

        #region Internel Properties

        /// <summary>
        /// Gets an instance of <see cref="System.Globalization.CultureInfo"/> that represents the culture for the current thread
        /// </summary>
        private static System.Globalization.CultureInfo Culture
        {
            // Read on every access, so a caption follows the current thread's UI culture at the
            // moment it is fetched rather than the culture when the class was first used.
            get
            {
                // Each caption property calls GetString twice with this culture; if the thread's
                // UI culture changes between the two calls, the check and the returned value can
                // come from different cultures.
                return Thread.CurrentThread.CurrentUICulture;
            }
        }

        #endregion Internel Properties
        #region internal methods

        /// <summary>
        /// To get text from resource.
        /// </summary>
        /// <param name="text">Text to get translated text from resource</param>
        /// <param name="culture">The culture info to get the resource value</param>
        /// <returns>Returns translated string</returns>
        internal static string GetString(System.Globalization.CultureInfo culture, string text)
        {
            // The empty default only shows when the lookup throws; when Manager is null, the
            // null-conditional call leaves str as null, so callers must treat null and empty
            // alike.
            var str = string.Empty;
            // A missing neutral resource set makes ResourceManager throw
            // MissingManifestResourceException; swallowing it returns an empty string so the
            // caption's English fallback is used instead of failing.
            try
            {
                // ResourceManager falls back through parent cultures to the neutral resources, so
                // a culture such as fr-CA can resolve to fr entries before the English literal is
                // ever reached.
                str = Manager?.GetString(text, culture);
            }
            catch (MissingManifestResourceException)
            {
            }

            // Null or empty here makes every caption property choose its hard-coded English text,
            // so a key absent from all resource files still shows something readable.
            return str;
        }

        #endregion
    }
}
