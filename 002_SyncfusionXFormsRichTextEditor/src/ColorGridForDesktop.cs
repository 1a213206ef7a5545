/*
 * Builds a grid of clickable color swatches from a two-dimensional color array, with one 25-by-25
 * cell per entry and no spacing between cells. Each swatch click is passed on to the shared
 * ToolbarHelper. The grid remembers the last clicked swatch so that it can move a black highlight
 * border from the previous swatch to the new one.
 */
using Xamarin.Forms;
using Syncfusion.XForms.Buttons;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Grid for showing the color options
    /// </summary>
    internal class ColorGridForDesktop : Grid
    {

        internal ToolbarHelper ToolbarHelper { get; set; }
        /// <summary>
        /// Starts as a button that is never added to the grid, so the first click can reset its
        /// border without a null check.
        /// </summary>
        internal SfButton SelectedButton { get; set; }
        /// <summary>
        /// Show the selected color to the ToolbarHelper
        /// </summary>
        /// <param name="colorarray">Color array for selecting font color</param>
        internal ColorGridForDesktop(Color[,] colorarray,ToolbarHelper helper)
        {
            SelectedButton = new SfButton();
            this.ToolbarHelper = helper;
            int row, col;
            // Dimension 0 gives the rows and dimension 1 the columns, so a 4-by-10 array yields 4
            // rows of 10 swatches.
            row = colorarray.GetLength(0);
            col = colorarray.GetLength(1);
            for (int y = 0; y < row; y++)
            {
                this.RowDefinitions.Add(new RowDefinition() { Height = 25 });


            }
            for (int x = 0; x < col; x++)
            {
                this.ColumnDefinitions.Add(new ColumnDefinition() { Width = 25 });
            }
            this.RowSpacing = 0;
            this.ColumnSpacing = 0;
            for (int y = 0; y < row; y++)
            {
                for (int x = 0; x < col; x++)
                {
                    SfButton button = new SfButton();
                    Grid.SetRow(button, y);
                    Grid.SetColumn(button, x);
                    // The array is indexed row first, matching the row and column set just above.
                    button.BackgroundColor = colorarray[y, x];
                    button.BorderWidth = 1;
                    button.BorderColor = Color.FromHex("#E5E5E5");
                    button.Clicked += FontColorButton_Clicked;
                    this.Children.Add(button);
                }
            }
        }

        /// <summary>
        /// store the grid selected color to element
        /// </summary>
        /// <param name="sender">Font color button</param>
        /// <param name="e">Button clicked event argument</param>
        private void FontColorButton_Clicked(object sender, System.EventArgs e)
        {
            // Clears the previous highlight by turning its border white.
            this.SelectedButton.BorderColor = Color.White;
            // The helper receives the clicked swatch before the highlight moves to it.
            this.ToolbarHelper.Colorbtn_Clicked(sender,e);
            (sender as SfButton).BorderColor = Color.Black;
            this.SelectedButton = (sender as SfButton);

        }
    }
}
