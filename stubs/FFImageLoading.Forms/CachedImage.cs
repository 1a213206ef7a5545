// Stand-in for the FFImageLoading image view: a Xamarin.Forms Image with the caching options the app sets.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        All,
        Memory,
        Disk,
        None
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImageEvents
    {
        public class FileWriteFinishedEventArgs : EventArgs
        {
        }
    }

    public class CachedImage : Image
    {
        public FFImageLoading.Cache.CacheType CacheType { get; set; }
        public TimeSpan CacheDuration { get; set; }
        public bool DownsampleToViewSize { get; set; }
        public bool FadeAnimationEnabled { get; set; }
        public ImageSource LoadingPlaceholder { get; set; }
        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }

        public event EventHandler<CachedImageEvents.FileWriteFinishedEventArgs> FileWriteFinished;
    }
}
