/*
 * Starts the headless device and the editor platform before creating the editor, then runs every
 * edit through Step. Step clears the shared Events list, applies the change, and prints HtmlText
 * followed by the events raised during it. The empty-address link is judged by comparing HtmlText
 * before and after the attempt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RichTextEditor.Platform;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;

namespace RichTextEditorExample
{
    /// <summary>
    /// Builds a page with a rich text editor, edits a short note through the editor's commands and
    /// prints the document and the format the editor reports after each step.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The editor's event handlers fill this list, and Step clears it, so each printout shows
        /// only that step's events.
        /// </summary>
        static readonly List<string> Events = new List<string>();

        static void Main()
        {
            Host.HeadlessDevice.Start(Path.Combine(Path.GetTempPath(), "rte-example"), Console.Out);
            var app = new Application();
            RichTextEditorPlatform.Init();

            var editor = new SfRichTextEditor();
            editor.FormatChanged += (s, e) => Events.Add("FormatChanged: " + Describe(e.Formats));
            editor.HyperlinkSelected += (s, e) => Events.Add($"HyperlinkSelected: {e.URL} \"{e.DisplayText}\"");
            app.MainPage = new ContentPage { Content = editor };

            Step("set HtmlText", () => editor.HtmlText = "<p>Homework for Monday: </p>", editor);
            Step("bold", editor.ToggleBold, editor);
            Step("heading 2", () => editor.SetParagraphFormat("h2"), editor);
            // This snapshot tells whether the empty-address insert changed the document.
            var before = editor.HtmlText;
            Step("hyperlink with an empty address", () => editor.InsertHyperlink("", "school site"), editor);
            Console.WriteLine(editor.HtmlText == before ? "  (refused: a link needs an address; the document is unchanged)" : "  (inserted)");
            Step("hyperlink", () => editor.InsertHyperlink("https://school.example/homework", "details"), editor);
            Step("image", () => editor.InsertImage(new Syncfusion.XForms.RichTextEditor.ImageSource
            {
                ImageStream = new MemoryStream(new byte[] { 0x89, 0x50, 0x4E, 0x47 }),
                SaveOption = ImageSaveOption.Base64,
                Width = 40,
            }), editor);
            // Undo reverts the last edit, the image insert.
            Step("undo", editor.Undo, editor);
        }

        static void Step(string name, Action action, SfRichTextEditor editor)
        {
            Events.Clear();
            // The action runs before anything is printed, so events it raises are already
            // collected when they are listed.
            action();
            Console.WriteLine($"> {name}");
            Console.WriteLine($"  HtmlText: {editor.HtmlText}");
            foreach (var line in Events)
            {
                Console.WriteLine("  " + line);
            }
        }

        static string Describe(SfToolbarStatus status)
        {
            // string.Join writes a null entry as empty, so formats and alignments always lead the
            // text, then the active styles.
            var parts = new List<string> { status.formats, status.alignments };
            if (status.bold) parts.Add("bold");
            if (status.italic) parts.Add("italic");
            if (status.underline) parts.Add("underline");
            if (status.createlink) parts.Add("link");
            return string.Join(", ", parts);
        }
    }
}
