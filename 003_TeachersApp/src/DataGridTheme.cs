/*
 * Grid style whose header and selection colors come from application resources. Each override
 * falls back to a built-in color when its key is missing or does not hold a Color. The colors are
 * read on each call, so resource changes apply the next time the grid asks for them.
 */
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;

namespace TeachersApp
{
    public class DataGridTheme : DataGridStyle
    {
        public override Color GetHeaderBackgroundColor()
        {
            return ResourceColor("PrimaryColor", Color.Accent);
        }

        public override Color GetHeaderForegroundColor()
        {
            return ResourceColor("Gray-White", Color.White);
        }

        public override Color GetSelectionBackgroundColor()
        {
            return ResourceColor("PrimaryLight", Color.LightBlue);
        }

        static Color ResourceColor(string key, Color fallback)
        {
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var color) && color is Color)
            {
                return (Color)color;
            }
            return fallback;
        }
    }
}
