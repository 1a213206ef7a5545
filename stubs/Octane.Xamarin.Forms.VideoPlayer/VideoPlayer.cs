// Stand-in for the Octane video player: a view that shows its source on the console and reports Playing when it starts on its own.
using System;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using Xamarin.Forms;

namespace Octane.Xamarin.Forms.VideoPlayer.Constants
{
    public enum PlayerState
    {
        Playing,
        Paused,
        Stopped,
        Error
    }

    public enum FillMode
    {
        ResizeAspectFill
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Events
{
    public class VideoPlayerStateChangedEventArgs : EventArgs
    {
        public PlayerState CurrentState { get; set; }
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer
{
    public class VideoSource
    {
        readonly string uri;

        VideoSource(string uri)
        {
            this.uri = uri;
        }

        public static implicit operator VideoSource(string uri) => uri == null ? null : new VideoSource(uri);

        public static implicit operator VideoSource(Uri uri) => uri == null ? null : new VideoSource(uri.ToString());

        public override string ToString() => uri;
    }

    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null,
            propertyChanged: (b, o, n) => ((VideoPlayer)b).OnSourceChanged((VideoSource)n));
        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), false);
        public static readonly BindableProperty DisplayControlsProperty = BindableProperty.Create(nameof(DisplayControls), typeof(bool), typeof(VideoPlayer), true);
        public static readonly BindableProperty FillModeProperty = BindableProperty.Create(nameof(FillMode), typeof(FillMode), typeof(VideoPlayer), FillMode.ResizeAspectFill);

        public VideoSource Source { get => (VideoSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public bool DisplayControls { get => (bool)GetValue(DisplayControlsProperty); set => SetValue(DisplayControlsProperty, value); }
        public FillMode FillMode { get => (FillMode)GetValue(FillModeProperty); set => SetValue(FillModeProperty, value); }

        public event EventHandler<VideoPlayerStateChangedEventArgs> PlayerStateChanged;

        /// <summary>
        /// Nothing is played here: Playing is raised at once only if AutoPlay is already true when
        /// the source is set, unlike the real player, which reports states as playback changes.
        /// </summary>
        void OnSourceChanged(VideoSource source)
        {
            Console.WriteLine("[video] " + source);
            if (AutoPlay && !string.IsNullOrEmpty(source?.ToString()))
            {
                PlayerStateChanged?.Invoke(this, new VideoPlayerStateChangedEventArgs { CurrentState = PlayerState.Playing });
            }
        }
    }
}
