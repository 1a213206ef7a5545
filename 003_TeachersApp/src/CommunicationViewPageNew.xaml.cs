using System;
using System.Collections.Generic;
	using System.Linq;
	using FFImageLoading.Forms;
	using Rg.Plugins.Popup.Extensions;
	using Syncfusion.XForms.Buttons;
	using TeachersApp.Helpers;
	using TeachersApp.Models;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	namespace TeachersApp
	{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class CommunicationViewPageNew : ContentPage
   {
       /// <summary>
       /// Builds the single homework card for StudentRecord's date from every entry in StudentList
       /// that has that exact tdate and concerns the signed-in student. When IsTimer is false the
       /// new card is appended to mpvm.Messages. When it is true, any card with the same header is
       /// removed and a rebuilt one goes to the top. Entries are grouped by title into at most
       /// fifteen numbered slots. Afterwards the student's direct Text entries are marked read in
       /// the database.
       /// </summary>
       private void AddHWRecord(eCommunicationsLocal StudentRecord, List<eCommunicationsLocal> StudentList, bool IsTimer)
       {
           // Category 101 always takes the append path. For it, a call with IsTimer true still
           // adds a new card and never looks for or removes an existing one.
           if (Constants.CategoryNo == 101)
           {
               IsTimer = false;
           }


           // IsUpdate is never changed in this method. So the attachment lists are always reset,
           // and the timer path always inserts the rebuilt card.
           bool IsUpdate = true;

           MessageViewModel HW_View;
           // Both paths end up filling a new MessageViewModel; they differ only in what happens to
           // an older card and where the new one is placed.
           if (!IsTimer)
           {
               // The header text built here is also the key the timer path searches for, so both
               // must keep exactly the same format.
               HW_View = new MessageViewModel
               {
                   Subject = StudentRecord.description,
                   Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                   IsIncoming = true,
                   MessagDateTime = StudentRecord.tdate,
                   Batch_Ref_Id = 0,
                   HideImg = false,
                   HideContent = true,
                   HideVideoSymbol = false,
                   AttachementUrl = StudentRecord.content_url,
                   BoxBackground = Constants.hw_bg_color,
                   TextColor = Constants.text_color,
                   RowType = LayoutOptions.FillAndExpand,
                   IsDownload = StudentRecord.isRead == "Y" ? false : true,
                   Extension = "",
                   FileType = "",
                   Id = StudentRecord.comm_trans_id,
                   LoadingIcon = ""
               };
           }
           else
           {
               // Finds the existing card by header text alone, not by student or Id. Both the
               // lookup and the header use the "dd/MM/yyyy" custom format, in which "/" is
               // replaced by the current culture's date separator. They match only while the
               // culture stays the same between calls. If several cards share the header, only the
               // first is taken.
               HW_View = mpvm.Messages.Where(m => m.Text == "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy")).FirstOrDefault();
               // The old card is dropped whole, slot text and attachments included, and nothing
               // from it is carried over.
               mpvm.Messages.Remove(HW_View);

               // Cleared so the block below always builds a new card. That card is later inserted
               // at index 0, so it moves to the top instead of keeping the old card's position.
               HW_View = null;
           }
         
           // Only reached on the timer path, because the non-timer path has always assigned a card
           // by this point.
           if (HW_View == null)
           {
               // Same values as the non-timer card above; keep the two initialisers in step, or a
               // card will look different depending on how it was built.
               HW_View = new MessageViewModel
               {
                   Subject = StudentRecord.description,
                   Text = "Home Work - " + StudentRecord.tdate.ToString("dd/MM/yyyy"),
                   IsIncoming = true,
                   MessagDateTime = StudentRecord.tdate,
                   Batch_Ref_Id = 0,
                   HideImg = false,
                   HideContent = true,
                   HideVideoSymbol = false,
                   AttachementUrl = StudentRecord.content_url,
                   BoxBackground = Constants.hw_bg_color,
                   TextColor = Constants.text_color,
                   RowType = LayoutOptions.FillAndExpand,
                   IsDownload = StudentRecord.isRead == "Y" ? false : true,
                   Extension = "",
                   FileType = "",
                   Id = StudentRecord.comm_trans_id,
                   LoadingIcon = ""
               };
           }
           // Each call starts from fresh lists. Every Add in the content branches below needs the
           // list of its slot to exist already.
           if(IsUpdate)
           {
               HW_View.HW_Attachments_1 = new List<Attachment_Info>();
               HW_View.HW_Attachments_2 = new List<Attachment_Info>();
               HW_View.HW_Attachments_3 = new List<Attachment_Info>();
               HW_View.HW_Attachments_4 = new List<Attachment_Info>();
               HW_View.HW_Attachments_5 = new List<Attachment_Info>();
               HW_View.HW_Attachments_6 = new List<Attachment_Info>();
               HW_View.HW_Attachments_7 = new List<Attachment_Info>();
               HW_View.HW_Attachments_8 = new List<Attachment_Info>();
               HW_View.HW_Attachments_9 = new List<Attachment_Info>();
               HW_View.HW_Attachments_10 = new List<Attachment_Info>();
               HW_View.HW_Attachments_11 = new List<Attachment_Info>();
               HW_View.HW_Attachments_12 = new List<Attachment_Info>();
               HW_View.HW_Attachments_13 = new List<Attachment_Info>();
               HW_View.HW_Attachments_14 = new List<Attachment_Info>();
               HW_View.HW_Attachments_15 = new List<Attachment_Info>();
           }
           // Every slot gets the subject background, including slots that stay hidden because no
           // subject fills them.
           HW_View.HW_BG_1 = Constants.subj_bg_color;
           HW_View.HW_BG_2 = Constants.subj_bg_color;
           HW_View.HW_BG_3 = Constants.subj_bg_color;
           HW_View.HW_BG_4 = Constants.subj_bg_color;
           HW_View.HW_BG_5 = Constants.subj_bg_color;
           HW_View.HW_BG_6 = Constants.subj_bg_color;
           HW_View.HW_BG_7 = Constants.subj_bg_color;
           HW_View.HW_BG_8 = Constants.subj_bg_color;
           HW_View.HW_BG_9 = Constants.subj_bg_color;
           HW_View.HW_BG_10 = Constants.subj_bg_color;
           HW_View.HW_BG_11 = Constants.subj_bg_color;
           HW_View.HW_BG_12 = Constants.subj_bg_color;
           HW_View.HW_BG_13 = Constants.subj_bg_color;
           HW_View.HW_BG_14 = Constants.subj_bg_color;
           HW_View.HW_BG_15 = Constants.subj_bg_color;

           // Slot order is the order in which titles first appear. Titles come first from entries
           // addressed directly to the student, then from entries whose result names the student.
           // A title already seen keeps its first position.
           List<string> SubjectList = new List<string>();
           // Dates are compared with DateTime equality, so an entry whose tdate differs from
           // StudentRecord's even in time of day is left off this card. Both ids go through
           // Convert.ToString, so an id held as a number and one held as text compare by their
           // string form.
           foreach (eCommunicationsLocal itemb in StudentList.Where(s => s.tdate == StudentRecord.tdate && Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)))
           {
               // Titles are compared as exact strings, so two titles that differ only in case or
               // spacing take separate slots.
               if (!SubjectList.Contains(itemb.title))
               {
                   SubjectList.Add(itemb.title);
               }
           }

           // result is searched as plain text for the student id followed by a comma; for id 42
           // the search is for "42,". An id not followed by a comma is not found. Every entry with
           // this date must have a non-null result, or Contains throws before the loop starts.
           foreach (eCommunicationsLocal itemb in StudentList.Where(s => s.tdate == StudentRecord.tdate && s.result.Contains(Convert.ToString(Constants.UserInfo.StudentId) + ",")))
           {
               if (!SubjectList.Contains(itemb.title))
               {
                   SubjectList.Add(itemb.title);
               }
           }

           // Slot numbers run from 1 to 15. Subjects past the fifteenth still advance the counter
           // but match no branch, so their entries are left out of the card.
           int iSubject = 1;
           foreach (var title in SubjectList)
           {
               // Entries addressed directly to the student take precedence for a title.
               List<eCommunicationsLocal> HW_Subject_Detail = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title &&  Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)).ToList();
               // The entries that name the student in result are used only when a title has no
               // direct entries. So a slot never mixes the two kinds.
               if (HW_Subject_Detail.Count == 0)
               {
                   // Same non-null requirement on result as the subject search above, here only
                   // for entries with this date and title.
                   HW_Subject_Detail = StudentList.Where(s => s.tdate == StudentRecord.tdate && s.title == title && s.result.Contains(Convert.ToString(Constants.UserInfo.StudentId) + ",")).ToList();
               }

               

               // Entries are handled in StudentList order. content_type is compared exactly and
               // case-sensitively with "Text", "Document", "Image" and "video". Any other value
               // adds nothing to the slot.
               foreach (eCommunicationsLocal itemSubjectDetail in HW_Subject_Detail)
               {
                   // Text entries set the slot's heading and description and add no attachment
                   // row.
                   if (itemSubjectDetail.content_type == "Text")
                   {
                       // Slot 1 keeps every Text description for its subject, while slots 2 to 15
                       // keep only the last one.
                       if (iSubject == 1)
                       {
                           HW_View.HW_Show_1 = true;
                           // The heading is the entry title, which is the same for every entry in
                           // the slot, so rewriting it per entry changes nothing visible.
                           HW_View.HW_Text_1 = itemSubjectDetail.title;

                           // The first Text entry finds HW_Desc_1 still null and is stored as is.
                           // Each further one is appended after a newline, so "Read ch. 3" then
                           // "Do ex. 4" show on two lines.
                           if (HW_View.HW_Desc_1 != null)
                           {
                               HW_View.HW_Desc_1 = HW_View.HW_Desc_1 + System.Environment.NewLine + itemSubjectDetail.description;
                           }
                           else
                           {
                               HW_View.HW_Desc_1 = itemSubjectDetail.description;
                           }
                       }
                       else if (iSubject == 2)
                       {
                           // Each Text entry in this slot overwrites title and description, so the
                           // last entry in list order is the one shown. Slots 3 to 15 behave the
                           // same way.
                           HW_View.HW_Show_2 = true;
                           HW_View.HW_Text_2 = itemSubjectDetail.title;
                           HW_View.HW_Desc_2 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 3)
                       {
                           HW_View.HW_Show_3 = true;
                           HW_View.HW_Text_3 = itemSubjectDetail.title;
                           HW_View.HW_Desc_3 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 4)
                       {
                           HW_View.HW_Show_4 = true;
                           HW_View.HW_Text_4 = itemSubjectDetail.title;
                           HW_View.HW_Desc_4 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Show_5 = true;
                           HW_View.HW_Text_5 = itemSubjectDetail.title;
                           HW_View.HW_Desc_5 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 6)
                       {
                           HW_View.HW_Show_6 = true;
                           HW_View.HW_Text_6 = itemSubjectDetail.title;
                           HW_View.HW_Desc_6 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Show_7 = true;
                           HW_View.HW_Text_7 = itemSubjectDetail.title;
                           HW_View.HW_Desc_7 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Show_8 = true;
                           HW_View.HW_Text_8 = itemSubjectDetail.title;
                           HW_View.HW_Desc_8 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Show_9 = true;
                           HW_View.HW_Text_9 = itemSubjectDetail.title;
                           HW_View.HW_Desc_9 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 10)
                       {
                           HW_View.HW_Show_10 = true;
                           HW_View.HW_Text_10 = itemSubjectDetail.title;
                           HW_View.HW_Desc_10 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Show_11 = true;
                           HW_View.HW_Text_11 = itemSubjectDetail.title;
                           HW_View.HW_Desc_11 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Show_12 = true;
                           HW_View.HW_Text_12 = itemSubjectDetail.title;
                           HW_View.HW_Desc_12 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Show_13 = true;
                           HW_View.HW_Text_13 = itemSubjectDetail.title;
                           HW_View.HW_Desc_13 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Show_14 = true;
                           HW_View.HW_Text_14 = itemSubjectDetail.title;
                           HW_View.HW_Desc_14 = itemSubjectDetail.description;
                       }
                       else if (iSubject == 15)
                       {
                           HW_View.HW_Show_15 = true;
                           HW_View.HW_Text_15 = itemSubjectDetail.title;
                           HW_View.HW_Desc_15 = itemSubjectDetail.description;
                       }
                   }
                   else if (itemSubjectDetail.content_type == "Document")
                   {
                       // Each Document entry adds one row to the slot's attachment list, so
                       // several documents for one subject all appear.
                       if (iSubject == 1)
                       {
                           // Attach_Show turns on the attachment area shared by documents, images
                           // and videos. Doc_Show turns on the document part only.
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Doc_Show_1 = true;
                           // For a read document, Subject holds the local file path; for an unread
                           // one, the remote URL. AttachementUrl carries the extension without its
                           // dot, so ".pdf" becomes "pdf". IsDownload is true for any isRead other
                           // than exactly "Y", including null or a lowercase "y".
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead== "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 2)
                       {
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Doc_Show_2 = true;
                           // Same row as slot 1. Keep all fifteen Document initialisers identical
                           // apart from the slot they fill.
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Doc_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Doc_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Doc_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Doc_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Doc_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Doc_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Doc_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Doc_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Doc_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Doc_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Doc_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Doc_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Doc_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = Convert.ToString(itemSubjectDetail.content_ext).Replace(".", ""),
                               BoxBackground = Constants.text_bg_color,
                               TextColor = Constants.text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Documents",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }
                   else if (itemSubjectDetail.content_type == "Image")
                   {
                       // Each Image entry adds one row to the same attachment list the slot's
                       // documents and videos use, after any rows already added.
                       if (iSubject == 1)
                       {
                           // Img_Show turns on the image part of the slot alongside the shared
                           // attachment area.
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Img_Show_1 = true;
                           // For an image, AttachementUrl is the local file once isRead is "Y" and
                           // the server thumbnail before that; content_url is not used for images.
                           // Subject carries the description, and the photo colours replace the
                           // text colours.
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local :itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });

                       }
                       else if (iSubject == 2)
                       {
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Img_Show_2 = true;
                           // Same row as slot 1. Keep all fifteen Image initialisers identical
                           // apart from the slot they fill.
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Img_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Img_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Img_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Img_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Img_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Img_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Img_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Img_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Img_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Img_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Img_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Img_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Img_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.description,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "download.png",
                               AttachementUrl = itemSubjectDetail.isRead == "Y" ? itemSubjectDetail.content_url_local : itemSubjectDetail.content_thumb_url,
                               BoxBackground = Constants.photo_bg_color,
                               TextColor = Constants.photo_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = itemSubjectDetail.content_ext,
                               FileType = "Images",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }
                   else if (itemSubjectDetail.content_type == "video")
                   {
                       // Each video entry adds one row whose thumbnail comes from the link itself
                       // rather than from a stored file.
                       if (iSubject == 1)
                       {
                           HW_View.HW_Attach_Show_1 = true;
                           HW_View.HW_Video_Show_1 = true;
                           HW_View.HW_Attachments_1.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });

                       }
                       else if (iSubject == 2)
                       {
                           HW_View.HW_Attach_Show_2 = true;
                           HW_View.HW_Video_Show_2 = true;
                           // Same row as slot 1. Keep all fifteen video initialisers identical
                           // apart from the slot they fill.
                           HW_View.HW_Attachments_2.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 3)
                       {
                           HW_View.HW_Attach_Show_3 = true;
                           HW_View.HW_Video_Show_3 = true;
                           HW_View.HW_Attachments_3.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 4)
                       {
                           HW_View.HW_Attach_Show_4 = true;
                           HW_View.HW_Video_Show_4 = true;
                           HW_View.HW_Attachments_4.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 5)
                       {
                           HW_View.HW_Attach_Show_5 = true;
                           HW_View.HW_Video_Show_5 = true;
                           HW_View.HW_Attachments_5.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 6)
                       {
                           HW_View.HW_Attach_Show_6 = true;
                           HW_View.HW_Video_Show_6 = true;
                           HW_View.HW_Attachments_6.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 7)
                       {
                           HW_View.HW_Attach_Show_7 = true;
                           HW_View.HW_Video_Show_7 = true;
                           HW_View.HW_Attachments_7.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 8)
                       {
                           HW_View.HW_Attach_Show_8 = true;
                           HW_View.HW_Video_Show_8 = true;
                           HW_View.HW_Attachments_8.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 9)
                       {
                           HW_View.HW_Attach_Show_9 = true;
                           HW_View.HW_Video_Show_9 = true;
                           HW_View.HW_Attachments_9.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 10)
                       {
                           HW_View.HW_Attach_Show_10 = true;
                           HW_View.HW_Video_Show_10 = true;
                           HW_View.HW_Attachments_10.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 11)
                       {
                           HW_View.HW_Attach_Show_11 = true;
                           HW_View.HW_Video_Show_11 = true;
                           HW_View.HW_Attachments_11.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 12)
                       {
                           HW_View.HW_Attach_Show_12 = true;
                           HW_View.HW_Video_Show_12 = true;
                           HW_View.HW_Attachments_12.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 13)
                       {
                           HW_View.HW_Attach_Show_13 = true;
                           HW_View.HW_Video_Show_13 = true;
                           HW_View.HW_Attachments_13.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 14)
                       {
                           HW_View.HW_Attach_Show_14 = true;
                           HW_View.HW_Video_Show_14 = true;
                           HW_View.HW_Attachments_14.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                       else if (iSubject == 15)
                       {
                           HW_View.HW_Attach_Show_15 = true;
                           HW_View.HW_Video_Show_15 = true;
                           HW_View.HW_Attachments_15.Add(new Attachment_Info
                           {
                               Subject = itemSubjectDetail.content_url,
                               IsIncoming = true,
                               MessagDateTime = itemSubjectDetail.tdate,
                               Text = itemSubjectDetail.title,
                               Batch_Ref_Id = 0,
                               HideImg = true,
                               HideContent = false,
                               HideVideoSymbol = true,
                               DownloadIcon = "videoplay.png",
                               AttachementUrl = "http://img.youtube.com/vi/" + itemSubjectDetail.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                               BoxBackground = Constants.video_bg_color,
                               TextColor = Constants.video_text_color,
                               RowType = LayoutOptions.FillAndExpand,
                               IsDownload = itemSubjectDetail.isRead == "Y" ? false : true,
                               Extension = "",
                               FileType = "",
                               Id = itemSubjectDetail.comm_trans_id,
                               LoadingIcon = ""
                           });
                       }
                   }

               }

               // Advances once per title, whether or not any of its entries had a known content
               // type. A title with only unknown types still uses up a slot and sets no Show flag
               // for it.
               iSubject = iSubject + 1;
           }

           // Non-timer calls append in call order, so the caller's loop decides the order of
           // cards.
           if (!IsTimer)
           {
               mpvm.Messages.Add(HW_View);
           }
           else
           {
               // Always true here, so the rebuilt card is always put back.
               if(IsUpdate)
               {
                   // Index 0 puts the rebuilt card at the top, whatever position the removed card
                   // had.
                   mpvm.Messages.Insert(0, HW_View);

                   
               }
           }

           // Marking runs after the card is built, so this card still shows its entries as unread;
           // the next build sees the change. Only Text entries addressed directly to the student
           // are marked. Text entries reached through result, and all documents, images and
           // videos, keep their stored isRead here.
           foreach (eCommunicationsLocal itemStudent in StudentList.Where(s => s.tdate == StudentRecord.tdate && Convert.ToString(s.students) == Convert.ToString(Constants.UserInfo.StudentId)))
           {
               if (itemStudent.content_type == "Text")
               {
                   // The record is re-read from the database by comm_trans_id. The objects in
                   // StudentList keep their old isRead, so a later call with the same list still
                   // treats them as unread.
                   eCommunicationsLocal HWDetail_Local = App.Database.Get_eCommunicationById(itemStudent.comm_trans_id);

                   // An entry with no stored record is skipped without error.
                   if (HWDetail_Local != null)
                   {
                       // Text entries have no local file, so the local path is cleared when they
                       // are marked read.
                       HWDetail_Local.content_url_local = "";
                       HWDetail_Local.isRead = "Y";

                       App.Database.Modify_eCommunication_Read(HWDetail_Local);
                   }
               }
           }
       }
   }
	}
