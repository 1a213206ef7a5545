// Stand-in for the Syncfusion PDF viewer: a view that reads the document stream it is given and raises DocumentLoaded.
using System;
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class ToolbarSettings
    {
        public bool Enabled { get; set; } = true;
    }

    public class TextSelectionSettings
    {
        public bool ShowContextMenu { get; set; }
    }

    public class SfPdfViewer : View
    {
        public static readonly BindableProperty InputFileStreamProperty = BindableProperty.Create(nameof(InputFileStream), typeof(Stream), typeof(SfPdfViewer), null,
            propertyChanged: (b, o, n) => { if (n is Stream stream) ((SfPdfViewer)b).LoadDocument(stream); });

        public Stream InputFileStream { get => (Stream)GetValue(InputFileStreamProperty); set => SetValue(InputFileStreamProperty, value); }
        public ToolbarSettings Toolbar { get; } = new ToolbarSettings();
        public TextSelectionSettings TextSelectionSettings { get; } = new TextSelectionSettings();
        public bool IsTextSelectionEnabled { get; set; }
        public bool AllowHyperlinkNavigation { get; set; }
        public bool EnableDocumentLinkAnnotation { get; set; }

        public event EventHandler DocumentLoaded;

        /// <summary>
        /// Only reads the stream to its end and discards it, rendering nothing, whereas
        /// Syncfusion's viewer displays the document's pages.
        /// </summary>
        public void LoadDocument(Stream stream)
        {
            stream.CopyTo(Stream.Null);
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
