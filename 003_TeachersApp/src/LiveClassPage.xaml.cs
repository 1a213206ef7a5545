/*
 * Shows a live class: it turns the record's message_Id into a playable YouTube stream URL, plays
 * it in webVideo and hosts a chat bound to ChatMainViewModel. The constructor stores the record,
 * hides teacher-only buttons for students, sizes the video frame and calls StartLive. StartLive
 * runs again on a "GoStart" message, on a player error and when the video is toggled on. StartLive
 * copies the live class identifiers into the static Constants, which StopButtonPressed later sends
 * when stopping the class. Parent_PageSize lays the frame out again on each size change, choosing
 * a UWP, landscape full-screen or portrait layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Acr.UserDialogs;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.Border;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using TeachersApp.Styles;
using Syncfusion;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LiveClassPage : ContentPage
	{
		double PortraitWidth;
		double PortraitHeight;
		YouTubeUri YoutubeUrl;
		/// <summary>
		/// Last resolved stream URL, compared in StartLive so the player source is not reset when
		/// the same URL resolves again.
		/// </summary>
		private string prev_videoId = "";
		/// <summary>
		/// Holds the bare video or channel id first, then the resolved absolute stream URI.
		/// </summary>
		private string videoId = "";
		eCommunications hwRecord;
		private MainPageViewModel mpvm = new MainPageViewModel();
		private List<MessageViewModel> mvlist = new List<MessageViewModel>();

		public LiveClassPage(eCommunications HWRecord)
		{
			BindingContext = new ChatMainViewModel();
			InitializeComponent();

			hwRecord = HWRecord;
			Constants.LiveClassScheduleId = hwRecord.communication_id;
			this.SizeChanged += YoutubePopupPage_SizeChanged;

			// Students cannot open the student list or stop the class.
			if (Constants.UserInfo.IsStudent)
			{
				StudentsButton.IsVisible = false;
				StopButton.IsVisible = false;
			}
			

			TitleLabel.Text = "Live Class - " + HWRecord.title;
			// Height is 56.25% (9/16) of the width less 10 units of margin, e.g. width 400 gives
			// 390 * 0.5625 = 219.375.
			PortraitHeight = ((App.DisplaySettings.GetWidth()) - 10) * (56.25) / 100;
			PortraitWidth = App.DisplaySettings.GetWidth();

			FrameContainer.WidthRequest = App.DisplaySettings.GetWidth();
			FrameContainer.HeightRequest = PortraitHeight;
			webVideo.HeightRequest = PortraitHeight;

			// Teachers start with the video hidden and show it with VideoButton, so StartLive
			// below only publishes the identifiers for them.
			if (!Constants.UserInfo.IsStudent)
			{
				FrameContainer.IsVisible = false;
				VideoButton.IsEnabled = true;
			}

			StartLive();

			MessagingCenter.Subscribe<object>(this, "GoStart", (sender) =>
			{
				StartLive();
			});
		}

		private async void StartLive()
		{
			try
			{
				// A null or empty message_Id does nothing and leaves Constants and the player
				// unchanged.
				if (hwRecord.message_Id != null)
				{
					if (hwRecord.message_Id != "")
					{
						videoId = "";
						string liveClassId = "";

						// A youtu.be short link is stripped to its id; any other value is treated
						// as a channel and resolved through GetChannelUriAsync first.
						if (!hwRecord.message_Id.Contains("https://youtu.be/"))
						{
							//Live Channel
							videoId = YouTube.GetChannelUriAsync(hwRecord.message_Id);
							liveClassId = videoId;

							// Asks for a stream between 240p and the highest quality; its absolute
							// URI becomes the player source.
							var uri2 = await YouTube.GetVideoUriAsync(videoId, YouTubeQuality.Minimum240, YouTubeQuality.Maximum);
							videoId = uri2.Uri.AbsoluteUri;
						}
						else
						{
							//Live Class
							videoId = hwRecord.message_Id.Replace("https://youtu.be/", "");
							liveClassId = videoId;

							var uri3 = await YouTube.GetVideoUriAsync(videoId, YouTubeQuality.Minimum240, YouTubeQuality.Maximum);
							videoId = uri3.Uri.AbsoluteUri;
						}

						// The source is assigned only when the URL changed, always for students
						// and for teachers only while the frame is visible.
						if (videoId != "" && prev_videoId != videoId)
						{
							if (Constants.UserInfo.IsStudent)
							{
								webVideo.Source = videoId;
							}

							if (FrameContainer.IsVisible)
							{
								webVideo.Source = videoId;
							}
						}
						
						// Recorded even when not applied, so a later call with the same URL will
						// not set it.
						prev_videoId = videoId;

						// StopButtonPressed reads the schedule and channel ids stored here.
						Constants.LiveClassScheduleId = hwRecord.communication_id;
						Constants.LiveClassUrl = hwRecord.message_Id;
						Constants.LiveChannelId = hwRecord.comm_trans_id;
						Constants.LiveClassId = liveClassId;
					}
				}
			}
			catch (Exception ex)
			{

			}
		}

		void YoutubePopupPage_SizeChanged(object sender, EventArgs e)
		{
			Parent_PageSize(App.DisplaySettings.GetWidth(), App.DisplaySettings.GetHeight());
		}

		void OnMediaOpened(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media opened.");
		}

		void OnMediaFailed(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media failed.");
		}

		void OnMediaEnded(object sender, EventArgs e)
		{
			System.Console.WriteLine("Media ended.");
		}

		void OnSeekCompleted(object sender, EventArgs e)
		{
			System.Console.WriteLine("Seek completed.");
		}

		/// <summary>
		/// Re-resolves the stream on an error; since prev_videoId is not cleared, the source
		/// changes only if a different URL comes back.
		/// </summary>
		void VideoPlayer_OnPlayerStateChanged(object sender, Octane.Xamarin.Forms.VideoPlayer.Events.VideoPlayerStateChangedEventArgs e)
		{
			switch (e.CurrentState)
			{
				case PlayerState.Error:
					StartLive();
					break;

				default:
					break;
			}

		}

		void OnLogin(object sender, EventArgs e)
		{
		}

		public void Parent_PageSize(double width, double height)
		{
			// Zero sizes arrive before layout and are ignored.
			if (width == 0) return;
			if (height == 0) return;

			// UWP uses a 48.25% ratio, e.g. width 1000 gives 990 * 0.4825 = 477.675.
			if (App.DisplaySettings.GetDevice() == "UWP")
			{
				PortraitHeight = ((width) - 10) * (48.25) / 100;
				PortraitWidth = width;
				FrameContainer.Margin = new Thickness(5, 10, 5, 0);
				FrameContainer.WidthRequest = PortraitWidth - 10; ;
				FrameContainer.HeightRequest = PortraitHeight;
				webVideo.WidthRequest = PortraitWidth - 10; ;
				webVideo.HeightRequest = PortraitHeight;
				LandscapeImage.IsVisible = false;
				PortraitImage.IsVisible = false;
			}
			else
			{

				// Landscape fills the page with the video, hides the action bar and offers the
				// portrait toggle.
				if (width > height)
				{
					webVideo.HeightRequest = height;
					webVideo.WidthRequest = width;

					FrameContainer.Margin = new Thickness(0, 0, 0, 0);
					FrameContainer.WidthRequest = width;
					FrameContainer.HeightRequest = height;
					LandscapeImage.IsVisible = false;
					PortraitImage.IsVisible = true;
					ActionBarContent.IsVisible = false;
				}
				else
				{
					// Portrait uses 5-unit side margins, e.g. width 400 gives a 390 by 219.375
					// frame.
					PortraitHeight = ((width) - 10) * (56.25) / 100;
					PortraitWidth = width;
					FrameContainer.Margin = new Thickness(5, 10, 5, 0);
					FrameContainer.WidthRequest = PortraitWidth - 10; ;
					FrameContainer.HeightRequest = PortraitHeight;
					webVideo.WidthRequest = PortraitWidth - 10; ;
					webVideo.HeightRequest = PortraitHeight;
					LandscapeImage.IsVisible = true;
					PortraitImage.IsVisible = false;
					ActionBarContent.IsVisible = true;
				}
			}
		}

		private void OnLandscapeButtonTapped(object sender, System.EventArgs e)
		{
			// The icons swap at once, without waiting for the device to rotate.
			MessagingCenter.Send<LiveClassPage>(this, MessageNotifications.EventName.AllowLandscape.ToString());
			LandscapeImage.IsVisible = false;
			PortraitImage.IsVisible = true;
		}
		private void OnPortraitButtonTapped(object sender, System.EventArgs e)
		{
			MessagingCenter.Send<LiveClassPage>(this, MessageNotifications.EventName.PreventLandscape.ToString());
			LandscapeImage.IsVisible = true;
			PortraitImage.IsVisible = false;
		}
		private async void OnCloseButtonTapped(object sender, System.EventArgs e)
		{
			MessagingCenter.Send<LiveClassPage>(this, MessageNotifications.EventName.PreventLandscape.ToString());
		}

		private void SfButton_Clicked(object sender, EventArgs e)
		{
		}

		private void ContentPage_Disappearing(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Messages go out under the current user's StudentName.
		/// </summary>
		private void sfChat_SendMessage(object sender, SendMessageEventArgs e)
		{
			(BindingContext as ChatMainViewModel).SendRoomMessage(Constants.UserInfo.StudentName, e.Message.Text);
		}

		private void BackButtonPressed(object sender, EventArgs e)
		{
			(BindingContext as ChatMainViewModel).Disconnect();
			Navigation.PopAsync(true);
		}

		private void VideoButtonPressed(object sender, EventArgs e)
		{
			// Showing clears prev_videoId so StartLive assigns the source again; hiding sets it to
			// null to stop playback.
			if (!FrameContainer.IsVisible)
			{
				FrameContainer.IsVisible = true;
				prev_videoId = "";
				StartLive();
			}
			else
			{
				FrameContainer.IsVisible = false;
				webVideo.Source = null;
			}
		}

		private void StudentsButtonPressed(object sender, EventArgs e)
		{
			Navigation.PushAsync(new LiveStudentsPage());
		}

		private async void StopButtonPressed(object sender, EventArgs e)
		{
			// Only the "Stop Now" choice continues; Cancel or dismissing does nothing.
			var action = await DisplayActionSheet("Are you sure you want to stop live class.", "Cancel", null, "Stop Now");
			if (action == "Stop Now")
			{
				UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
				// Sends the schedule and channel ids that StartLive stored in Constants.
				await App.TodoManager.LiveClassStopAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId,
											  Constants.LiveClassScheduleId, Constants.LiveChannelId, "");
				
				UserDialogs.Instance.HideLoading();
				Constants.IsLiveSave = true;
				Navigation.PopAsync(true);
			}
		}

		private void ContentPage_SizeChanged(object sender, EventArgs e)
		{
			// The safe-area spacer height changes only when the setting is enabled.
			if (AppSettings.Instance.IsSafeAreaEnabled)
			{
				iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
			}
		}
	}
}
