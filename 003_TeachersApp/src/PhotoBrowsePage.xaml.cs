/*
 * Gathers picked photos as byte arrays: the pick handler asks a platform media service to open the
 * gallery, and results arrive as an "ImagesSelected" message from App, which is handled only while
 * the page is on screen.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoBrowsePage : ContentPage
    {
        private List<byte[]> _images;
        /// <summary>
        /// Built once in the constructor so that subscribe and unsubscribe refer to the same
        /// handler.
        /// </summary>
        private Action<App, List<byte[]>> _onImagesSelected;

        public PhotoBrowsePage()
        {
            InitializeComponent();
            TitleLabel.Text = "";
            _images = new List<byte[]>();
            var imagesDS = new List<ImageSource>();
            _onImagesSelected = (s, images) =>
            {
                foreach (var image in images)
                {
                    var imageTemp = new Xamarin.Forms.Image();
                    imageTemp.Source = ImageSource.FromStream(() => { return new System.IO.MemoryStream(image); });
                    imagesDS.Add(imageTemp.Source);
                    // Appends, so each later message adds to earlier photos.
                    _images.Add(image);
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<App, List<byte[]>>(this, "ImagesSelected", _onImagesSelected);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Messages sent while the page is hidden are not received.
            MessagingCenter.Unsubscribe<App, List<byte[]>>(this, "ImagesSelected");
        }

        private void PickPhoto(Object sender, EventArgs e)
        {
            DependencyService.Get<IMediaService>().OpenGallery();
        }

        private void BackButtonPressed(Object sender, EventArgs e)
        {

        }
        
    }
}
