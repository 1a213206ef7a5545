/*
 * Holds one message for data binding, with fifteen numbered slots in each HW_ group. No property
 * has a backing field: every value lives in one dictionary keyed by property name. Each getter
 * calls Get, and CallerMemberName supplies the getter's own property name as the key. Each setter
 * calls Set, which stores the value and raises a change notification for that name. A property
 * never set reads as its type's default: strings null, bools false, ints 0, DateTime its minimum
 * value and lists null. Setting a property always notifies, even when the new value equals the old
 * one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TeachersApp
{
    public class MessageViewModel : BaseViewModel
    {
        /// <summary>
        /// Keyed by property name, with one entry per property, created on its first set. Value
        /// types such as int, bool and LayoutOptions are stored boxed as object.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Because the key is the calling member's name, Get and Set must be called directly from
        /// the property's own accessor. Called from a helper method, they would read and write
        /// under the helper's name instead.
        /// </summary>
        public int Id { get => Get<int>(); set => Set(value); }
        public int Batch_Ref_Id { get => Get<int>(); set => Set(value); }
        public int CommunicationId { get => Get<int>(); set => Set(value); }
        /// <summary>
        /// Subject and Text read null until assigned, so bound labels show nothing rather than an
        /// empty string's placeholder.
        /// </summary>
        public string Subject { get => Get<string>(); set => Set(value); }
        public string Text { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Reads DateTime.MinValue until assigned, since Get returns default(DateTime) for a
        /// missing key.
        /// </summary>
        public DateTime MessagDateTime { get => Get<DateTime>(); set => Set(value); }
        public bool IsIncoming { get => Get<bool>(); set => Set(value); }
        public bool IsDownload { get => Get<bool>(); set => Set(value); }
        public bool IsDelete { get => Get<bool>(); set => Set(value); }
        public bool HideImg { get => Get<bool>(); set => Set(value); }
        public bool HideContent { get => Get<bool>(); set => Set(value); }
        public bool HideVideoSymbol { get => Get<bool>(); set => Set(value); }
        public string AttachementUrl { get => Get<string>(); set => Set(value); }
        public string DownloadIcon { get => Get<string>(); set => Set(value); }
        public string LoadingIcon { get => Get<string>(); set => Set(value); }
        public string BoxBackground { get => Get<string>(); set => Set(value); }
        public string TextColor { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Stored boxed like any other value; unset, it reads as default(LayoutOptions).
        /// </summary>
        public LayoutOptions RowType { get => Get<LayoutOptions>(); set => Set(value); }
        public string Extension { get => Get<string>(); set => Set(value); }
        public string FileType { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The slots are separate properties numbered 1 to 15, so code addresses a slot by its
        /// property name, not by an index. Adding another slot means adding a property to each
        /// group. An unset list reads null, not empty, so anything enumerating it must check for
        /// null first.
        /// </summary>
        public List<Attachment_Info> HW_Attachments_1 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_2 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_3 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_4 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_5 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_6 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_7 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_8 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_9 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_10 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_11 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_12 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_13 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_14 { get => Get<List<Attachment_Info>>(); set => Set(value); }
        public List<Attachment_Info> HW_Attachments_15 { get => Get<List<Attachment_Info>>(); set => Set(value); }

        /// <summary>
        /// Description strings for slots 1 to 15. Each reads null until its own setter runs.
        /// </summary>
        public string HW_Desc_1 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_2 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_3 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_4 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_5 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_6 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_7 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_8 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_9 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_10 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_11 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_12 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_13 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_14 { get => Get<string>(); set => Set(value); }
        public string HW_Desc_15 { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Text strings for slots 1 to 15, each null until set and each raising its own
        /// notification.
        /// </summary>
        public string HW_Text_1 { get => Get<string>(); set => Set(value); }
        public string HW_Text_2 { get => Get<string>(); set => Set(value); }
        public string HW_Text_3 { get => Get<string>(); set => Set(value); }
        public string HW_Text_4 { get => Get<string>(); set => Set(value); }
        public string HW_Text_5 { get => Get<string>(); set => Set(value); }
        public string HW_Text_6 { get => Get<string>(); set => Set(value); }
        public string HW_Text_7 { get => Get<string>(); set => Set(value); }
        public string HW_Text_8 { get => Get<string>(); set => Set(value); }
        public string HW_Text_9 { get => Get<string>(); set => Set(value); }
        public string HW_Text_10 { get => Get<string>(); set => Set(value); }
        public string HW_Text_11 { get => Get<string>(); set => Set(value); }
        public string HW_Text_12 { get => Get<string>(); set => Set(value); }
        public string HW_Text_13 { get => Get<string>(); set => Set(value); }
        public string HW_Text_14 { get => Get<string>(); set => Set(value); }
        public string HW_Text_15 { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// String values for slots 1 to 15. Like every string here, each is null until set.
        /// </summary>
        public string HW_BG_1 { get => Get<string>(); set => Set(value); }
        public string HW_BG_2 { get => Get<string>(); set => Set(value); }
        public string HW_BG_3 { get => Get<string>(); set => Set(value); }
        public string HW_BG_4 { get => Get<string>(); set => Set(value); }
        public string HW_BG_5 { get => Get<string>(); set => Set(value); }
        public string HW_BG_6 { get => Get<string>(); set => Set(value); }
        public string HW_BG_7 { get => Get<string>(); set => Set(value); }
        public string HW_BG_8 { get => Get<string>(); set => Set(value); }
        public string HW_BG_9 { get => Get<string>(); set => Set(value); }
        public string HW_BG_10 { get => Get<string>(); set => Set(value); }
        public string HW_BG_11 { get => Get<string>(); set => Set(value); }
        public string HW_BG_12 { get => Get<string>(); set => Set(value); }
        public string HW_BG_13 { get => Get<string>(); set => Set(value); }
        public string HW_BG_14 { get => Get<string>(); set => Set(value); }
        public string HW_BG_15 { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Flags for slots 1 to 15. Each reads false until set, so a slot whose flag was never
        /// assigned reads as off.
        /// </summary>
        public bool HW_Show_1 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_2 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_3 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_4 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_5 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_6 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_7 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_8 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_9 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_10 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_11 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_12 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_13 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_14 { get => Get<bool>(); set => Set(value); }
        public bool HW_Show_15 { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Another set of fifteen flags, independent of the ones above; setting one does not change
        /// any other.
        /// </summary>
        public bool HW_Attach_Show_1 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_2 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_3 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_4 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_5 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_6 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_7 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_8 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_9 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_10 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_11 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_12 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_13 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_14 { get => Get<bool>(); set => Set(value); }
        public bool HW_Attach_Show_15 { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Fifteen more flags, read and written through the same dictionary under their own names.
        /// </summary>
        public bool HW_Doc_Show_1 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_2 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_3 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_4 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_5 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_6 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_7 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_8 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_9 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_10 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_11 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_12 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_13 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_14 { get => Get<bool>(); set => Set(value); }
        public bool HW_Doc_Show_15 { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Fifteen flags, each false until its setter runs.
        /// </summary>
        public bool HW_Img_Show_1 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_2 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_3 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_4 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_5 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_6 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_7 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_8 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_9 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_10 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_11 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_12 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_13 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_14 { get => Get<bool>(); set => Set(value); }
        public bool HW_Img_Show_15 { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// The last group of fifteen flags. Like the others, each setter raises a notification on
        /// every assignment.
        /// </summary>
        public bool HW_Video_Show_1 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_2 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_3 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_4 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_5 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_6 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_7 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_8 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_9 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_10 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_11 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_12 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_13 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_14 { get => Get<bool>(); set => Set(value); }
        public bool HW_Video_Show_15 { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Returns the stored value cast to T, or default(T) when the key is missing. The cast
        /// succeeds because Set&lt;T&gt; stores each key with its property's own type. Reading a
        /// key under a different type would throw InvalidCastException.
        /// </summary>
        T Get<T>([CallerMemberName] string propertyName = null)
        {
            return values.TryGetValue(propertyName, out var value) ? (T)value : default(T);
        }

        /// <summary>
        /// The indexer adds or overwrites, so repeated sets never fail on an existing key. The
        /// notification is raised after storing, so a handler that reads the property sees the new
        /// value.
        /// </summary>
        void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }
    }
}
