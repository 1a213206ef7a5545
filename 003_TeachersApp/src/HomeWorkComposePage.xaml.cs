using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using System.IO;
using ImageCircle.Forms.Plugin.Abstractions;
using Syncfusion.SfChart.XForms;
using Syncfusion.SfRotator.XForms;
using FFImageLoading.Forms;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeWorkComposePage : ContentPage
    {
        /// <summary>
        /// Next serial number for an added item. It only grows, even after deletions, so each slno
        /// in AttachmentList stays distinct and the delete icons can find their item by it.
        /// OnNextButtonClicked renumbers the items but does not change this counter.
        /// </summary>
        int PreviewRowNo = 1;
        /// <summary>
        /// Every item of the message in the order it was added. Text items have content_type
        /// "Text"; the rest are "Image", "Document" or whatever type the video page stored.
        /// Fill_Preview and OnNextButtonClicked both read the list with text items grouped first.
        /// </summary>
        List<eCommunications_Trans> AttachmentList = new List<eCommunications_Trans>();
        /// <summary>
        /// Record sent to the server. It is filled in the constructor, gets its Attachments just
        /// before saving, and is then replaced by the object the save call returns.
        /// </summary>
        eCommunications CommunicationRecord = new eCommunications();
        /// <summary>
        /// Reads the selection made on earlier pages from Constants, so those values must be set
        /// before this page is created.
        /// </summary>
        [Obsolete]
        public HomeWorkComposePage()
        {
            InitializeComponent();
            // Counts the comma-separated entries of SelStudents, so "12,15,20" shows "Students:
            // 3". An empty string still splits into one entry and shows 1.
            StudentsLabel.Text = "Students: " + Constants.SelStudents.Split(',').Count().ToString();
            DateTimeLabel.Text = Constants.CommDate.ToString("dd-MM-yy HH:mm tt");
            MainTitleLabel.Text = Constants.CommTitle;
            this.Title = Constants.CommTitle;
            ClassLabel.Text = "Class: " + Constants.SelClsNames;

            // Starts the entry empty. The focus handlers below swap between empty text and the
            // "Type Here" placeholder, and every add handler treats both as no description.
            DescriptionEntry.Text = "";
            CommunicationRecord.title = Constants.CommTitle;
            CommunicationRecord.tdate = Constants.CommDate;
            CommunicationRecord.students = Constants.SelStudents;
            // The ids come from Constants.UserInfo: its StudentId goes to emp_id and its SchoolId
            // to communication_id.
            CommunicationRecord.emp_id = Constants.UserInfo.StudentId;
            CommunicationRecord.campusId = Constants.UserInfo.CampusId;
            CommunicationRecord.category_Id = Constants.SelCommCategoryId;
            CommunicationRecord.communication_id = Constants.UserInfo.SchoolId;
            // Starts empty; the real list is set in OnNextButtonClicked from AttachmentList.
            CommunicationRecord.Attachments = new List<eCommunications_Trans>();

            // Takes the part of the version string before the first dot, so "4.4.2" gives 4 and
            // hides the back button on Android below 5.
            if (App.DisplaySettings.GetDevice() == "Android" && (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) < 5))
            {
                BackButton.IsVisible = false;
            }

            // Buttons are wired through tap recognizers rather than Clicked events, each calling
            // the matching handler below. The attach button opens the document picker.
            var tgr = new TapGestureRecognizer();
            tgr.Tapped += (object sender, EventArgs e) =>
            {
                CameraButton_Clicked();
            };
            CameraButton.GestureRecognizers.Add(tgr);

            var tgr1 = new TapGestureRecognizer();
            tgr1.Tapped += (object sender, EventArgs e) =>
            {
                PhotosButton_Clicked();
            };
            PhotosButton.GestureRecognizers.Add(tgr1);
            
            var tgr2 = new TapGestureRecognizer();
            tgr2.Tapped += (object sender, EventArgs e) =>
            {
                VideoButton_Clicked();
            };
            VideoButton.GestureRecognizers.Add(tgr2);
            
            var tgr3 = new TapGestureRecognizer();
            tgr3.Tapped += (object sender, EventArgs e) =>
            {
                DocumentButton_Clicked();
            };
            AttachButton.GestureRecognizers.Add(tgr3);

            var tgr4 = new TapGestureRecognizer();
            tgr4.Tapped += (object sender, EventArgs e) =>
            {
                AddButton_Clicked();
            };
            AddButton.GestureRecognizers.Add(tgr4);


            var tgr8 = new TapGestureRecognizer();
            tgr8.Tapped += (object sender, EventArgs e) =>
            {
                OnBackButtonClicked();
            };
            BackButton.GestureRecognizers.Add(tgr8);


            var tgr7 = new TapGestureRecognizer();
            tgr7.Tapped += (object sender, EventArgs e) =>
            {
                OnNextButtonClicked();
            };
            NextButton.GestureRecognizers.Add(tgr7);
        }

        /// <summary>
        /// Lets the user pick a file and reads it fully into memory. The file is added as a
        /// "Document" item only when its extension is one of the listed office, PDF or audio types;
        /// any other file is read and then dropped without a message.
        /// </summary>
        async void DocumentButton_Clicked()
        {
            try
            {
                Xamarin.Essentials.FileResult result = await Xamarin.Essentials.FilePicker.PickAsync();

                if (result != null)
                {
                    // The loading overlay is hidden both on the normal path and in the catch
                    // block, so a failure while reading does not leave it on screen.
                    UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                    Stream fileStream = await result.OpenReadAsync();
                    byte[] FileBytes;
                    using (var memoryStream = new System.IO.MemoryStream())
                    {
                        // The bytes are copied into memory because the item keeps the file content
                        // itself in fileBytes, not a path.
                        fileStream.CopyTo(memoryStream);
                        FileBytes = memoryStream.ToArray();
                        memoryStream.Dispose();
                    }
                    // Lowercasing makes the extension check ignore case. "Report.PDF" becomes
                    // "report.pdf", passes the .pdf test and gives content_ext ".pdf", while
                    // fileName keeps the original casing.
                    string lowfilename = result.FileName.ToLower();

                    if (lowfilename.EndsWith(".doc") | lowfilename.EndsWith(".docx") | lowfilename.EndsWith(".mp3") | lowfilename.EndsWith(".m4a") | lowfilename.EndsWith(".wav") | lowfilename.EndsWith(".pdf") | lowfilename.EndsWith(".ppt") | lowfilename.EndsWith(".pptx") | lowfilename.EndsWith(".xls") | lowfilename.EndsWith(".xlsx"))
                    {
                        // When the entry is empty or still shows the placeholder, a single space
                        // is stored, not an empty string. The same rule is repeated in each add
                        // handler.
                        string DescVal = " ";
                        if (DescriptionEntry.Text != "" & DescriptionEntry.Text != "Type Here")
                        {
                            DescVal = DescriptionEntry.Text;
                        }
                        // content_url stays empty for documents, so Fill_Preview never treats them
                        // as a video and picks an icon from the file name instead.
                        AttachmentList.Add(new eCommunications_Trans
                        {
                            content_type = "Document",
                            content_url = "",
                            description = DescVal,
                            fileBytes = FileBytes,
                            fileName = result.FileName,
                            slno = PreviewRowNo,
                            content_ext = Path.GetExtension(lowfilename)
                        });
                        PreviewRowNo = PreviewRowNo + 1;
                        Fill_Preview();
                    }
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Takes a photo with the media plugin and stores its bytes and local path as an "Image"
        /// item. It returns without adding anything if there is no file.
        /// </summary>
        async void CameraButton_Clicked()
        {
            
            try
            {
                // Initialize runs before the availability checks and TakePhotoAsync. A device
                // without a camera or without photo support gets an alert, and nothing is added.
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await DisplayAlert("No Camera", ":( No camera available.", "OK");
                    return;
                }
                // The photo is taken at medium size and quality 90, which limits the bytes kept in
                // memory for the item.
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Medium,
                    CompressionQuality = 90
                });
                // A null file comes back when no photo was taken, for example when the capture is
                // cancelled.
                if (file == null)
                    return;

                MemoryStream ms = new MemoryStream();
                file.GetStream().CopyTo(ms);
                byte[] FileBytes = ms.ToArray();
                string DescVal = " ";
                if (DescriptionEntry.Text != "" & DescriptionEntry.Text != "Type Here")
                {
                    DescVal = DescriptionEntry.Text;
                }

                // The local path is used as both content_url and fileName; Fill_Preview uses
                // content_url as the image source.
                AttachmentList.Add(new eCommunications_Trans {
                    content_type="Image",
                    description= DescVal,
                    content_url=file.Path,
                    fileBytes = FileBytes,
                    fileName = file.Path,
                    slno = PreviewRowNo,
                    content_ext = Path.GetExtension(file.Path)
                }) ;
                PreviewRowNo = PreviewRowNo + 1;
                Fill_Preview();

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// When the page leaves the screen, drops any ImagesSelected subscription registered with
        /// this page as subscriber.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<App, List<PhotoFile>>(this, "ImagesSelected");
        }


        /// <summary>
        /// Opens the platform gallery through IMediaService, then waits for the App to publish the
        /// chosen photos as an "ImagesSelected" message.
        /// </summary>
        async void PhotosButton_Clicked()
        {
            try
            {
                // Removing any earlier subscription first stops a repeated tap from leaving more
                // than one handler attached to the message.
                MessagingCenter.Unsubscribe<App, List<PhotoFile>>((App)Application.Current, "ImagesSelected");
                MessagingCenter.Subscribe<App, List<PhotoFile>>((App)Application.Current, "ImagesSelected", (s, images) =>
                {
                    bool isupdated = false;
                    foreach (var item in images)
                    {
                        // Skips photos whose path is already in the list, so picking the same
                        // image again does not add it a second time.
                        if (AttachmentList.Where(a => a.content_url == item.Path).Count()==0)
                        {
                            isupdated = true;
                            byte[] FileBytes = item.Bytes;
                            string DescVal = " ";
                            if (DescriptionEntry.Text != "" & DescriptionEntry.Text != "Type Here")
                            {
                                DescVal = DescriptionEntry.Text;
                            }
                            AttachmentList.Add(new eCommunications_Trans
                            {
                                content_type = "Image",
                                description = DescVal,
                                content_url = item.Path,
                                fileBytes = FileBytes,
                                fileName = item.Path,
                                slno = PreviewRowNo,
                                content_ext = Path.GetExtension(item.Path)
                            });
                            PreviewRowNo = PreviewRowNo + 1;
                        }
                    }
                    // The preview is rebuilt only if at least one new photo was added.
                    if (isupdated)
                    {
                        Fill_Preview();
                    }
                    // The handler removes itself after one delivery, so later gallery messages are
                    // ignored until the button is tapped again.
                    MessagingCenter.Unsubscribe<App, List<PhotoFile>>((App)Application.Current, "ImagesSelected");
                });
                await DependencyService.Get<IMediaService>().OpenGallery();
            }
            catch (Exception e)
            {
                await DisplayAlert("Error", e.Message, "OK");
            }
        }

        [Obsolete]
        void OnBackButtonClicked()
        {
            Navigation.PushAsync(new HomeWorkCategoryPage());
        }


        /// <summary>
        /// Rebuilds the whole preview from AttachmentList on every call and replaces the content of
        /// PreviewScroll, so it has to run after every change to the list. Text items go into one
        /// grid and all other items into a second grid. Each row has a delete icon in an Auto-width
        /// column beside it. The method is async void because the Vimeo thumbnail lookup is
        /// awaited.
        /// </summary>
        async void Fill_Preview()
        {

            Grid FrameGridText = new Grid
            {
                BackgroundColor = Color.FromHex(Constants.text_bg_color),
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0)
            };
            FrameGridText.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            FrameGridText.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });




            Grid FrameGridImage = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0)
            };
            FrameGridImage.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            FrameGridImage.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });


            // IsText records whether any text item exists. Below, it decides whether the first
            // attachment card carries the title and date header.
            bool IsText = false;
            int rNo = 0;
            foreach (eCommunications_Trans Textrecord in AttachmentList.Where(a => a.content_type == "Text"))
            {
                IsText = true;
                // Each text item gets its own Auto row; rNo is the row index within FrameGridText.
                FrameGridText.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                Frame FrameText = new Frame
                {
                    HasShadow = true,
                    Padding = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(0),
                    BackgroundColor = Color.White,
                    BorderColor = Color.LightGray,
                    CornerRadius = 0
                };

                Grid gridtext = new Grid
                {
                    Padding = new Thickness(5, 2, 5, 2)
                };

                gridtext.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                gridtext.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                gridtext.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                Label Title = new Label
                {
                    TextColor = Color.FromHex(Constants.text_color),
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Text = Constants.CommTitle
                };
                // The title and date share row 0 of the card. The date label is aligned right, so
                // both fit on one line.
                gridtext.Children.Add(Title, 0, 0);

                Label DateTxt = new Label
                {
                    TextColor = Color.FromHex(Constants.text_color),
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End,
                    Text = Constants.CommDate.ToString("dd-MM-yy HH:mm tt")
                };
                gridtext.Children.Add(DateTxt, 0, 0);

                Label Textlabel = new Label
                {
                    TextColor = Color.FromHex(Constants.text_color),
                    FontSize = 14,
                    Text = Textrecord.description
                };




                gridtext.Children.Add(Textlabel, 0, 1);

                FrameText.Content = gridtext;


                FrameGridText.Children.Add(FrameText, 0, rNo);

                // AutomationId holds the item's slno as text, so the tap handler can find which
                // item to remove.
                Image deleteText = new Image
                {
                    Source = "delete.png",
                    HeightRequest = 25,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    AutomationId = Textrecord.slno.ToString()
                };

                var tgr = new TapGestureRecognizer();
                tgr.Tapped += (object sender, EventArgs e) =>
                {
                    // Finds the item by slno, removes it and rebuilds the preview. If no item has
                    // that slno, nothing happens.
                    string id = (sender as Image).AutomationId;
                    var deleteitem = AttachmentList.Where(a => a.slno == Convert.ToInt32(id)).FirstOrDefault();
                    if (deleteitem != null)
                    {
                        AttachmentList.Remove(deleteitem);
                        Fill_Preview();
                    }
                };
                deleteText.GestureRecognizers.Add(tgr);
                FrameGridText.Children.Add(deleteText, 1, rNo);

                rNo = rNo + 1;
            }

            // Row counting starts again at 0 for the attachment grid.
            rNo = 0;
            foreach ( eCommunications_Trans AttachRecord in AttachmentList.Where(a => a.content_type != "Text"))
            {
                Frame FrameImage = new Frame
                {
                    HasShadow = true,
                    Padding = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(0),
                    BackgroundColor = Color.FromHex(Constants.photo_bg_color),
                    BorderColor = Color.LightGray,
                    CornerRadius = 0
                };
                // Video links are recognized only by the YouTube short-link prefix or the Vimeo
                // prefix in content_url. They get the video background color; every other item
                // gets the photo color.
                if (AttachRecord.content_url.Contains("https://youtu.be/") | AttachRecord.content_url.Contains("https://vimeo.com"))
                {
                    FrameImage.BackgroundColor = Color.FromHex(Constants.video_bg_color);
                }
                else
                {
                    FrameImage.BackgroundColor = Color.FromHex(Constants.photo_bg_color);
                }

                Grid ImageGridInner = new Grid
                {
                    BackgroundColor = Color.FromHex(Constants.photo_bg_color),
                    Padding = new Thickness(2, 2, 2, 2),
                    Margin = new Thickness(0)
                };
                if (AttachRecord.content_url.Contains("https://youtu.be/") | AttachRecord.content_url.Contains("https://vimeo.com"))
                {
                    ImageGridInner.BackgroundColor = Color.FromHex(Constants.video_bg_color);
                }
                else
                {
                    ImageGridInner.BackgroundColor = Color.FromHex(Constants.photo_bg_color);
                }

                ImageGridInner.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // With no text items, the first attachment card gets an extra row for the title
                // and date header, since no text card shows them.
                if (!IsText & rNo == 0)
                {
                    ImageGridInner.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
                ImageGridInner.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                //photo-image
                if (AttachRecord.fileBytes.Length > 0)
                {
                    // slNo is the grid row for the picture: 1 when the header sits in row 0,
                    // otherwise 0.
                    int slNo = 0;
                    if (!IsText & rNo == 0)
                    {
                        Label Title1 = new Label
                        {
                            TextColor = Color.FromHex(Constants.photo_text_color),
                            FontSize = 14,
                            FontAttributes = FontAttributes.Bold,
                            Text = Constants.CommTitle
                        };
                        ImageGridInner.Children.Add(Title1, 0, 0);

                        Label DateTxt1 = new Label
                        {
                            TextColor = Color.FromHex(Constants.photo_text_color),
                            FontSize = 14,
                            FontAttributes = FontAttributes.Bold,
                            HorizontalOptions = LayoutOptions.End,
                            HorizontalTextAlignment = TextAlignment.End,
                            Text = Constants.CommDate.ToString("dd-MM-yy HH:mm tt")
                        };
                        ImageGridInner.Children.Add(DateTxt1, 0, 0);
                        slNo=slNo + 1;
                    }

                    string picstr = AttachRecord.content_url;
                    // Documents show an icon named after their extension, taken from the original
                    // fileName so its casing is kept: "Report.PDF" yields ".PDF" and then
                    // "PDF.png".
                    if (AttachRecord.content_type == "Document")
                    {
                        picstr = AttachRecord.fileName.Substring(AttachRecord.fileName.LastIndexOfAny(new char[] { '.' }));
                        picstr = picstr.Replace(".", "") + ".png";
                    }
                    // Images are cached on disk and downsampled to the view size. Photos fill the
                    // card, while the video thumbnails below are fitted inside it.
                    CachedImage photoImage = new CachedImage
                    {
                        Source = picstr,
                        Margin = new Thickness(0),
                        Aspect = Aspect.AspectFill,
                        CacheType = FFImageLoading.Cache.CacheType.Disk,
                        FadeAnimationEnabled = true,
                        BackgroundColor = Color.Transparent,
                        DownsampleToViewSize = true,
                        LoadingPlaceholder = "loading.gif",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    ImageGridInner.Children.Add(photoImage, 0, slNo);
                }
                else if (AttachRecord.content_url.Contains("https://youtu.be/") | AttachRecord.content_url.Contains("https://vimeo.com"))
                {
                    //videoplay
                    int slNo =0;
                    if (!IsText & rNo == 0)
                    {
                        Label titlev = new Label
                        {
                            TextColor = Color.FromHex(Constants.video_text_color),
                            FontSize = 15,
                            FontAttributes = FontAttributes.Bold,
                            Text = Constants.CommTitle
                        };
                        ImageGridInner.Children.Add(titlev, 0, 0);

                        Label dtxt = new Label
                        {
                            TextColor = Color.FromHex(Constants.video_text_color),
                            FontSize = 15,
                            FontAttributes = FontAttributes.Bold,
                            HorizontalOptions = LayoutOptions.End,
                            HorizontalTextAlignment = TextAlignment.End,
                            Text = Constants.CommDate.ToString("dd-MM-yy HH:mm tt")
                        };
                        ImageGridInner.Children.Add(dtxt, 0, 0);
                        slNo = slNo+1;
                    }
                    string thumb = "";
                    // For YouTube, the video id is the text after the short-link prefix. It is
                    // placed into the address of the medium-size thumbnail.
                    if (AttachRecord.content_url.Contains("https://youtu.be/"))
                    {
                        thumb = "http://img.youtube.com/vi/" + AttachRecord.content_url.Replace("https://youtu.be/", "") + "/mqdefault.jpg";
                    }
                    else
                    {
                        thumb = AttachRecord.content_url.Replace("https://vimeo.com/", "");
                        Vimeo vimeo = await App.TodoManager.GetVimeoAsync(thumb);
                        if (vimeo != null)
                        {
                            thumb = vimeo.thumbnail_medium;
                        }
                    }

                    CachedImage VideoImage = new CachedImage
                    {
                        Source = thumb,
                        Margin = new Thickness(0),
                        Aspect = Aspect.AspectFit,
                        CacheType = FFImageLoading.Cache.CacheType.Disk,
                        FadeAnimationEnabled = true,
                        BackgroundColor = Color.Transparent,
                        DownsampleToViewSize = true,
                        LoadingPlaceholder = "loading.gif",
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                    };
                    
                    ImageGridInner.Children.Add(VideoImage, 0, slNo);

                    // The play icon goes into the same cell as the thumbnail, so it is drawn on
                    // top of it.
                    Image playbutton = new Image
                    {
                        Source = "videoplay.png",
                        HeightRequest = 48,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    };
                    ImageGridInner.Children.Add(playbutton, 0, slNo);
                }

                FrameImage.Content = ImageGridInner;


                FrameGridImage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                FrameGridImage.Children.Add(FrameImage, 0, rNo);

                Image deleteImage = new Image
                {
                    Source = "delete.png",
                    HeightRequest = 25,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    AutomationId = AttachRecord.slno.ToString()
                };

                var tgr1 = new TapGestureRecognizer();
                tgr1.Tapped += (object sender, EventArgs e) =>
                {
                    string id = (sender as Image).AutomationId;
                    var deleteitem = AttachmentList.Where(a => a.slno == Convert.ToInt32(id)).FirstOrDefault();
                    if (deleteitem != null)
                    {
                        AttachmentList.Remove(deleteitem);
                        Fill_Preview();
                    }
                };
                deleteImage.GestureRecognizers.Add(tgr1);
                FrameGridImage.Children.Add(deleteImage, 1, rNo);


                rNo = rNo + 1;
            }

            // The outer grid puts the text block in row 0 and the attachments in row 1. Columns
            // are split 93 to 7, and both inner grids sit in the wider first column.
            Grid grdPreview = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0)
            };
            grdPreview.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(93, GridUnitType.Star) });
            grdPreview.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            grdPreview.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdPreview.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Row 0 stays empty when there are no text items. The attachment grid is always added,
            // even when it has no rows.
            if (IsText)
            {
                grdPreview.Children.Add(FrameGridText, 0, 0);
            }
            grdPreview.Children.Add(FrameGridImage,0, 1);
            PreviewScroll.Content = grdPreview;
        }

        [Obsolete]
        async void OnNextButtonClicked()
        {
            if (AttachmentList.Count == 0)
            {
                await DisplayAlert("", "Content information not found", "OK");
                return;
            }
            // Next is disabled while saving so a second tap cannot send the message again. Each
            // later return re-enables it, except the success path, which leaves the page.
            NextButton.IsEnabled = false;
            List<eCommunications_Trans> AttachmentListNew = new List<eCommunications_Trans>();
            bool istext = false;
            int rno = 1;
            // Renumbers in display order: text items first, starting at 1, then the other items
            // continuing on. Two texts and two images get slno 1, 2, 3 and 4.
            foreach (eCommunications_Trans Textrecord in AttachmentList.Where(a => a.content_type == "Text"))
            {
                istext = true;
                Textrecord.slno = rno;
                AttachmentListNew.Add(Textrecord);
                rno = rno + 1;
            }
            int RNo1 = 0;
            foreach (eCommunications_Trans AttachRecord in AttachmentList.Where(a => a.content_type != "Text"))
            {
                // These are the same objects as in AttachmentList, so the new slno and any cleared
                // description stay there even if the save fails and the preview is rebuilt.
                AttachRecord.slno = rno;
                // Only the first non-text item keeps its description, and only when there are no
                // text items. With three images and no text, the first keeps its description and
                // the other two get an empty one.
                if (!istext & RNo1 == 0)
                {
                    AttachmentListNew.Add(AttachRecord);
                }
                else
                {
                    AttachRecord.description = "";
                    AttachmentListNew.Add(AttachRecord);
                }
                rno = rno + 1;
                RNo1 = RNo1 + 1;
            }
            CommunicationRecord.Attachments = AttachmentListNew;
            // The connection is checked after renumbering. Going offline here leaves those changes
            // in the list, and the preview is rebuilt from it.
            if (!(CrossConnectivity.Current.IsConnected))
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                Fill_Preview();
                NextButton.IsEnabled = true;
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // The returned record replaces CommunicationRecord. Its result field must equal
            // "success" for the send to count; any other value is shown to the user as the
            // message.
            CommunicationRecord = await App.TodoManager.SaveeCommunicationAsync(CommunicationRecord);
            UserDialogs.Instance.HideLoading();
            if (CommunicationRecord.result == "success")
            {
                await DisplayAlert("", "eCommunication information successfully sent.", "OK");
                // When four or five pages are on the stack, every page above the root is removed
                // from the top down before HomePageNew is pushed. Other stack sizes keep all their
                // pages.
                var stack = Navigation.NavigationStack;
                if (stack.Count == 5)
                {
                    Navigation.RemovePage(stack[4]);
                    Navigation.RemovePage(stack[3]);
                    Navigation.RemovePage(stack[2]);
                    Navigation.RemovePage(stack[1]);
                }
                else if (stack.Count == 4)
                {
                    Navigation.RemovePage(stack[3]);
                    Navigation.RemovePage(stack[2]);
                    Navigation.RemovePage(stack[1]);
                }
                Navigation.PushAsync(new HomePageNew());
            }
            else
            {
                await DisplayAlert("", CommunicationRecord.result, "OK");
                Fill_Preview();
                NextButton.IsEnabled = true;
            }
        }


        void TitleEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Adds the entry text as a "Text" item and clears the entry. If the entry is empty or
        /// shows the placeholder, only an alert is shown.
        /// </summary>
        private void AddButton_Clicked()
        {
            if (DescriptionEntry.Text == "" | DescriptionEntry.Text == "Type Here")
            {
                DisplayAlert("", "Description not entered.", "OK");
            }
            else
            {
                // Fields a text item does not use are set to empty values rather than left null.
                AttachmentList.Add(new eCommunications_Trans
                {
                    content_type = "Text",
                    description= DescriptionEntry.Text,
                    slno = PreviewRowNo,
                    content_ext = "",
                    content_url="",
                    fileBytes=new byte[0],
                    fileName=""
                });
                PreviewRowNo = PreviewRowNo + 1;
                Fill_Preview();
                DescriptionEntry.Text = "";

            }
        }


        /// <summary>
        /// Opens the video page modally. The item is added only when that page disappears, through
        /// ModelPage_Disappearing.
        /// </summary>
        void VideoButton_Clicked()
        {
            var ModelPage = new VideoNewPage();
            ModelPage.Disappearing += ModelPage_Disappearing;
            Navigation.PushModalAsync(ModelPage);
        }

        /// <summary>
        /// Reads what the video page left in Constants: PhotoTypeSaved tells whether a link was
        /// saved, and VideoRecord holds its url and type. The flag is reset in every case, so a
        /// later close without saving adds nothing.
        /// </summary>
        private void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if (Constants.PhotoTypeSaved)
            {
                string DescVal = " ";
                if (DescriptionEntry.Text != "" & DescriptionEntry.Text != "Type Here")
                {
                    DescVal = DescriptionEntry.Text;
                }
                // The shared VideoRecord also gets the new slno before its fields are copied into
                // a fresh item.
                Constants.VideoRecord.slno = PreviewRowNo;
                AttachmentList.Add(new eCommunications_Trans {

                    content_url= Constants.VideoRecord.content_url,
                    content_type= Constants.VideoRecord.content_type,
                    slno= Constants.VideoRecord.slno,
                    description= DescVal,
                    content_ext="",
                    fileBytes = new byte[0],
                    fileName = ""
                });
                PreviewRowNo = PreviewRowNo + 1;
                Fill_Preview();
            }
            Constants.PhotoTypeSaved = false;
        }


        /// <summary>
        /// Together with the unfocused handler, makes "Type Here" act as a placeholder: it is
        /// cleared on focus and restored when the entry is left empty.
        /// </summary>
        void DescriptionEntry_Focused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals("Type Here"))
            {
                DescriptionEntry.Text = "";
            }
        }

        void DescriptionEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (DescriptionEntry.Text.Equals(""))
            {
                DescriptionEntry.Text = "Type Here";
            }
        }

        /// <summary>
        /// Pops this page with animation. Unlike OnBackButtonClicked, it returns to the previous
        /// page instead of pushing a new one.
        /// </summary>
        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// Sets the height of the iOSSafeArea element from AppSettings when IsSafeAreaEnabled is
        /// true; otherwise the height is left unchanged.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
