/*
 * Derives from AboutUsModel without adding or changing any member.
 */
namespace TeachersApp.Models.About
{
    public class AboutUsModelWeb : AboutUsModel
    {
    }
}
