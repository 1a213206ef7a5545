/*
 * Shows a page of photo thumbnails loaded either from a web service for the selected photo type or
 * from a homework photo list held in Constants. The constructor picks the mode once, from the
 * one-shot Constants.PhotosHomeWork flag, then starts GetPhotosList without awaiting it.
 * GetPhotosList rebuilds two stacks from the same records: plain thumbnails, and preview images
 * that open PhotoViewPage on tap and zoom on pinch. In web mode an Upload toolbar item opens
 * PhotosNewPage modally, and the list reloads when it closes only if Constants.PhotoTypeSaved was
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PhotosPage : ContentPage
    {
        /// <summary>
        /// True for the web photo-type gallery; set to false in the constructor when the page is
        /// opened for homework photos, which also hides the Upload item and the type suffix in the
        /// title.
        /// </summary>
        bool IsWeb = true;
        List<PhotoGallery> PhotosList;

        public PhotosPage()
        {
            InitializeComponent();

            TitleLabel.Text = "Photos";

            if (Constants.PhotosHomeWork)
            {
                IsWeb = false;
                // The flag is consumed here, so the next PhotosPage built defaults to web mode
                // unless the flag is set again.
                Constants.PhotosHomeWork = false;
            }

            if (IsWeb)
            {
                ToolbarItems.Add(new ToolbarItem("Upload", null, SelectAll, ToolbarItemOrder.Primary, 0));
            }
            

            if (IsWeb)
            {
                this.Title = "Photos - " + Constants.SelPhotoTypeRecord.PhotoType;
            }   
            else
            {
                this.Title = "Photos";
            }

            // Async void call: the constructor returns before the list is loaded, and the loading
            // dialog covers the page until the loop finishes.
            GetPhotosList();
        }

        private void BackClick()
        {
            ((eMasterPage)Application.Current.MainPage).SendBackButtonPressed();
        }

        private async void SelectAll()
        {
            PhotosNewPage popupPage = new PhotosNewPage();

            // The reload decision is made when the modal closes, not when it opens.
            popupPage.Disappearing += ModelPage_Disappearing;

            await Navigation.PushModalAsync(popupPage);
        }

        private void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if (Constants.PhotoTypeSaved)
            {
                GetPhotosList();
            }

            // Cleared even when no reload happened, so a later modal closed without saving does
            // not trigger a stale reload.
            Constants.PhotoTypeSaved = false;
        }

        private async void GetPhotosList()
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);

            // Both stacks are cleared first so a reload replaces the photos instead of appending
            // duplicates.
            stackLayout.Children.Clear();
            PreviewStackLayout.Children.Clear();

            if (IsWeb)
            {
                PhotosList = await App.TodoManager.GetPhotosListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId, Constants.SelPhotoTypeRecord.PhotoTypeId);
            }
            else
            {
                PhotosList = Constants.PhotosHWList;
            }

            foreach (PhotoGallery photoGalleryRecord in this.PhotosList)
            {
                UriImageSource imageSource = new UriImageSource();
                // Path_Small must be an absolute URI string, since the Uri constructor throws on
                // anything else.
                imageSource.Uri = new Uri(photoGalleryRecord.Path_Small);
                FFImageLoading.Forms.CachedImage cachedImage = new FFImageLoading.Forms.CachedImage
                {
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = Color.White,
                    DownsampleToViewSize = true,
                    RetryCount = 0,
                    RetryDelay = 500,
                    FadeAnimationEnabled = true,
                    Source = photoGalleryRecord.Path_Small,
                    LoadingPlaceholder = "loading.gif"
                };

                // The preview copy takes the page width as measured at load time; the request does
                // not follow later size changes.
                FFImageLoading.Forms.CachedImage cachedImage1 = new FFImageLoading.Forms.CachedImage
                {
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = Color.White,
                    DownsampleToViewSize = true,
                    RetryCount = 0,
                    RetryDelay = 500,
                    FadeAnimationEnabled = true,
                    Source = photoGalleryRecord.Path_Small,
                    LoadingPlaceholder = "loading.gif",
                    WidthRequest = this.Width
                };

                TapGestureRecognizer tapGesture4 = new TapGestureRecognizer();
                tapGesture4.Tapped += (sender, e) =>
                {
                };

                cachedImage.GestureRecognizers.Add(tapGesture4);

                TapGestureRecognizer tapGesture5 = new TapGestureRecognizer();
                tapGesture5.Tapped += (sender, e) =>
                {
                    // Source was assigned a string, which Xamarin.Forms turns into either a
                    // UriImageSource or a FileImageSource, so both kinds are read back to the
                    // original path here.
                    ImageSource tappedSource = (sender as FFImageLoading.Forms.CachedImage).Source;
                    string FileName = tappedSource is UriImageSource ? ((UriImageSource)tappedSource).Uri.OriginalString : ((FileImageSource)tappedSource).File;
                    // PhotoViewPage reads the path from Constants.PreviewImage, so it must be set
                    // before navigating.
                    Constants.PreviewImage = FileName;
                    if (App.DisplaySettings.GetDevice() == "Android")
                    {
                        // The part of the version string before the first dot is taken as the major version,
                        // e.g. "4.4.2" gives 4.
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) < 5) 
                        {
                            ((this.Parent as ListView).Parent as ContentPage).Navigation.PushAsync(new PhotoViewPage());
                        }
                        else
                        {
                            ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotoViewPage());
                        }
                    }
                    else
                    {
                        ((eMasterPage)Application.Current.MainPage).NavigateTo(new PhotoViewPage());
                    }
                };

                cachedImage1.GestureRecognizers.Add(tapGesture5);

                PinchGestureRecognizer pinchGesture = new PinchGestureRecognizer();
                // This handler scales and moves the page's Content rather than the tapped image,
                // and every preview image shares the same offset and scale fields.
                pinchGesture.PinchUpdated += (s, e) =>
                {
                    if (e.Status == GestureStatus.Started)
                    {
                        // Store the current scale factor applied to the wrapped user interface element,
                        // and zero the components for the center point of the translate transform.
                        startScale = Content.Scale;
                        Content.AnchorX = 0;
                        Content.AnchorY = 0;
                    }

                    if (e.Status == GestureStatus.Running)
                    {
                        // Calculate the scale factor to be applied.
                        currentScale += (e.Scale - 1) * startScale;
                        // Keeps the zoom at no less than the original size; with startScale 1 and
                        // a pinch scale of 0.8, currentScale would drop by 0.2 but is held at 1
                        // once it falls below 1.
                        currentScale = Math.Max(1, currentScale);

                        // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                        // so get the X pixel coordinate.
                        double renderedX = Content.X + xOffset;
                        // deltaX is the element's left edge as a fraction of the page width,
                        // subtracted from the relative ScaleOrigin so the origin is measured
                        // within the scaled element.
                        double deltaX = renderedX / Width;
                        double deltaWidth = Width / (Content.Width * startScale);
                        double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                        // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                        // so get the Y pixel coordinate.
                        double renderedY = Content.Y + yOffset;
                        double deltaY = renderedY / Height;
                        double deltaHeight = Height / (Content.Height * startScale);
                        double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                        // Calculate the transformed element pixel coordinates.
                        double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                        double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                        // Apply translation based on the change in origin.
                        Content.TranslationX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                        Content.TranslationY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                        // Apply scale factor
                        Content.Scale = currentScale;
                    }

                    if (e.Status == GestureStatus.Completed)
                    {
                        // Store the translation delta's of the wrapped user interface element.
                        xOffset = Content.TranslationX;
                        yOffset = Content.TranslationY;
                    }
                };

                cachedImage1.GestureRecognizers.Add(pinchGesture);
                stackLayout.Children.Add(cachedImage);
                PreviewStackLayout.Children.Add(cachedImage1);
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }
        public double CurrentZoomFactor { get; set; }
        public double CurrentXOffset { get; set; }
        public double CurrentYOffset { get; set; }

        /// <summary>
        /// Page-level pan offsets carried between pinches; they start at 0.
        /// </summary>
        double xOffset, yOffset;

        double startScale;
        /// <summary>
        /// Starts at 0, so the first running update is lifted to 1 by the floor in the pinch
        /// handler.
        /// </summary>
        double currentScale;

        private void ReloadImage()
        {
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the pop animation
            // ends.
            this.Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // The spacer height is only set when safe-area handling is enabled; otherwise it keeps
            // its current height.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }
    }

    internal static class DoubleExtensions
    {
        /// <summary>
        /// Returns self bounded to the range min to max, e.g. 5 clamped to 0..3 gives 3 and -2
        /// gives 0.
        /// </summary>
        public static double Clamp(this double self, double min, double max)
        {
            // If min is greater than max, the outer Math.Min wins and max is returned.
            return Math.Min(max, Math.Max(self, min));
        }
    }
}
