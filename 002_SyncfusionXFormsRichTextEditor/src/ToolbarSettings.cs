/*
 * Holds toolbar colours as bindable properties, each with its own default and none with a change
 * callback. Both background colours start as #FAFAFA but are separate properties. The text colour
 * #DE333333 is ARGB: alpha DE is 222 of 255, about 87% opacity, over dark gray 0x33 (51). Borders
 * default to black at 12% opacity, and the popup border defaults to Color.Default.
 */
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Colours of the toolbar of a <see cref="SfRichTextEditor"/>.
    /// </summary>
    public class ToolbarSettings : Element
    {
        public static readonly BindableProperty ToolbarBackgroundColorProperty = BindableProperty.Create(nameof(ToolbarBackgroundColor), typeof(Color), typeof(ToolbarSettings), Color.FromHex("#FAFAFA"));

        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(ToolbarSettings), Color.FromHex("#FAFAFA"));

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ToolbarSettings), Color.FromHex("#DE333333"));

        /// <summary>
        /// FromRgb takes ints from 0 to 255, so 227, 227, 227 is a light gray.
        /// </summary>
        public static readonly BindableProperty ButtonToggleColorProperty = BindableProperty.Create(nameof(ButtonToggleColor), typeof(Color), typeof(ToolbarSettings), Color.FromRgb(227, 227, 227));

        public static readonly BindableProperty ColorButtonSelectionColorProperty = BindableProperty.Create(nameof(ColorButtonSelectionColor), typeof(Color), typeof(ToolbarSettings), Color.FromHex("#046EE4"));

        /// <summary>
        /// Because 0.12 is a double, FromRgba reads all four values on the 0 to 1 scale: black at
        /// 12% opacity. No property wraps this field, so it is read and written through GetValue
        /// and SetValue.
        /// </summary>
        public static readonly BindableProperty ToolbarBorderColorProperty = BindableProperty.Create("ToolbarBorderColor", typeof(Color), typeof(ToolbarSettings), Color.FromRgba(0, 0, 0, 0.12));

        public static readonly BindableProperty ToolbarLineSeparatorColorProperty = BindableProperty.Create(nameof(ToolbarLineSeparatorColor), typeof(Color), typeof(ToolbarSettings), Color.LightGray);

        /// <summary>
        /// Color.Default is the Forms value meaning no specific colour.
        /// </summary>
        public static readonly BindableProperty PopupBorderColorProperty = BindableProperty.Create(nameof(PopupBorderColor), typeof(Color), typeof(ToolbarSettings), Color.Default);

        public Color ToolbarBackgroundColor
        {
            get { return (Color)GetValue(ToolbarBackgroundColorProperty); }
            set { SetValue(ToolbarBackgroundColorProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public Color ButtonToggleColor
        {
            get { return (Color)GetValue(ButtonToggleColorProperty); }
            set { SetValue(ButtonToggleColorProperty, value); }
        }

        public Color ColorButtonSelectionColor
        {
            get { return (Color)GetValue(ColorButtonSelectionColorProperty); }
            set { SetValue(ColorButtonSelectionColorProperty, value); }
        }

        public Color ToolbarLineSeparatorColor
        {
            get { return (Color)GetValue(ToolbarLineSeparatorColorProperty); }
            set { SetValue(ToolbarLineSeparatorColorProperty, value); }
        }

        public Color PopupBorderColor
        {
            get { return (Color)GetValue(PopupBorderColorProperty); }
            set { SetValue(PopupBorderColorProperty, value); }
        }
    }
}
