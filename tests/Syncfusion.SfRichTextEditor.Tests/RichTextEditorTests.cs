/*
 * Each test builds a fresh SfRichTextEditor on a headless host through NewEditor, acts on it
 * through its public methods or by raising toolbar items, and then checks the HTML, the reported
 * formats or the toolbar's state. NewEditor keeps the host's loop in a field, so a test can run
 * queued work before it reads the toolbar.
 */
using System.IO;
using System.Linq;
using RichTextEditor.Platform;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;
using Xunit;

namespace Syncfusion.SfRichTextEditor.Tests
{
    public class RichTextEditorTests
    {
        Host.MainLoop loop;

        XForms.RichTextEditor.SfRichTextEditor NewEditor()
        {
            // Setup runs in this order: start the host, create the Application, call the platform
            // Init, then place a new editor on the main page. The loop is kept for RunUntilIdle.
            loop = Host.HeadlessDevice.Start(Path.Combine(Path.GetTempPath(), "rte-tests"), TextWriter.Null);
            var app = new Application();
            RichTextEditorPlatform.Init();
            var editor = new XForms.RichTextEditor.SfRichTextEditor();
            app.MainPage = new ContentPage { Content = editor };
            return editor;
        }

        /// <summary>
        /// Finds a toolbar item by its Name. First throws when no item has that name, which fails
        /// the test.
        /// </summary>
        static SfToolbarItem Item(XForms.RichTextEditor.SfRichTextEditor editor, string name) => editor.Toolbar.ToolbarItems.First(i => i.Name == name);

        [Fact]
        public void TextLoadsAsHtmlAndReadsBack()
        {
            var editor = NewEditor();
            editor.Text = "a\nb";
            // A newline in Text becomes a <br> inside one paragraph, and GetRawString turns it
            // back into the newline.
            Assert.Equal("<p>a<br>b</p>", editor.GetHtmlString());
            Assert.Equal("a\nb", editor.GetRawString());
        }

        [Fact]
        public void FormattingCommandsChangeTheReportedFormat()
        {
            var editor = NewEditor();
            SfToolbarStatus status = null;
            editor.FormatChanged += (s, e) => status = e.Formats;
            editor.ToggleBold();
            editor.ToggleItalic();
            // Bold is toggled twice, so it ends off. Italic is toggled once and stays on. The last
            // FormatChanged event carries all four results.
            editor.ToggleBold();
            editor.SetParagraphFormat("h2");
            editor.AlignCenter();
            Assert.False(status.bold);
            Assert.True(status.italic);
            Assert.Equal("h2", status.formats);
            Assert.Equal("justifycenter", status.alignments);
        }

        [Fact]
        public void HyperlinkPopupInsertsTheLink()
        {
            var editor = NewEditor();
            HyperlinkSelectedEventArgs selected = null;
            editor.HyperlinkSelected += (s, e) => selected = e;
            Item(editor, "hyperlink").RaiseEvent();
            editor.ToolbarHelper.HyperLinkUrlEntry.Text = "http://b";
            editor.ToolbarHelper.HyperLinkTextEntry.Text = "b";
            // With both entries filled, executing the popup's DeclineCommand is what the test
            // expects to insert the anchor and raise HyperlinkSelected with the URL.
            editor.ToolbarHelper.HyperlinkLayout.PopupView.DeclineCommand.Execute(null);
            Assert.Equal("<a href=\"http://b\">b</a>", editor.HtmlText);
            Assert.Equal("http://b", selected.URL);
        }

        [Fact]
        public void InsertImageButtonInsertsTheImageTheHandlerGives()
        {
            var editor = NewEditor();
            editor.ImageInserted += (s, e) => e.ImageSourceCollection.Add(new XForms.RichTextEditor.ImageSource
            {
                ImageStream = new MemoryStream(new byte[] { 1, 2, 3 }),
                SaveOption = ImageSaveOption.Base64,
                Width = 10,
            });
            Item(editor, "insertimages").RaiseEvent();
            // The three bytes 1, 2 and 3 encode to AQID in base64, and the Width of 10 appears as
            // the width attribute.
            Assert.Equal("<img src=\"data:image/png;base64,AQID\" width=\"10\">", editor.HtmlText);
        }

        [Fact]
        public void UndoAndRedoStepThroughInserts()
        {
            var editor = NewEditor();
            editor.HtmlText = "<p>a</p>";
            editor.InsertHTMLText("b");
            editor.InsertHTMLText("c");
            // Each InsertHTMLText is one undo step, so Undo drops only the c and Redo puts it
            // back.
            editor.Undo();
            Assert.Equal("<p>ab</p>", editor.HtmlText);
            editor.Redo();
            Assert.Equal("<p>abc</p>", editor.HtmlText);
        }

        [Fact]
        public void ToolbarHoldsTheItemsOfToolbarOptions()
        {
            var editor = NewEditor();
            // The grid row that holds the editor view is star-sized, so the view takes whatever
            // height the toolbar leaves.
            Assert.True(editor.RteContainerGrid.RowDefinitions[Grid.GetRow(editor.SFRTEView)].Height.IsStar);
            Assert.Equal(18, editor.Toolbar.ToolbarItems.Count);
            // ToolbarOptions is a flags value. Setting two flags rebuilds the toolbar with just
            // those items, bold before italic.
            editor.ToolbarOptions = ToolbarOptions.Bold | ToolbarOptions.Italic;
            Assert.Equal(new[] { "bold", "italic" }, editor.Toolbar.ToolbarItems.Select(i => i.Name));
        }

        [Fact]
        public void ToolbarShowsTheFormatAtTheCaret()
        {
            var editor = NewEditor();
            editor.ToggleBold();
            editor.SetFontSize("18pt");
            editor.SetParagraphFormat("h2");
            // The checks come after RunUntilIdle, so the toolbar is read once the work queued by
            // the three calls has run.
            loop.RunUntilIdle(System.TimeSpan.FromMilliseconds(20), System.TimeSpan.FromSeconds(5));
            Assert.True(Item(editor, "bold").Button.IsChecked);
            // The size is set as 18pt but the item shows only the number, and h2 shows as Heading
            // 2.
            Assert.Equal("18", Item(editor, "fontsize").Text);
            Assert.Equal("Heading 2", Item(editor, "fontstyle").Text);
        }
    }
}
