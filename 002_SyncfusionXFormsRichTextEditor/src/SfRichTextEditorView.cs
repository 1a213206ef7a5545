using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Xamarin.Forms view used to show the Syncfusion rich text editor.
    /// </summary>
    public class SfRichTextEditorView : View
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SfRichTextEditorView"/> class.
        /// </summary>
        /// <param name="parent">Rich Text Editor control instance.</param>
        public SfRichTextEditorView(SfRichTextEditor parent)
        {
            this.DisplayDensity = 1;
            // A null parent is accepted: the size requests keep their defaults and
            // SfRichTextEditor stays null. Sizes are copied once and do not follow later changes
            // to the parent.
            if (parent != null)
            {
                this.WidthRequest = parent.WidthRequest;
                this.HeightRequest = parent.HeightRequest;
            }

            this.SfRichTextEditor = parent;
        }

        internal double DisplayDensity
        {
            get; set
            ;
        }


        /// <summary>
        /// Gets a value defining the uri of the rich text editor resource.
        /// </summary>
        internal string Uri
        {
            get
            {
                // Android takes a dotted resource name; other platforms take a plain file name.
                if (Device.RuntimePlatform == "Android")
                {
                    return "Syncfusion.XForms.Android.RichTextEditor.Resources.richtexteditor.html";
                }

                return "richtexteditor.html";
            }
        }

        internal object NativeObject
        {
            get; set
            ;
        }
        internal SfRichTextEditor SfRichTextEditor
        {
            get; set;
        }
        internal void RegisterAction(Action<string> callback)
        {
            // Only one callback is kept; registering again replaces the previous one.
            this.action = callback;
        }

        internal void Cleanup()
        {
            this.action = null;
        }

        internal void InvokeAction(string data)
        {
            // Messages with null data, or arriving after Cleanup, are dropped silently.
            if (this.action == null || data == null)
            {
                return;
            }

            this.action(data);
        }

        private Action<string> action;
    }
}
