/*
 * Handles the list cell for an outgoing video message. Tapping its image or its video control
 * first marks the stored message as read and saves its attachment URL locally. It then treats the
 * message subject as a YouTube link. A resolved stream opens in a popup sized to the display
 * width. A result with no stream URI opens the subject as an external link.
 */
namespace TeachersApp.CustomCells
{
	using System;
	using Xamarin.Forms;
	using Rg.Plugins.Popup.Services;
	using TeachersApp.Models;

	[Xamarin.Forms.Internals.Preserve(AllMembers = true)]
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class OutgoingVideoTemplate : ViewCell
	{
		public OutgoingVideoTemplate()
		{
			this.InitializeComponent();

			var imageTap = new TapGestureRecognizer();
			imageTap.Tapped += Photo_Tapped;
			imagePhoto.GestureRecognizers.Add(imageTap);
			VideoCtrl.GestureRecognizers.Add(imageTap);
		}

		private async void Photo_Tapped(object sender, EventArgs e)
		{
			MessageViewModel image_view = (sender as Image).BindingContext as MessageViewModel;

			if (image_view != null)
			{
				// The local copy is updated before playback is attempted, so the message stays
				// marked read even if the video cannot be resolved.
				var local = App.Database.Get_eCommunicationById(image_view.Id);

				if (local != null)
				{
					local.content_url_local = image_view.AttachementUrl;
					local.isRead = "Y";

					App.Database.Modify_eCommunication_Read(local);
				}

				string url = image_view.Subject;

				// The video id is the text after the last slash: a subject ending in /abc123 gives
				// abc123, and a subject with no slash gives -1 here, so the whole subject is used.
				int index = url.LastIndexOf("/");

				YouTubeUri media = null;
				try
				{
					// The 480p and 720p quality values are passed together in one request.
					media = await YouTube.GetVideoUriAsync(url.Substring(index + 1), YouTubeQuality.Quality480P, YouTubeQuality.Quality720P);
				}
				catch (Exception)
				{
					// Any exception is swallowed and handled the same as getting no result.
					media = null;
				}

				// A null result leaves the tap with no visible effect beyond the read update.
				if (media != null)
				{
					if (media.Uri == null)
					{
						Device.OpenUri(new Uri(image_view.Subject));
					}
					else
					{
						YoutubePopupPage popup = new YoutubePopupPage(media, App.DisplaySettings.GetWidth());

						await PopupNavigation.Instance.PushAsync(popup, true);
					}
				}
			}
		}

		private void Show_Photo(MessageViewModel obj)
		{
			Constants.PhotosHomeWork = true;

			Constants.PhotosHWList = new System.Collections.Generic.List<TeachersApp.Models.PhotoGallery>();
			Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = obj.AttachementUrl });

			if (Constants.PhotosHWList.Count > 1)
			{
				if (App.DisplaySettings.GetDevice() == "Android")
				{
					if (Constants.PhotosHWList.Count > 0)
					{
						DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PhotosHWList[0].Path_Small);
					}
					else
					{
						if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
						{
							(Application.Current.MainPage as eMasterPage).NavigateTo(new PhotosPage());
						}
						else
						{
							((this.Parent as ListView).Parent as ContentPage).Navigation.PushAsync(new PhotosPage());
						}
					}
				}
				else
				{
					(Application.Current.MainPage as eMasterPage).NavigateTo(new PhotosPage());
				}
			}
			else
			{
				Constants.PreviewImage = obj.AttachementUrl;

				if (App.DisplaySettings.GetDevice() == "Android")
				{
					DependencyService.Get<INativePages>().StartPhotoViewerAndroid(Constants.PreviewImage);
				}
				else
				{
					(Application.Current.MainPage as eMasterPage).NavigateTo(new PhotoViewPage());
				}
			}
		}
	}
}
