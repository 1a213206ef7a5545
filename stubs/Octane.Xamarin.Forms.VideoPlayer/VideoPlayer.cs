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
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer), null,
            propertyChanged: (b, o, n) => ((VideoPlayer)b).OnSourceChanged((string)n));
        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), false);
        public static readonly BindableProperty DisplayControlsProperty = BindableProperty.Create(nameof(DisplayControls), typeof(bool), typeof(VideoPlayer), true);
        public static readonly BindableProperty FillModeProperty = BindableProperty.Create(nameof(FillMode), typeof(FillMode), typeof(VideoPlayer), FillMode.ResizeAspectFill);

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public bool DisplayControls { get => (bool)GetValue(DisplayControlsProperty); set => SetValue(DisplayControlsProperty, value); }
        public FillMode FillMode { get => (FillMode)GetValue(FillModeProperty); set => SetValue(FillModeProperty, value); }

        public event EventHandler<VideoPlayerStateChangedEventArgs> PlayerStateChanged;

        void OnSourceChanged(string source)
        {
            Console.WriteLine("[video] " + source);
            if (AutoPlay && !string.IsNullOrEmpty(source))
            {
                PlayerStateChanged?.Invoke(this, new VideoPlayerStateChangedEventArgs { CurrentState = PlayerState.Playing });
            }
        }
    }
}
