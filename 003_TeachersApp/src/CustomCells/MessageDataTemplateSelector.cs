/*
 * Chooses the chat-bubble layout for each message: first by direction (IsIncoming), then by the
 * FileType string, then by whether the Subject holds HTML. The constructor gives every template
 * property a default view, and callers may replace any of them through the setters before
 * selection runs. For HTML subjects that contain a body tag, selection also rewrites the item's
 * Subject to add a background colour taken from application resources, so selecting a template
 * changes the view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class MessageDataTemplateSelector : DataTemplateSelector
    {
        public MessageDataTemplateSelector()
        {
            //Incoming 
            IncomingTextTemplate = new DataTemplate(typeof(IncomingTextTemplate));
            IncomingLinkTemplate = new DataTemplate(typeof(IncomingLinkTemplate));
            IncomingHtmlTemplate = new DataTemplate(typeof(IncomingHtmlTemplate));
            IncomingVideoTemplate = new DataTemplate(typeof(IncomingVideoTemplate));
            IncomingImageTemplate = new DataTemplate(typeof(IncomingImageTemplate));
            IncomingImageMultiTemplate = new DataTemplate(typeof(IncomingImageMultiTemplate));
            IncomingDocumentTemplate = new DataTemplate(typeof(IncomingDocumentTemplate));
            //Outgoing
            OutgoingTextTemplate = new DataTemplate(typeof(OutgoingTextTemplate));
            OutgoingImageTemplate = new DataTemplate(typeof(OutgoingImageTemplate));
            OutgoingVideoTemplate = new DataTemplate(typeof(OutgoingVideoTemplate));
            OutgoingHtmlTemplate = new DataTemplate(typeof(OutgoingHtmlTemplate));
        }

        public DataTemplate IncomingTextTemplate { get; set; }

        public DataTemplate IncomingLinkTemplate { get; set; }

        public DataTemplate IncomingHtmlTemplate { get; set; }

        public DataTemplate OutgoingTextTemplate { get; set; }

        public DataTemplate IncomingImageTemplate { get; set; }

        public DataTemplate IncomingImageMultiTemplate { get; set; }

        public DataTemplate IncomingDocumentTemplate { get; set; }

        public DataTemplate IncomingVideoTemplate { get; set; }

        public DataTemplate OutgoingImageTemplate { get; set; }

        public DataTemplate OutgoingVideoTemplate { get; set; }

        public DataTemplate OutgoingHtmlTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {

            // The item is cast directly each time, so a null or non-MessageViewModel item throws
            // instead of falling back to a default template.
            if (((MessageViewModel)item).IsIncoming)
            {

                // FileType checks are exact, case-sensitive string matches and run before the HTML
                // check, so an "Images" item whose Subject holds HTML still gets an image layout.
                if (((MessageViewModel)item).FileType == "Images")
                {
                    // When HW_Show_15 is true, the multi-image layout is used instead of the
                    // single-image one.
                    if (((MessageViewModel)item).HW_Show_15 == true)
                        return IncomingImageMultiTemplate;
                    else
                        return IncomingImageTemplate;
                }
                else if (((MessageViewModel)item).FileType == "Videos")
                    return IncomingVideoTemplate;
                else if (((MessageViewModel)item).FileType == "Documents")
                    return IncomingDocumentTemplate;
                else if (((MessageViewModel)item).FileType == "Link")
                    return IncomingLinkTemplate;
                else if (((MessageViewModel)item).Subject.Contains("<html>"))
                {
                    // Every "<body>" tag is replaced with "<body style=...>", which no longer
                    // matches "<body>", so selecting the same item again does not add a second
                    // style.
                    if (((MessageViewModel)item).Subject.Contains("<body>"))
                    {
                        // ToHex gives "#AARRGGBB"; for example, "#FF3366CC" becomes "FF3366CC"
                        // after the '#' is removed, and keeping the last six characters leaves
                        // "3366CC", dropping the alpha byte that a CSS six-digit colour cannot
                        // hold.
                        var bodyColor = ((Color)Xamarin.Forms.Application.Current.Resources["PrimaryLight"]).ToHex();
                        bodyColor = bodyColor.Replace("#", "");
                        if (bodyColor.Length > 6) { bodyColor = bodyColor.Substring(bodyColor.Length - 6); }
                        ((MessageViewModel)item).Subject = ((MessageViewModel)item).Subject.Replace("<body>", "<body style='background-color:#" + bodyColor + "'>");
                    }
                    return IncomingHtmlTemplate;
                }
                else
                    return IncomingTextTemplate;
            }
            else
            {

                // The outgoing side has no Link or multi-image branch, so an outgoing "Link" item
                // falls through to the HTML or plain-text checks, and "Documents" shares the
                // outgoing image layout.
                if (((MessageViewModel)item).FileType == "Images")
                    return OutgoingImageTemplate;
                else if (((MessageViewModel)item).FileType == "Documents")
                    return OutgoingImageTemplate;
                else if (((MessageViewModel)item).FileType == "Videos")
                    return OutgoingVideoTemplate;
                else if (((MessageViewModel)item).Subject.Contains("<html>"))
                {
                    if (((MessageViewModel)item).Subject.Contains("<body>"))
                    {
                        // Same colour trimming as the incoming branch, but using the "Gray-White"
                        // resource.
                        var bodyColor = ((Color)Xamarin.Forms.Application.Current.Resources["Gray-White"]).ToHex();
                        bodyColor = bodyColor.Replace("#", "");
                        if (bodyColor.Length > 6) { bodyColor = bodyColor.Substring(bodyColor.Length - 6); }
                        ((MessageViewModel)item).Subject = ((MessageViewModel)item).Subject.Replace("<body>", "<body style='background-color:#" + bodyColor + "'>");
                    }
                    return OutgoingHtmlTemplate;
                }
                else
                    return OutgoingTextTemplate;
            }



        }
    }
}
