/*
 * Builds the grid that hosts the editor toolbar. It has three rows: a top border row 1 unit high,
 * a middle row with the main toolbar inside a horizontal ScrollView, and a bottom border row 1
 * unit high. A second SfToolbar for sub items sits in its own scroll view inside SubToolbarGrid,
 * in the same middle row. That grid starts hidden, and HideSubToolbar hides it again. The toolbars
 * and the sub toolbar's hosts share one light gray background.
 */
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Syncfusion rich text editor toolbar container control.
    /// </summary>
    internal class SfToolbarContainer : Element
    {
        /// <summary>
        /// Spacing given to the sub toolbar, one more than SfToolbar's default of 15.
        /// </summary>
        private const int DefaultSpacing = 16;

        private readonly Color grayColor = Color.FromHex("#FAFAFA");

        internal SfToolbarContainer(SfToolbar parentToolbar, SfRichTextEditor richTextEditor)
        {
            this.ToolbarGrid = new Grid();
            this.ToolbarGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            this.ToolbarGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            // ToolbarGrid and ToolbarGridValue are the same grid, so this adds a third row of
            // height 1 for the bottom border. The rows become 1, Auto, 1.
            this.ToolbarGridValue.RowDefinitions.Add(new RowDefinition { Height = 1 });
            this.ToolbarGrid.ColumnSpacing = 12;
            this.ToolbarGrid.RowSpacing = 0;
            this.ToolbarGrid.VerticalOptions = LayoutOptions.Center;
            this.ParentToolbar = parentToolbar;
            this.ToolbarScroll = new ScrollView()
            {
                Orientation = ScrollOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            // The main toolbar gets the gray background and becomes the scroll content, so its
            // unbounded measure can scroll horizontally.
            parentToolbar.BackgroundColor = this.grayColor;
            this.ToolbarScroll.Content = parentToolbar;
            Grid.SetRow(this.ToolbarScroll, 1);

            this.SubToolbarGrid = new Grid()
            {
                VerticalOptions = LayoutOptions.Center,
            };
            // On UWP the sub toolbar area fills vertically instead of centering.
            if (Device.RuntimePlatform == Device.UWP)
            {
                this.SubToolbarGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            }

            this.SubToolbarGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            this.SubToolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Column 0 takes the remaining width for the sub toolbar scroll view; column 1 sizes
            // to its content.
            this.SubToolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            this.SubToolbarGrid.ColumnSpacing = 2;
            this.SubToolbarGrid.BackgroundColor = this.grayColor;
            this.SubToolbarScroll = new ScrollView()
            {
                Orientation = ScrollOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            // The editor is passed as the sub toolbar's parent, which its item and separator code
            // casts to SfRichTextEditor.
            this.SubToolbar = new SfToolbar(richTextEditor)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = DefaultSpacing
            };
            this.SubToolbarScroll.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.SubToolbarScroll.Content = this.SubToolbar;
            this.SubToolbarScroll.BackgroundColor = this.grayColor;
            this.SubToolbar.BackgroundColor = this.grayColor;
            // SubToolbarGrid shares row 1 with the main toolbar scroll and is added to the grid
            // after it, so when visible it is drawn over the main toolbar.
            Grid.SetRow(this.SubToolbarGrid, 1);
            Grid.SetColumn(this.SubToolbarScroll, 0);
            this.SubToolbarGrid.Children.Add(this.SubToolbarScroll);
            // Stays hidden until made visible; HideSubToolbar sets it back to hidden.
            this.SubToolbarGrid.IsVisible = false;
            this.ToolbarGridBorder = new Label();
            // A 12% black fill makes the 1-unit rows look like hairline borders.
            this.ToolbarGridBorder.BackgroundColor = Color.FromRgba(0, 0, 0, 0.12);
            Grid.SetRow(this.ToolbarGridBorder, 0);
            this.ToolbarGridBottomBorder = new Label();
            this.ToolbarGridBottomBorder.BackgroundColor = Color.FromRgba(0, 0, 0, 0.12);
            Grid.SetRow(this.ToolbarGridBottomBorder, 2);
            this.ToolbarGrid.Children.Add(this.ToolbarGridBorder);
            this.ToolbarGrid.Children.Add(this.ToolbarScroll);
            this.ToolbarGridValue.Children.Add(this.ToolbarGridBottomBorder);
            this.ToolbarGrid.Children.Add(this.SubToolbarGrid);
        }

        internal Grid ToolbarGridValue
        {
            get; set;
        }

        internal SfToolbar ParentToolbar
        {
            get; set;
        }

        internal ScrollView SubToolbarScroll
        {
            get; set;
        }

        internal StackLayout CloseButtonStack
        {
            get; set;
        }

        /// <summary>
        /// Alias of ToolbarGridValue; both names refer to one grid.
        /// </summary>
        internal Grid ToolbarGrid
        {
            get { return this.ToolbarGridValue; }
            set { this.ToolbarGridValue = value; }
        }

        internal Grid SubToolbarGrid { get; set; }

        internal SfToolbar SubToolbar { get; set; }

        internal Label ToolbarGridBorder { get; set; }

        internal Label ToolbarGridBottomBorder { get; set; }

        private ScrollView ToolbarScroll { get; set; }

        internal void HideSubToolbar()
        {
            SubToolbarGrid.IsVisible = false;
        }
    }
}
