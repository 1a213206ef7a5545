/*
 * Wires a homework message cell's tap targets to its attachments. Ten document, ten photo and ten
 * video buttons each pass a slot number from 1 to 10, which selects one of the bound
 * MessageViewModel's HW_Attachments_1 to HW_Attachments_10 collections. Document and photo taps go
 * to DocImageClick, which downloads flagged attachments (or reuses a file already on disk),
 * records the local path and read flag in App.Database, opens documents in the platform viewer and
 * collects photo paths in Constants.PhotosHWList. Video taps mark attachments read and open them
 * the same way. Delete taps hand both message ids to the enclosing CommunicationPreviewPage.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    // Purpose: To Display Communication Attachment ViewCell
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeWorkViewCell : ViewCell
    {
        /// <summary>
        /// Registers one tap recognizer per button. The slot number and file type are fixed inside
        /// each lambda, so the handlers differ only in the arguments they pass.
        /// </summary>
        public HomeWorkViewCell()
        {
            // Must run before the recognizers are added, because the AttachNButton, PhotosNButton
            // and VideoNButton fields are created from the XAML here.
            InitializeComponent();
            // Document buttons 1 to 10 map to DocImageClick with the same slot number and the
            // "Documents" file type. The sender and event arguments are ignored.
            TapGestureRecognizer tapGestureRecognizer1 = new TapGestureRecognizer();
            tapGestureRecognizer1.Tapped += (s, e) => {
                DocImageClick(1, "Documents");
            };
            Attach1Button.GestureRecognizers.Add(tapGestureRecognizer1);

            TapGestureRecognizer tapGestureRecognizer2 = new TapGestureRecognizer();
            tapGestureRecognizer2.Tapped += (s, e) => {
                DocImageClick(2, "Documents");
            };
            Attach2Button.GestureRecognizers.Add(tapGestureRecognizer2);

            TapGestureRecognizer tapGestureRecognizer3 = new TapGestureRecognizer();
            tapGestureRecognizer3.Tapped += (s, e) => {
                DocImageClick(3, "Documents");
            };
            Attach3Button.GestureRecognizers.Add(tapGestureRecognizer3);

            TapGestureRecognizer tapGestureRecognizer4 = new TapGestureRecognizer();
            tapGestureRecognizer4.Tapped += (s, e) => {
                DocImageClick(4, "Documents");
            };
            Attach4Button.GestureRecognizers.Add(tapGestureRecognizer4);

            TapGestureRecognizer tapGestureRecognizer5 = new TapGestureRecognizer();
            tapGestureRecognizer5.Tapped += (s, e) => {
                DocImageClick(5, "Documents");
            };
            Attach5Button.GestureRecognizers.Add(tapGestureRecognizer5);

            TapGestureRecognizer tapGestureRecognizer6 = new TapGestureRecognizer();
            tapGestureRecognizer6.Tapped += (s, e) => {
                DocImageClick(6, "Documents");
            };
            Attach6Button.GestureRecognizers.Add(tapGestureRecognizer6);

            TapGestureRecognizer tapGestureRecognizer7 = new TapGestureRecognizer();
            tapGestureRecognizer7.Tapped += (s, e) => {
                DocImageClick(7, "Documents");
            };
            Attach7Button.GestureRecognizers.Add(tapGestureRecognizer7);

            TapGestureRecognizer tapGestureRecognizer8 = new TapGestureRecognizer();
            tapGestureRecognizer8.Tapped += (s, e) => {
                DocImageClick(8, "Documents");
            };
            Attach8Button.GestureRecognizers.Add(tapGestureRecognizer8);

            TapGestureRecognizer tapGestureRecognizer9 = new TapGestureRecognizer();
            tapGestureRecognizer9.Tapped += (s, e) => {
                DocImageClick(9, "Documents");
            };
            Attach9Button.GestureRecognizers.Add(tapGestureRecognizer9);

            TapGestureRecognizer tapGestureRecognizer10 = new TapGestureRecognizer();
            tapGestureRecognizer10.Tapped += (s, e) => {
                DocImageClick(10, "Documents");
            };
            Attach10Button.GestureRecognizers.Add(tapGestureRecognizer10);

            // Photo buttons reuse slots 1 to 10 with the "Images" file type, so a slot's
            // collection is shared between documents and images and the file type tells them
            // apart.
            TapGestureRecognizer tapGestureRecognizer11 = new TapGestureRecognizer();
            tapGestureRecognizer11.Tapped += (s, e) => {
                DocImageClick(1, "Images");
            };
            Photos1Button.GestureRecognizers.Add(tapGestureRecognizer11);

            TapGestureRecognizer tapGestureRecognizer12 = new TapGestureRecognizer();
            tapGestureRecognizer12.Tapped += (s, e) => {
                DocImageClick(2, "Images");
            };
            Photos2Button.GestureRecognizers.Add(tapGestureRecognizer12);

            TapGestureRecognizer tapGestureRecognizer13 = new TapGestureRecognizer();
            tapGestureRecognizer13.Tapped += (s, e) => {
                DocImageClick(3, "Images");
            };
            Photos3Button.GestureRecognizers.Add(tapGestureRecognizer13);

            TapGestureRecognizer tapGestureRecognizer14 = new TapGestureRecognizer();
            tapGestureRecognizer14.Tapped += (s, e) => {
                DocImageClick(4, "Images");
            };
            Photos4Button.GestureRecognizers.Add(tapGestureRecognizer14);

            TapGestureRecognizer tapGestureRecognizer15 = new TapGestureRecognizer();
            tapGestureRecognizer15.Tapped += (s, e) => {
                DocImageClick(5, "Images");
            };
            Photos5Button.GestureRecognizers.Add(tapGestureRecognizer15);

            TapGestureRecognizer tapGestureRecognizer16 = new TapGestureRecognizer();
            tapGestureRecognizer16.Tapped += (s, e) => {
                DocImageClick(6, "Images");
            };
            Photos6Button.GestureRecognizers.Add(tapGestureRecognizer16);

            TapGestureRecognizer tapGestureRecognizer17 = new TapGestureRecognizer();
            tapGestureRecognizer17.Tapped += (s, e) => {
                DocImageClick(7, "Images");
            };
            Photos7Button.GestureRecognizers.Add(tapGestureRecognizer17);

            TapGestureRecognizer tapGestureRecognizer18 = new TapGestureRecognizer();
            tapGestureRecognizer18.Tapped += (s, e) => {
                DocImageClick(8, "Images");
            };
            Photos8Button.GestureRecognizers.Add(tapGestureRecognizer18);

            TapGestureRecognizer tapGestureRecognizer19 = new TapGestureRecognizer();
            tapGestureRecognizer19.Tapped += (s, e) => {
                DocImageClick(9, "Images");
            };
            Photos9Button.GestureRecognizers.Add(tapGestureRecognizer19);

            TapGestureRecognizer tapGestureRecognizer20 = new TapGestureRecognizer();
            tapGestureRecognizer20.Tapped += (s, e) => {
                DocImageClick(10, "Images");
            };
            Photos10Button.GestureRecognizers.Add(tapGestureRecognizer20);

            // Video buttons 1 to 10 go to YoutubeClick, which picks its attachments by slot number
            // alone.
            TapGestureRecognizer tapGestureRecognizer21 = new TapGestureRecognizer();
            tapGestureRecognizer21.Tapped += (s, e) => {
                YoutubeClick(1);
            };
            Video1Button.GestureRecognizers.Add(tapGestureRecognizer21);

            TapGestureRecognizer tapGestureRecognizer22 = new TapGestureRecognizer();
            tapGestureRecognizer22.Tapped += (s, e) => {
                YoutubeClick(2);
            };
            Video2Button.GestureRecognizers.Add(tapGestureRecognizer22);

            TapGestureRecognizer tapGestureRecognizer23 = new TapGestureRecognizer();
            tapGestureRecognizer23.Tapped += (s, e) => {
                YoutubeClick(3);
            };
            Video3Button.GestureRecognizers.Add(tapGestureRecognizer23);

            TapGestureRecognizer tapGestureRecognizer24 = new TapGestureRecognizer();
            tapGestureRecognizer24.Tapped += (s, e) => {
                YoutubeClick(4);
            };
            Video4Button.GestureRecognizers.Add(tapGestureRecognizer24);

            TapGestureRecognizer tapGestureRecognizer25 = new TapGestureRecognizer();
            tapGestureRecognizer25.Tapped += (s, e) => {
                YoutubeClick(5);
            };
            Video5Button.GestureRecognizers.Add(tapGestureRecognizer25);

            TapGestureRecognizer tapGestureRecognizer26 = new TapGestureRecognizer();
            tapGestureRecognizer26.Tapped += (s, e) => {
                YoutubeClick(6);
            };
            Video6Button.GestureRecognizers.Add(tapGestureRecognizer26);

            TapGestureRecognizer tapGestureRecognizer27 = new TapGestureRecognizer();
            tapGestureRecognizer27.Tapped += (s, e) => {
                YoutubeClick(7);
            };
            Video7Button.GestureRecognizers.Add(tapGestureRecognizer27);

            TapGestureRecognizer tapGestureRecognizer28 = new TapGestureRecognizer();
            tapGestureRecognizer28.Tapped += (s, e) => {
                YoutubeClick(8);
            };
            Video8Button.GestureRecognizers.Add(tapGestureRecognizer28);

            TapGestureRecognizer tapGestureRecognizer29 = new TapGestureRecognizer();
            tapGestureRecognizer29.Tapped += (s, e) => {
                YoutubeClick(9);
            };
            Video9Button.GestureRecognizers.Add(tapGestureRecognizer29);

            TapGestureRecognizer tapGestureRecognizer30 = new TapGestureRecognizer();
            tapGestureRecognizer30.Tapped += (s, e) => {
                YoutubeClick(10);
            };
            Video10Button.GestureRecognizers.Add(tapGestureRecognizer30);

        }
		/// <summary>
		/// Collects the slot's attachments of the given type and handles each one in turn: it
		/// downloads the file or reuses a saved copy, then opens a document right away or queues an
		/// image path. After the loop, images are shown through a photo viewer or PhotosPage.
		/// Because the method is async void, callers neither wait for it nor see its exceptions.
		/// </summary>
		async void DocImageClick(int DocNo, string FileType)
        {
            // When the binding context is not a MessageViewModel, the cast yields null and the tap
            // does nothing.
            var AttRec = BindingContext as MessageViewModel;
            if (AttRec != null)
			{
                // Stays null for a slot number outside 1 to 10, in which case the check further
                // down skips all work.
                List<Attachment_Info> AttRecAtt = null;
                if (DocNo == 1)
                {
                    // For example, DocNo 3 with "Images" keeps only the HW_Attachments_3 entries
                    // whose FileType equals "Images", in their original order.
                    AttRecAtt = (from a in AttRec.HW_Attachments_1 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 2)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_2 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 3)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_3 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 4)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_4 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 5)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_5 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 6)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_6 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 7)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_7 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 8)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_8 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 9)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_9 where a.FileType == FileType select a).ToList();
                }
                else if (DocNo == 10)
                {
                    AttRecAtt = (from a in AttRec.HW_Attachments_10 where a.FileType == FileType select a).ToList();
                }
                if (AttRecAtt != null)
                {
                    // These are static fields on Constants. The list is replaced on every tap, so
                    // it only ever holds the photos gathered by this call.
                    Constants.PhotosHomeWork = true;
                    Constants.PhotosHWList = new List<Models.PhotoGallery>();
                    // Documents open one at a time as the loop reaches them, so a slot with
                    // several documents opens several viewers in a row.
                    foreach (var AttRecs in AttRecAtt)
                    {
                        // Only attachments flagged IsDownload go through the download and cache
                        // path. Every other attachment falls through to the plain handling after
                        // this block.
                        if (AttRecs.IsDownload)
                        {
                            try
                            {
                                // The loading mask is shown separately for each attachment, and
                                // every exit from this try block hides it again.
                                UserDialogs.Instance.ShowLoading("Loading", MaskType.Clear);
                                using (var client = new System.Net.Http.HttpClient())
                                {
                                    // Removes "thumb" wherever it directly follows a ']', e.g.
                                    // "a]thumb.jpg" becomes "a].jpg".
                                    var contentUrl = AttRecs.AttachementUrl.Replace("]thumb", "]");
                                    // For documents the download address comes from Subject rather
                                    // than from the attachment URL.
                                    if (AttRecs.FileType == "Documents")
                                    {
                                        contentUrl = AttRecs.Subject;
                                    }
                                    string sFileName = contentUrl.Substring(contentUrl.LastIndexOf('/') + 1);
                                    // A non-empty result is treated as the path of a copy already
                                    // saved on disk, and the download is then skipped.
                                    string sLocalFile = DependencyService.Get<IPicture_Details>().FileExistsToDisk(AttRec.FileType, sFileName);
                                    // Checks whether the last five characters contain a dot.
                                    // "notes.pdf" ends in "s.pdf" and passes, while an address
                                    // without an extension near its end gets a timestamped name
                                    // and is always downloaded. A URL shorter than five characters
                                    // makes Substring throw, which the catch below turns into the
                                    // alert.
                                    if (!contentUrl.Substring(contentUrl.Length - 5).Contains("."))
                                    {
                                        sLocalFile = "";
                                        sFileName = "f" + DateTime.Now.ToString("yyyyMMddhhmmssfff") + AttRec.Extension;
                                    }
									// This is the cached-file path: it updates the database record
									// and the in-memory attachment, then moves on to the next
									// attachment without any network call.
									if (sLocalFile != "")
									{
                                        // The database record is looked up by the attachment's Id.
                                        // If it is found, its local path is stored and it is
                                        // marked read with "Y".
                                        var eCommRec = App.Database.Get_eCommunicationById(AttRecs.Id);
                                        if (eCommRec != null)
                                        {
                                            eCommRec.content_url_local = sLocalFile;
                                            eCommRec.isRead = "Y";
                                            App.Database.Modify_eCommunication_Read(eCommRec);
                                        }
                                        if (AttRecs.FileType == "Documents")
                                        {
                                            // Subject now holds the local path, so a later tap
                                            // that skips the download opens this file directly.
                                            AttRecs.Subject = sLocalFile;
                                            DependencyService.Get<IDocumentView>().DocumentView(sLocalFile, sLocalFile, "");
                                            UserDialogs.Instance.HideLoading();
                                            // The continue statements here skip the general
                                            // handling after the download block, which would
                                            // otherwise open the document or add the photo a
                                            // second time.
                                            continue;
                                        }
                                        else
                                        {
                                            AttRecs.AttachementUrl = sLocalFile;
                                            UserDialogs.Instance.HideLoading();
                                            Constants.PhotosHWList.Add(new Models.PhotoGallery
                                            {
                                                Path_Small = AttRecs.AttachementUrl
                                            });
                                            continue;
                                        }
                                    }
                                    // ResponseHeadersRead lets the call return once the headers
                                    // arrive; the whole body is then read into memory on the next
                                    // line.
                                    using (var response = await client.GetAsync(contentUrl, System.Net.Http.HttpCompletionOption.ResponseHeadersRead))
                                    {
                                        // A non-success status throws here, and the catch below
                                        // hides the mask and shows the alert for this attachment.
                                        response.EnsureSuccessStatusCode();
                                        var fileContent = await response.Content.ReadAsByteArrayAsync();

                                        // The platform service writes the bytes and returns the
                                        // saved path. When it returns null, nothing is opened or
                                        // queued and control falls through to hide the mask.
                                        var sFilePath = DependencyService.Get<IPicture_Details>().SaveFileToDisk(fileContent, AttRecs.Extension, AttRecs.FileType, sFileName);
                                        if (sFilePath != null)
                                        {
                                            var eCommRec = App.Database.Get_eCommunicationById(AttRecs.Id);
                                            if (eCommRec != null)
                                            {
                                                eCommRec.content_url_local = sFilePath;
                                                eCommRec.isRead = "Y";
                                                App.Database.Modify_eCommunication_Read(eCommRec);
                                                // The download flag and loading icon are cleared
                                                // only when a database record exists. Without a
                                                // record, the next tap downloads the file again.
                                                AttRecs.IsDownload = false;
                                                AttRecs.LoadingIcon = "";
                                            }
                                            // A downloaded document opens at once. A downloaded
                                            // image has its path queued for the viewer used after
                                            // the loop.
                                            if (AttRecs.FileType == "Documents")
                                            {
                                                AttRecs.Subject = sFilePath;
                                                DependencyService.Get<IDocumentView>().DocumentView(sFilePath, sFilePath, "");
                                                UserDialogs.Instance.HideLoading();
                                                continue;
                                            }
                                            else
                                            {
                                                AttRecs.AttachementUrl = sFilePath;
                                                UserDialogs.Instance.HideLoading();
                                                Constants.PhotosHWList.Add(new Models.PhotoGallery
                                                {
                                                    Path_Small = AttRecs.AttachementUrl
                                                });
                                            }
                                        }
                                    }
                                }
                                // Reached after an image download or a null save path; the mask is
                                // hidden before the next attachment.
                                UserDialogs.Instance.HideLoading();
                                continue;
                            }
                            catch (Exception ex)
                            {
                                // A failure only affects this attachment; the loop goes on with
                                // the rest.
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.Alert("Unable to load the attachment.");
                                continue;
                            }
                        }
                        // Attachments that need no download are handled from the paths they
                        // already hold: Subject for documents, AttachementUrl for images.
                        if (AttRecs.FileType == "Documents")
                        {
                            DependencyService.Get<IDocumentView>().DocumentView(AttRecs.Subject, AttRecs.Subject, "");
                        }
                        else
                        {
                            Constants.PhotosHWList.Add(new Models.PhotoGallery
                            {
                                Path_Small = AttRecs.AttachementUrl
                            });
                        }
                    }
                    // Documents were already opened inside the loop, so only images need a
                    // follow-up view here.
                    if (FileType == "Images")
                    {
                        // Only the Android branch depends on how many photos were collected. Other
                        // devices always navigate to PhotosPage through the master page.
                        if (App.DisplaySettings.GetDevice() == "Android")
                        {
                            // On Android with at least one photo, the native viewer receives
                            // every photo's path.
                            if (Constants.PhotosHWList.Count > 0)
                            {
                                // Passes the collected paths as an array, in the same order as the
                                // attachments were processed.
                                DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PhotosHWList.Select(p => p.Path_Small).ToArray());
                            }
                            else
							{
                                // The major version is read from the version string up to its
                                // first dot. Version 5 or above navigates through the master
                                // page. Older versions push onto the page holding the list, which
                                // requires this cell's Parent to be a ListView inside a
                                // ContentPage, or the casts throw.
                                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                                    ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                                else
                                    ((ContentPage)((ListView)Parent).Parent).Navigation.PushAsync(new PhotosPage());
                            }
                        }
                        else
                        {
                            ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotosPage());
                        }
                    }
                }
			}
        }

        /// <summary>
        /// For the chosen slot, marks each matching attachment read in the local database and opens
        /// its Subject in the platform document viewer. This method has no try block, so any
        /// exception from the database or viewer reaches the tap handler.
        /// </summary>
        private void YoutubeClick(int VideoNo)
        {
            // A binding context of any other type makes the cast yield null, and nothing happens.
            MessageViewModel data = this.BindingContext as MessageViewModel;

            if (data != null)
            {
                // Stays null for a slot number outside 1 to 10, which skips the loop.
                List<Attachment_Info> ytList = null;

                if (VideoNo == 1)
                {
                    // Keeps only the slot's attachments whose FileType equals the fixed literal
                    // used in every branch below.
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

                if (ytList != null)
                {
                    foreach (var share in ytList)
                    {
                        // The record is found by attachment Id. When it is absent, the database is
                        // left alone but the attachment is still opened.
                        eCommunicationsLocal item = App.Database.Get_eCommunicationById(share.Id);

                        if (item != null)
                        {
                            // The attachment URL is stored as the local path as-is; nothing is
                            // downloaded on this path.
                            item.content_url_local = share.AttachementUrl;
                            item.isRead = "Y";
                            App.Database.Modify_eCommunication_Read(item);
                        }

                        // Each matching attachment opens its own viewer, one after another.
                        DependencyService.Get<IDocumentView>().DocumentView(share.Subject, share.Subject, "");
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the binding context changes.
        /// </summary>
        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Passes the bound message's CommunicationId and Id to the page that shows this cell.
        /// </summary>
        private void DeleteCtrl_Clicked(object sender, EventArgs e)
        {
            // Without a MessageViewModel as binding context, the click is ignored.
            MessageViewModel BindedData = this.BindingContext as MessageViewModel;

            if (BindedData != null)
            {
                // The page holding the list does the removal; the cell only passes both ids.
                Element objPreviewPage = Parent;
                // Walks up the Parent chain until it reaches a CommunicationPreviewPage. The cell
                // must sit somewhere below such a page, because the walk stops nowhere else.
                while (!(objPreviewPage is CommunicationPreviewPage))
                    objPreviewPage = objPreviewPage.Parent;
                ((CommunicationPreviewPage)objPreviewPage).DeleteItem(BindedData.CommunicationId, BindedData.Id);
            }
        }
    }
}
