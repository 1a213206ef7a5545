using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using TeachersApp.Models;

namespace TeachersApp.CustomCells
{
    // Purpose: To Display Communication Attachment ViewCell
    public partial class HomeWorkViewCell : ViewCell
    {
        /// <summary>
        /// Opens the attachments of slot VideoNo (1 to 10) and marks their stored messages read.
        /// </summary>
        private void YoutubeClick(int VideoNo)
        {
            MessageViewModel data = this.BindingContext as MessageViewModel;

            if (data != null)
            {
                List<Attachment_Info> ytList = null;

                if (VideoNo == 1)
                {
                    ytList = data.HW_Attachments_1.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 2)
                {
                    ytList = data.HW_Attachments_2.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 3)
                {
                    ytList = data.HW_Attachments_3.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 4)
                {
                    ytList = data.HW_Attachments_4.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 5)
                {
                    ytList = data.HW_Attachments_5.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 6)
                {
                    ytList = data.HW_Attachments_6.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 7)
                {
                    ytList = data.HW_Attachments_7.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 8)
                {
                    ytList = data.HW_Attachments_8.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 9)
                {
                    ytList = data.HW_Attachments_9.Where(a => a.FileType == "").ToList();
                }
                else if (VideoNo == 10)
                {
                    ytList = data.HW_Attachments_10.Where(a => a.FileType == "").ToList();
                }

                // A VideoNo outside 1 to 10 leaves ytList null, so the tap does nothing.
                if (ytList != null)
                {
                    foreach (var share in ytList)
                    {
                        // The attachment Id is the key for looking up the stored message record.
                        eCommunicationsLocal item = App.Database.Get_eCommunicationById(share.Id);

                        if (item != null)
                        {
                            // The local url and read flag are saved together before the viewer
                            // opens.
                            item.content_url_local = share.AttachementUrl;
                            item.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(item);
                        }

                        // The viewer opens for every matching attachment even when no stored
                        // record was found, so several matches open several views.
                        DependencyService.Get<IDocumentView>().DocumentView(share.Subject, share.Subject, "");
                    }
                }
            }
        }

        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {

        }

        private void DeleteCtrl_Clicked(object sender, EventArgs e)
        {
            MessageViewModel BindedData = this.BindingContext as MessageViewModel;

            if (BindedData != null)
            {
                // The cell must sit directly in a ListView whose parent is a
                // CommunicationPreviewPage. The page does the removal; the cell only passes both
                // ids.
                CommunicationPreviewPage objPreviewPage = (this.Parent as ListView).Parent as CommunicationPreviewPage;
                objPreviewPage.DeleteItem(BindedData.CommunicationId, BindedData.Id);
            }
        }
    }
}
