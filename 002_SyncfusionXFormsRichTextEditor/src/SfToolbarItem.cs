/*
 * A toolbar entry that owns an SfCustomButton and mirrors its bindable Text, Height, Width and
 * BackgroundColor into that button through property-changed callbacks. Button clicks are re-raised
 * as the item's own Clicked event. An item can also carry a lazily created collection of sub
 * toolbar items. SfCustomButton is an SfButton that keeps a reference to the editor.
 */
using System;
using Xamarin.Forms;
using Syncfusion.XForms.Buttons;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Syncfusion rich text editor toolbar item  class.
    /// </summary>
    internal class SfToolbarItem : Element
    {
        public static readonly BindableProperty TextProperty =
      BindableProperty.Create("Text", typeof(string), typeof(SfToolbarItem), null, BindingMode.OneWay, propertyChanged: OnTextChanged);

        /// <summary>
        /// Property-changed callbacks run only when a value changes. The defaults of 20 and White
        /// are therefore not copied to the button until a different value is set.
        /// </summary>
        public static readonly BindableProperty HeightProperty =
      BindableProperty.Create("Height", typeof(int), typeof(SfToolbarItem), 20, BindingMode.OneWay, propertyChanged: OnHeightChanged);

        public static readonly BindableProperty WidthProperty =
      BindableProperty.Create("Width", typeof(int), typeof(SfToolbarItem), 20, BindingMode.OneWay, propertyChanged: OnWidthChanged);

        public static readonly BindableProperty BackgroundColorProperty =
      BindableProperty.Create("BackgroundColor", typeof(Color), typeof(SfToolbarItem), Color.White, BindingMode.OneWay, propertyChanged: OnBackgroundColorChanged);

        /// <summary>
        /// Backing field for SubToolbarItems; null until it is first read or set.
        /// </summary>
        private SfToolbarItemCollection itemCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfToolbarItem"/> class.
        /// </summary>
        /// <param name="editor">Rich text Editor control view instance.</param>
        public SfToolbarItem(SfRichTextEditor editor)
        {
            // The button is created in the constructor, before any property callback can run, so
            // the static callbacks can dereference Button.
            this.Button = new SfCustomButton(editor)
            {
                CornerRadius = 2
            };

            // Clicks are forwarded through RaiseEvent, so subscribers receive the item, not the
            // button, as sender.
            this.Button.Clicked += (object sender, EventArgs args) =>
            {
                this.RaiseEvent();
            };

            this.Button.Padding = new Thickness(10, 0, 10, 0);
            this.Button.VerticalOptions = LayoutOptions.Center;
            this.Button.HorizontalOptions = LayoutOptions.Center;
            this.Button.Margin = new Thickness(3, 0);
        }

        internal event EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Gets or sets a value defining the buton text.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value defining the button height.
        /// </summary>
        public int Height
        {
            get { return (int)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value defining the button width.
        /// </summary>
        public int Width
        {
            get { return (int)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items of the sub toolbar.
        /// </summary>
        public SfToolbarItemCollection SubToolbarItems
        {
            get
            {
                // Created on first read, so reading never returns null. Setting null makes the
                // next read create a fresh empty collection.
                if (this.itemCollection == null)
                {
                    this.itemCollection = new SfToolbarItemCollection();
                }

                return this.itemCollection;
            }

            set
            {
                this.itemCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets a value defining the color of the button.
        /// </summary>
        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        internal string Name
        {
            get; set;
        }

        internal string ParentGroup
        {
            get; set;
        }

        internal SfCustomButton Button
        {
            get; set;
        }

        internal string GroupName
        {
            get; set;
        }

        internal void RaiseEvent()
        {
            // With no subscribers, the null-conditional call does nothing.
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null Text clears the button text.
        /// </summary>
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfToolbarItem).Button.Text = newValue as string;
        }

        /// <summary>
        /// Convert.ToInt16 throws OverflowException for values above 32767 or below -32768; the
        /// width callback below does the same.
        /// </summary>
        private static void OnHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfToolbarItem).Button.HeightRequest = Convert.ToInt16(newValue);
        }

        private static void OnWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfToolbarItem).Button.WidthRequest = Convert.ToInt16(newValue);
        }

        private static void OnBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SfToolbarItem).Button.BackgroundColor = (Color)newValue;
        }
    }

    /// <summary>
    /// Keeps the editor passed in, so code holding only the button can reach it.
    /// </summary>
    internal class SfCustomButton : SfButton
    {
        internal SfCustomButton(SfRichTextEditor editor)
        {
            this.Editor = editor;
        }

        internal SfRichTextEditor Editor { get; set; }
    }
}
