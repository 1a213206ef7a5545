/*
 * Turns toolbar items into on-screen views inside a flex layout. Adding items to ToolbarItems
 * raises a collection change, and OnItemsChanged picks the view each item contributes: a picker, a
 * bordered button, a combo box on UWP, or otherwise the plain button. That view is added to
 * Children. When the group changes between items, a thin separator label goes in first. Layout
 * direction and separator color are read from the parent on each add, so the parent passed to the
 * constructor is expected to be an SfRichTextEditor. ClearToolbarItems swaps in a fresh,
 * subscribed collection.
 */
using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Border;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Syncfusion rich text editor toolbar control.
    /// </summary>
    internal class SfToolbar : FlexLayout
    {
        /// <summary>
        /// Holds the collection watched by OnItemsChanged. Only the constructor and
        /// ClearToolbarItems subscribe to a collection, so a collection assigned through the setter
        /// raises no handler here.
        /// </summary>
        public static readonly BindableProperty ToolbarItemsProperty =
      BindableProperty.Create("ToolbarItems", typeof(SfToolbarItemCollection), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Spacing defaults to 15; the container sets 16 on its sub toolbar.
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create("Spacing", typeof(int), typeof(SfToolbar), 15, BindingMode.OneWay);
        /// <summary>
        /// Group of the last item added. It persists across Add events, so a separator can appear
        /// between items added in separate batches. While it is empty, no separator is placed
        /// before the next item.
        /// </summary>
        private string prevGroupName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfToolbar"/> class.
        /// </summary>
        /// <param name="parent">Rich text editor control instance.</param>
        public SfToolbar(View parent)
        {
            this.ToolbarItems = new SfToolbarItemCollection();
            // This subscription is what makes items added later appear in Children.
            this.ToolbarItems.CollectionChanged += OnItemsChanged;
            // Stored as a View but cast to SfRichTextEditor whenever items are added or a
            // separator color is read.
            this.ToolbarParent = parent;
            this.VerticalOptions = LayoutOptions.FillAndExpand;
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.AlignContent = FlexAlignContent.Start;
            this.Padding = new Thickness(4, 4, 4, 4);
        }

        public SfToolbarItemCollection ToolbarItems
        {
            get { return (SfToolbarItemCollection)this.GetValue(ToolbarItemsProperty); }
            set { this.SetValue(ToolbarItemsProperty, value); }
        }

        public int Spacing 
        {
            get { return (int)GetValue(SpacingProperty); }

            set { SetValue(SpacingProperty, value); }
        }

        internal string ParentItem
        {
            get; set;
        }

        private View ToolbarParent { get; set; }

        /// <summary>
        /// ClearValue returns the property to its default of null, and Children.Clear removes the
        /// shown views directly. A new collection with the handler attached then replaces it, so
        /// later additions still render.
        /// </summary>
        internal void ClearToolbarItems()
        {
            this.ClearValue(ToolbarItemsProperty);
            this.Children.Clear();
            this.ToolbarItems = new SfToolbarItemCollection();
            this.ToolbarItems.CollectionChanged += OnItemsChanged;
        }

        /// <summary>
        /// Gets layout size
        /// </summary>
        /// <param name="widthConstraint">Width restriction value</param>
        /// <param name="heightConstraint">Height restriction value</param>
        /// <returns>Sets the layout size</returns>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Measures with unbounded width and height, ignoring the given constraints, so the
            // toolbar reports the size its children need. Inside the container's horizontal
            // ScrollView this lets items extend past the visible width and be scrolled.
            return base.OnMeasure(double.PositiveInfinity, double.PositiveInfinity);
        }

        private Color GetLineSeparatorColor()
        {
            // Separator color comes from the editor's ToolbarSettings; when those settings are
            // null, light gray is used.
            var settings = (this.ToolbarParent as SfRichTextEditor).ToolbarSettings;
            if (settings != null)
            {
                return settings.ToolbarLineSeparatorColor;
            }

            return Color.LightGray;
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On iOS and macOS this handler leaves Children untouched. Elsewhere only Add and
            // Reset are handled; removals, replacements and moves do not change Children.
            if ((Device.RuntimePlatform != Device.iOS) && (Device.RuntimePlatform != Device.macOS))
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                { 
                    foreach (SfToolbarItem item in e.NewItems)
                    {
                        // A separator goes in when the group differs from the previous item's. It
                        // never goes in while prevGroupName is empty, nor before an item whose
                        // button text equals that one fixed character. Example: groups A, A, B
                        // give button, button, separator, button.
                        if (!string.IsNullOrEmpty(this.prevGroupName) && this.prevGroupName != item.GroupName && item.Button.Text != "\uE701")
                        {
                            // A label 0.75 wide with a background color serves as the vertical
                            // line; its vertical margin keeps it shorter than the row.
                            Label lineSeparator = new Label { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(0, 4, 0, 4), HorizontalOptions = LayoutOptions.Center, BackgroundColor = this.GetLineSeparatorColor(), WidthRequest = 0.75};                         
                            // In right-to-left layout each view is inserted at index 0, so adding
                            // A, B, C yields children C, B, A. Otherwise views are appended in
                            // order.
                            if ((this.ToolbarParent as SfRichTextEditor).EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            {
                                this.Children.Add(lineSeparator);
                            }
                            else
                            {
                                this.Children.Insert(0, lineSeparator);
                            }
                        }

                        // Pickers and bordered buttons contribute their wrapper view instead of
                        // item.Button. A combo box item does so only on UWP; on other platforms it
                        // falls through to its plain Button.
                        if (item is PickerExt && item is PickerExt)
                        {
                            SfPicker.XForms.SfPicker picker = (item as PickerExt).Picker;
                            if ((this.ToolbarParent as SfRichTextEditor).EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            {
                                this.Children.Add(picker);
                            }
                            else
                            {
                                this.Children.Insert(0, picker);
                            }
                        }
                        else if (item is SfButtonItemExt && item is SfButtonItemExt)
                        {
                            SfBorder border = (item as SfButtonItemExt).Border;
                            if ((this.ToolbarParent as SfRichTextEditor).EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            {
                                this.Children.Add(border);
                            }
                            else
                            {
                                this.Children.Insert(0, border);
                            }
                        }
                        else if (Device.RuntimePlatform == Device.UWP && item is SfComboBoxExt && item is SfComboBoxExt)
                        {
                            Syncfusion.XForms.ComboBox.SfComboBox comboBoxTool = (item as SfComboBoxExt).ComboBox;
                            if ((this.ToolbarParent as SfRichTextEditor).EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            {
                                this.Children.Add(comboBoxTool);
                            }
                            else
                            {
                                this.Children.Insert(0, comboBoxTool);
                            }
                        }
                        else
                        {
                            if ((this.ToolbarParent as SfRichTextEditor).EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                            {
                                this.Children.Add(item.Button);
                            }
                            else
                            {
                                this.Children.Insert(0, item.Button);
                            }
                        }

                        // Recorded after the separator check, so the next item compares against
                        // this one.
                        this.prevGroupName = item.GroupName;
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // Reset removes every shown view; prevGroupName keeps its value.
                    this.Children.Clear();
                }
            }
        }
    }
}
