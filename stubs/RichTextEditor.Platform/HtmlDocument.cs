// Stand-in for the editor's webview platform side: the native view, holding the document as HTML with its undo steps and the format at the caret.
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Syncfusion.XForms.RichTextEditor;

namespace RichTextEditor.Platform
{
    internal class HtmlDocument
    {
        // The caret sits at the end of the last block, so an insert goes before the closing block tags.
        static readonly Regex BlockEnds = new Regex(@"(</(p|h[1-6]|div|blockquote|pre|li|ul|ol|body|html)>\s*)*$", RegexOptions.IgnoreCase);
        readonly Stack<string> undo = new Stack<string>();
        readonly Stack<string> redo = new Stack<string>();

        internal HtmlDocument(SfRichTextEditor editor)
        {
            Editor = editor;
        }

        internal SfRichTextEditor Editor { get; }
        internal string Html { get; private set; } = string.Empty;
        internal bool IsReadOnly { get; set; }
        internal bool Bold, Italic, Underline, SubScript, SuperScript, OrderedList, UnorderedList;
        internal string FontColor, BackColor, FontSize, Alignment = "justifyleft", Format = "p";
        internal string LinkUrl, LinkText;

        internal void Load(string html)
        {
            undo.Clear();
            redo.Clear();
            Show(html ?? string.Empty, null, null);
        }

        internal void InsertAtCaret(string fragment, string linkUrl = null, string linkText = null)
        {
            Change(Html.Insert(BlockEnds.Match(Html).Index, fragment), linkUrl, linkText);
        }

        internal void Change(string html, string linkUrl = null, string linkText = null)
        {
            if (IsReadOnly)
            {
                return;
            }
            undo.Push(Html);
            redo.Clear();
            Show(html, linkUrl, linkText);
        }

        internal void Step(bool back)
        {
            var from = back ? undo : redo;
            if (!IsReadOnly && from.Count > 0)
            {
                (back ? redo : undo).Push(Html);
                Show(from.Pop(), null, null);
            }
        }

        /// <summary>
        /// There is no selection here: the selected link is the one last inserted or edited, found
        /// at its last occurrence in the HTML, while the real editor edits the link the user
        /// selected.
        /// </summary>
        internal void ReplaceSelectedLink(string html, string linkUrl, string linkText)
        {
            var link = LinkUrl == null ? null : Link(LinkUrl, LinkText);
            var at = link == null ? -1 : Html.LastIndexOf(link, System.StringComparison.Ordinal);
            if (at >= 0)
            {
                Change(Html.Remove(at, link.Length).Insert(at, html), linkUrl, linkText);
            }
        }

        internal static string Link(string url, string text) => "<a href=\"" + WebUtility.HtmlEncode(url) + "\">" + WebUtility.HtmlEncode(text) + "</a>";

        void Show(string html, string linkUrl, string linkText)
        {
            Html = html;
            LinkUrl = linkUrl;
            LinkText = linkText;
            var text = Regex.Replace(html, @"<br\s*/?>|</(p|h[1-6]|div|blockquote|pre|li)>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).TrimEnd('\n');
            Editor.HtmlString = html;
            Editor.RawString = text;
            Editor.EnableUndo = undo.Count > 0;
            Editor.EnableRedo = redo.Count > 0;
            Editor.Text = text;
            Editor.HtmlText = html;
            Editor.OnTextChanged(new Syncfusion.XForms.RichTextEditor.TextChangedEventArgs(text));
            ReportFormat();
        }

        internal void ReportFormat()
        {
            Editor.SelectedText = LinkText ?? string.Empty;
            Editor.URLString = LinkUrl ?? "undefined";
            Editor.TitleText = LinkText ?? "undefined";
            var status = new SfToolbarStatus
            {
                bold = Bold,
                italic = Italic,
                underline = Underline,
                subscript = SubScript,
                superscript = SuperScript,
                orderedlist = OrderedList,
                unorderedlist = UnorderedList,
                fontcolor = FontColor,
                backgroundcolor = BackColor,
                fontsize = FontSize,
                alignments = Alignment,
                formats = Format,
                createlink = LinkUrl != null,
            };
            Editor.ToolbarHelper.UpdateToolbar(status);
            Editor.OnFormatChanged(new FormatChangedEventArgs(status));
            if (LinkUrl != null)
            {
                Editor.OnHyperlinkSelected(new HyperlinkSelectedEventArgs(LinkUrl, LinkText));
            }
        }
    }
}
