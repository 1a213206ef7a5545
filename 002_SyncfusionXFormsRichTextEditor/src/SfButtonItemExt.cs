/*
 * Builds a round toolbar button: a custom button sits inside a padded border, and button clicks
 * are passed on through the base item's RaiseEvent. Each control listens for its own height
 * changes and resizes its width and corner radius so that both stay circular.
 */
namespace Syncfusion.XForms.RichTextEditor
{
    using Syncfusion.XForms.Border;
    using Syncfusion.XForms.Buttons;
    using System.ComponentModel;
    using Xamarin.Forms;

    internal class SfButtonItemExt : SfToolbarItem
    {
        #region interanl Properties

        /// <summary>
        /// Gets or sets the SfBorder instance of SfButtonItemExt.
        /// </summary>
        internal SfBorder Border { get; set; }
        #endregion

        #region Internal Constructor

        /// <summary>
        /// Initializes new instance for the <see cref="SfButtonItemExt"/> class.
        /// </summary>
        internal SfButtonItemExt(SfRichTextEditor editor) : base(editor)
        {
            Button = new SfCustomButton(editor)
            {
                BorderWidth = 1,
                TextColor = Color.FromHex("#DE333333")
            };
            // The handler runs after layout gives the button a real height, so the circle is sized
            // from the actual height.
            Button.PropertyChanged += Button_PropertyChanged;

            Border = new SfBorder
            {
                Content = Button,
                BorderWidth = 2,
                BorderColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            this.Border.PropertyChanged += Border_PropertyChanged;
            Border.Padding = new Thickness(2);
            Button.Clicked += (object sender, System.EventArgs args) =>
            {
                RaiseEvent();
            };
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Subtracting 4 from the height matches the 2-unit padding on each side, so a 40-high
        /// border gets width 36 and corner radius 20.
        /// </summary>
        private void Border_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Height")
            {
                (sender as SfBorder).WidthRequest = (sender as SfBorder).Height - 4;
                (sender as SfBorder).CornerRadius = (sender as SfBorder).Height / 2;
            }
        }

        private void Button_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Setting width equal to height and radius to half the height turns a 32-high button
            // into a 32 by 32 circle with radius 16.
            if (e.PropertyName == "Height")
            {
                (sender as SfButton).WidthRequest = (sender as SfButton).Height;
                (sender as SfButton).CornerRadius = (sender as SfButton).Height / 2;
            }
        }
        #endregion
    }
}
