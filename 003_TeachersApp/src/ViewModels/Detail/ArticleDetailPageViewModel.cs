/*
 * Shows the full description of the last selected about entry, or null.
 */
namespace TeachersApp.ViewModels.Detail
{
    public class ArticleDetailPageViewModel : BaseViewModel
    {
        public string ArticleContent => Constants.aboutUs?.FullDescription;
    }
}
