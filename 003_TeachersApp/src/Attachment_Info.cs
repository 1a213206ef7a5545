/*
 * Mutable record of auto-properties for one message and its attachment: ids and batch reference,
 * subject, text and time, incoming and download flags, switches that hide the image, the content
 * or the video symbol, the attachment URL, icon and colour strings, a LayoutOptions value, the
 * extension and the file type.
 */
using System;
using Xamarin.Forms;

namespace TeachersApp
{
    public class Attachment_Info
    {
        public int Id { get; set; }
        public int Batch_Ref_Id { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public DateTime MessagDateTime { get; set; }
        public bool IsIncoming { get; set; }
        public bool IsDownload { get; set; }
        public bool HideImg { get; set; }
        public bool HideContent { get; set; }
        public bool HideVideoSymbol { get; set; }
        public string AttachementUrl { get; set; }
        public string DownloadIcon { get; set; }
        public string LoadingIcon { get; set; }
        public string BoxBackground { get; set; }
        public string TextColor { get; set; }
        public LayoutOptions RowType { get; set; }
        public string Extension { get; set; }
        public string FileType { get; set; }
    }
}
