using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using TeachersApp.CustomClasses;
using TeachersApp.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TeachersApp
{
    public partial class CommunicationViewPage : ContentPage
    {
        /// <summary>
        /// Turns one local record into a row of mpvm.Messages. With IsTimer the row is inserted at
        /// index 0 so newer records land on top; otherwise it is appended, so the caller must
        /// supply records in display order. content_type must match "Text", "Document", "Image" or
        /// "video" exactly, case included; any other value adds no row.
        /// </summary>
        private void AddRecord(Models.eCommunicationsLocal StudentRecord, List<Models.eCommunicationsLocal> StudentList, bool IsTimer)
        {
            if (StudentRecord.content_type == "Text")
            {
                // In a two-way category, a text whose emp_id differs from the current user's
                // StudentId is drawn as not incoming, in photo colours. All other texts are
                // incoming, in text colours. Both ids are compared as strings.
                if (IsTwoWayCategory && StudentRecord.emp_id.ToString() != Constants.UserInfo.StudentId.ToString())
                {
                    if (!IsTimer)
                    {

                        mpvm.Messages.Add(new MessageViewModel
                        {
                            Subject = StudentRecord.description,
                            IsIncoming = false,
                            MessagDateTime = StudentRecord.tdate,
                            Text = StudentRecord.title,
                            Batch_Ref_Id = 0,
                            HideImg = false,
                            HideContent = true,
                            HideVideoSymbol = false,
                            AttachementUrl = StudentRecord.content_url,
                            BoxBackground = Constants.photo_bg_color,
                            TextColor = Constants.photo_text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, new MessageViewModel
                        {
                            Subject = StudentRecord.description,
                            IsIncoming = false,
                            MessagDateTime = StudentRecord.tdate,
                            Text = StudentRecord.title,
                            Batch_Ref_Id = 0,
                            HideImg = false,
                            HideContent = true,
                            HideVideoSymbol = false,
                            AttachementUrl = StudentRecord.content_url,
                            BoxBackground = Constants.photo_bg_color,
                            TextColor = Constants.photo_text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                }
                else
                {
                    if (!IsTimer)
                    {
                        mpvm.Messages.Add(new MessageViewModel
                        {
                            Subject = StudentRecord.description,
                            IsIncoming = true,
                            MessagDateTime = StudentRecord.tdate,
                            Text = StudentRecord.title,
                            Batch_Ref_Id = 0,
                            HideImg = false,
                            HideContent = true,
                            HideVideoSymbol = false,
                            AttachementUrl = StudentRecord.content_url,
                            BoxBackground = Constants.text_bg_color,
                            TextColor = Constants.text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }
                    else
                    {
                        mpvm.Messages.Insert(0, new MessageViewModel
                        {
                            Subject = StudentRecord.description,
                            IsIncoming = true,
                            MessagDateTime = StudentRecord.tdate,
                            Text = StudentRecord.title,
                            Batch_Ref_Id = 0,
                            HideImg = false,
                            HideContent = true,
                            HideVideoSymbol = false,
                            AttachementUrl = StudentRecord.content_url,
                            BoxBackground = Constants.text_bg_color,
                            TextColor = Constants.text_color,
                            RowType = LayoutOptions.FillAndExpand,
                            IsDownload = StudentRecord.isRead == "Y" ? false : true,
                            Extension = "",
                            FileType = "",
                            Id = StudentRecord.comm_trans_id,
                            LoadingIcon = ""
                        });
                    }

                }


                // A text message is marked read locally only when no attachment (non-Text record)
                // of the same communication is still unread for this user in StudentList. This
                // keeps a communication from looking fully read while its document, image or video
                // is still pending. This runs whether or not IsTimer is set.
                if (StudentList.Where(c => c.communication_id == StudentRecord.communication_id && (c.students == Constants.UserInfo.StudentId.ToString()
                            && c.isRead != "Y" && c.content_type != "Text")).Count() == 0)
                {
                    // The row is reloaded from the database by comm_trans_id. If there is no local
                    // row, nothing is written. Clearing content_url_local goes with setting isRead
                    // to "Y".
                    Models.eCommunicationsLocal StudentRecord_ = App.Database.Get_eCommunicationById(StudentRecord.comm_trans_id);
                    if (StudentRecord_ != null)
                    {
                        StudentRecord_.content_url_local = "";
                        StudentRecord_.isRead = "Y";
                        App.Database.Modify_eCommunication_Read(StudentRecord_);
                    }

                }
            }
            else if (StudentRecord.content_type == "Document")
            {
                if (!IsTimer)
                {
                    // For documents, Subject carries the local file path once read and the remote
                    // URL before that. AttachementUrl carries the extension with every dot
                    // removed, so ".pdf" becomes "pdf". content_ext must not be null here.
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.content_ext.Replace(".", ""),
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Documents",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Insert(0, new MessageViewModel
                    {
                        Subject = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.content_ext.Replace(".", ""),
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Documents",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
            else if (StudentRecord.content_type == "Image")
            {
                if (!IsTimer)
                {
                    // For images, AttachementUrl shows the local file once read and the thumbnail
                    // URL until then. IsDownload stays true for any isRead value other than "Y",
                    // null included.
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Insert(0, new MessageViewModel
                    {
                        Subject = StudentRecord.description,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "download.png",
                        AttachementUrl = StudentRecord.isRead == "Y" ? StudentRecord.content_url_local : StudentRecord.content_thumb_url,
                        BoxBackground = Constants.photo_bg_color,
                        TextColor = Constants.photo_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = StudentRecord.content_ext,
                        FileType = "Images",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
            else if (StudentRecord.content_type == "video")
            {
                if (!IsTimer)
                {
                    // The video thumbnail URL is built by stripping the youtu.be short-link prefix
                    // and using what remains as the video id. Only that exact prefix is removed;
                    // any other link form is embedded whole. content_url must not be null.
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Subject = StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "videoplay.png",
                        AttachementUrl = "http://img.youtube.com/vi/" + StudentRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                        BoxBackground = Constants.video_bg_color,
                        TextColor = Constants.video_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
                else
                {
                    mpvm.Messages.Insert(0, new MessageViewModel
                    {
                        Subject = StudentRecord.content_url,
                        IsIncoming = true,
                        MessagDateTime = StudentRecord.tdate,
                        Text = StudentRecord.title,
                        Batch_Ref_Id = 0,
                        HideImg = true,
                        HideContent = false,
                        HideVideoSymbol = true,
                        DownloadIcon = "videoplay.png",
                        AttachementUrl = "http://img.youtube.com/vi/" + StudentRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg",
                        BoxBackground = Constants.video_bg_color,
                        TextColor = Constants.video_text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        IsDownload = StudentRecord.isRead == "Y" ? false : true,
                        Extension = "",
                        FileType = "",
                        Id = StudentRecord.comm_trans_id,
                        LoadingIcon = ""
                    });
                }
            }
        }
        /// <summary>
        /// Loads the teacher's sent communications and replaces the list contents. When
        /// Constants.NotApprove is set, the not-approved list is fetched for the selected classes
        /// and HideVideoSymbol is turned on for every row.
        /// </summary>
        async void GetSentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            bool ShowApprove = false;
            List<Models.eCommunicationView> results;
            if (Constants.NotApprove)
            {
                results = await App.TodoManager.GetSentListNotApproveAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId, Constants.SelClsIds);
                ShowApprove = true;
            }
            else
            {
                results = await App.TodoManager.GetSentListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId);
            }
            // A fresh collection replaces the old one, so calling this again does not duplicate
            // rows. A null result leaves the list empty.
            mpvm.Messages = new ObservableCollection<MessageViewModel>();
            if (results != null)
            {
                foreach (var item in results)
                {
                    // Sent rows reuse MessageViewModel fields as labelled counters. FileType holds
                    // "Sent: n", Extension holds "Reach: n", AttachementUrl holds "Read: n" and
                    // Subject holds "UnRead: n". For example, NoofStudents 30 shows as "Sent: 30".
                    mpvm.Messages.Add(new MessageViewModel
                    {
                        Text = item.title,
                        IsIncoming = true,
                        MessagDateTime = item.tdate,
                        FileType = "Sent: " + item.NoofStudents,
                        Batch_Ref_Id = 0,
                        HideImg = false,
                        HideContent = false,
                        HideVideoSymbol = ShowApprove ? true : false,
                        Extension = "Reach: " + item.NoofSent,
                        AttachementUrl = "Read: " + item.NoofRead,
                        BoxBackground = Constants.text_bg_color,
                        TextColor = Constants.text_color,
                        RowType = LayoutOptions.FillAndExpand,
                        Subject = "UnRead: " + item.NoofUnRead,
                        Id = item.communication_id,
                        Title = "Class: " + item.Course,
                    });
                }
            }
            // The list view is pointed at the new collection explicitly, because it is a different
            // instance from the one bound before.
            MessagesListView.ItemsSource = mpvm.Messages;
            UserDialogs.Instance.HideLoading();
        }
        private void MessagesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private void MessagesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
        /// <summary>
        /// Deletes a sent communication by CommunicationId, passing 0 as the third argument.
        /// Success is detected by the response containing "Success" anywhere. Any other response
        /// gives no message to the user.
        /// </summary>
        [Obsolete]
        public async void DeleteItem(int CommunicationId, int Id)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            string response = await App.TodoManager.eCommDeleteAsync(Constants.UserInfo.SchoolId, CommunicationId, 0);
            UserDialogs.Instance.HideLoading();
            if (response.Contains("Success"))
            {
                try
                {
                    await DisplayAlert("", "Communication information deleted.", "OK");
                    // After a successful delete, a new HomePageNew is pushed on top of the stack
                    // instead of popping this page. Exceptions raised while showing the alert are
                    // swallowed.
                    Navigation.PushAsync(new HomePageNew());
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// The reply box uses "Type Here" as placeholder text in gray. Focusing clears it only on
        /// an exact match, so a reply typed as exactly "Type Here" is also cleared. Text is assumed
        /// never to be null.
        /// </summary>
        private void DescriptionEntry_Focused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals("Type Here"))
            {
                DescriptionEntry.Text = "";
                DescriptionEntry.TextColor = Color.Black;
            }
        }

        /// <summary>
        /// An empty box gets the placeholder and gray colour back when it loses focus, so the focus
        /// handler can recognise it next time.
        /// </summary>
        private void DescriptionEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals(""))
            {
                DescriptionEntry.Text = "Type Here";
                DescriptionEntry.TextColor = Color.Gray;
            }
        }
        void BackButtonPressed(object sender, EventArgs e)
        {
            // Returns to the previous page with animation.
            Navigation.PopAsync(true);
        }
    }
}
