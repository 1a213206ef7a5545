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
        /// <summary>
        /// Setting these properties only stores the values in this stub. FFImageLoading uses them
        /// to cache, downsample, fade in and retry loading the image.
        /// </summary>
        public static readonly BindableProperty CacheTypeProperty = BindableProperty.Create(nameof(CacheType), typeof(FFImageLoading.Cache.CacheType), typeof(CachedImage), FFImageLoading.Cache.CacheType.All);
        public static readonly BindableProperty CacheDurationProperty = BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan), typeof(CachedImage), TimeSpan.Zero);
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty FadeAnimationEnabledProperty = BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool), typeof(CachedImage), true);
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty RetryCountProperty = BindableProperty.Create(nameof(RetryCount), typeof(int), typeof(CachedImage), 0);
        public static readonly BindableProperty RetryDelayProperty = BindableProperty.Create(nameof(RetryDelay), typeof(int), typeof(CachedImage), 0);

        public FFImageLoading.Cache.CacheType CacheType { get => (FFImageLoading.Cache.CacheType)GetValue(CacheTypeProperty); set => SetValue(CacheTypeProperty, value); }
        public TimeSpan CacheDuration { get => (TimeSpan)GetValue(CacheDurationProperty); set => SetValue(CacheDurationProperty, value); }
        public bool DownsampleToViewSize { get => (bool)GetValue(DownsampleToViewSizeProperty); set => SetValue(DownsampleToViewSizeProperty, value); }
        public bool FadeAnimationEnabled { get => (bool)GetValue(FadeAnimationEnabledProperty); set => SetValue(FadeAnimationEnabledProperty, value); }
        public ImageSource LoadingPlaceholder { get => (ImageSource)GetValue(LoadingPlaceholderProperty); set => SetValue(LoadingPlaceholderProperty, value); }
        public int RetryCount { get => (int)GetValue(RetryCountProperty); set => SetValue(RetryCountProperty, value); }
        public int RetryDelay { get => (int)GetValue(RetryDelayProperty); set => SetValue(RetryDelayProperty, value); }

        /// <summary>
        /// This stub never raises the event. FFImageLoading raises it after writing an image to its
        /// disk cache.
        /// </summary>
        public event EventHandler<CachedImageEvents.FileWriteFinishedEventArgs> FileWriteFinished;
    }
}
