/*
 * Plays a video from a YouTubeUri inside a popup, sizing the video and its frame to the screen and
 * letting the user switch between portrait and landscape. The constructor sets an initial portrait
 * size from the width passed in. After that, each SizeChanged event calls Parent_PageSize with the
 * app's display-settings width and height. Parent_PageSize resizes FrameContainer and webVideo and
 * toggles which orientation button image is shown. The media event handlers only write to the
 * console.
 */
using System;
using TeachersApp.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Octane.Xamarin.Forms.VideoPlayer;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;

namespace TeachersApp
{
	public partial class YoutubePopupPage : PopupPage
	{

		/// <summary>
		/// Last portrait dimensions, overwritten by the constructor and by the UWP and portrait
		/// branches of Parent_PageSize.
		/// </summary>
		private double PortraitWidth, PortraitHeight;
    

		public YoutubePopupPage(YouTubeUri youtubeUrl, double PageWidth)
		{
			InitializeComponent();

            SizeChanged += YoutubePopupPage_SizeChanged;

            //Need to respond to different devices characteristics at different times

            PortraitHeight = ((PageWidth - 10) * 56.25) / (100);

            PortraitWidth = PageWidth;

            FrameContainer.WidthRequest = PageWidth ;
            FrameContainer.HeightRequest = PortraitHeight;
            webVideo.HeightRequest = PortraitHeight;
            webVideo.Source = youtubeUrl.Uri;
		}

        private void YoutubePopupPage_SizeChanged(object sender, EventArgs e)
        {
            // Sizes come from App.DisplaySettings, not from this popup's own Width and Height.
            Parent_PageSize(App.DisplaySettings.GetWidth(), App.DisplaySettings.GetHeight());
        }

        private void OnMediaOpened(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media opened.");
		}

		private void OnMediaFailed(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media failed.");
		}

		private void OnMediaEnded(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media ended.");
		}

		private void OnSeekCompleted(object sender, EventArgs e)
		{
			System.Console.WriteLine("Seek completed.");
		}

		private void VideoPlayer_OnPlayerStateChanged(object sender, VideoPlayerStateChangedEventArgs e)
		{
			switch (e.CurrentState)
			{
				case PlayerState.Paused:
					break;
				case PlayerState.Playing:
					break;
				case PlayerState.Stopped:
					break;
			}
		}



        private void OnLogin(object sender, EventArgs e)
		{


        }

		public void Parent_PageSize(double width, double height)
		{
			// A zero width or height leaves the previous sizes and image visibility unchanged.
			if (width == 0)
				return;

			if (height == 0)
				return;




            // UWP uses a 48.25% ratio and hides both toggle images, so no orientation switch is
            // offered there. Example: width 1010 gives 1000 * 48.25 / 100 = 482.5.
            if(App.DisplaySettings.GetDevice() == "UWP")
            {
              PortraitHeight = ((width - 10) * 48.25) / (100);

              PortraitWidth = width;

              FrameContainer.Margin = new Thickness(5, 60, 5, 0);
              FrameContainer.WidthRequest = PortraitWidth - 10;
              FrameContainer.HeightRequest = PortraitHeight;
              webVideo.WidthRequest = PortraitWidth - 10;
              webVideo.HeightRequest = PortraitHeight;
              LandscapeImage.IsVisible = false;
              PortraitImage.IsVisible = false; 

            } else {

                if (width > height)
                {
                    // Landscape: the video and frame fill the full reported width and height with
                    // no margin, and the portrait image is shown to switch back.
                    var presentheight = (width * 56.25) / (100);

                    webVideo.HeightRequest = height;
                    webVideo.WidthRequest = width;

                    FrameContainer.Margin = new Thickness(0, 0, 0, 0);
                    FrameContainer.WidthRequest = width; ;
                    FrameContainer.HeightRequest = height;
                    LandscapeImage.IsVisible = false;
                    PortraitImage.IsVisible = true;
                }
                else
                {
                    // Portrait: same 16:9 ratio as the constructor, with a 5-unit inset on each
                    // side (hence width - 10) and a 60-unit top margin.
                    PortraitHeight = ((width - 10) * 56.25) / (100);

                    PortraitWidth = width;

                    FrameContainer.Margin = new Thickness(5, 60, 5, 0);
                    FrameContainer.WidthRequest = PortraitWidth - 10;
                    FrameContainer.HeightRequest = PortraitHeight;
                    webVideo.WidthRequest = PortraitWidth - 10;
                    webVideo.HeightRequest = PortraitHeight;
                    LandscapeImage.IsVisible = true; 
                    PortraitImage.IsVisible = false;

                }

            }
		}


        private void OnLandscapeButtonTapped(object sender, EventArgs e)
        {
            // Only the image toggle happens here; any change to allowed orientation depends on
            // whoever subscribes to this message.
            MessagingCenter.Send(this, "AllowLandscape");
            LandscapeImage.IsVisible = false;
            PortraitImage.IsVisible = true;
        }

        private void OnPortraitButtonTapped(object sender, EventArgs e)
        {
            MessagingCenter.Send(this, "PreventLandscape");
            LandscapeImage.IsVisible = true;
            PortraitImage.IsVisible = false;
        }

        private async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync();


            // PreventLandscape is sent after every popup has been removed, whichever orientation
            // was last chosen.
            MessagingCenter.Send(this, "PreventLandscape");

        }
    }
}
