// Stand-in for the Syncfusion theme interfaces: a control is told the common theme when the app's resources name a theme for it.
using Xamarin.Forms;

namespace Syncfusion.XForms.Themes
{
    public interface IThemeElement
    {
        void OnControlThemeChanged(string oldTheme, string newTheme);

        void OnCommonThemeChanged(string oldTheme, string newTheme);
    }

    public interface IParentThemeElement : IThemeElement
    {
        ResourceDictionary GetThemeDictionary();
    }

    public static class ThemeElement
    {
        public static void InitializeThemeResources(Element element, string key)
        {
            if (element is IThemeElement themeElement && Application.Current?.Resources?.TryGetValue(key, out var theme) == true)
            {
                themeElement.OnCommonThemeChanged(null, theme?.ToString());
            }
        }
    }
}
