/*
 * Defines short-backed enums for YouTube thumbnail size and video quality.
 */
namespace TeachersApp.Models
{
    /// <summary>
    /// YouTube thumbnail size: Small, Medium, or Large.
    /// </summary>
    public enum YouTubeThumbnailSize : short
    {
        Small,
        Medium,
        Large
    }

    /// <summary>
    /// Members take implicit values from zero in order, so Quality144P is 0 and Maximum is 15.
    /// Reordering changes any numbers already stored.
    /// </summary>
    public enum YouTubeQuality : short
    {
        Quality144P,
        Quality240P,
        Quality270P,
        Quality360P,
        Quality480P,
        Quality520P,
        Quality720P,
        Quality1080P,
        Quality2160P,
        QualityLow,
        QualityMedium,
        QualityHigh,
        NotAvailable,
        Unknown,
        Minimum240,
        Maximum
    }
}
