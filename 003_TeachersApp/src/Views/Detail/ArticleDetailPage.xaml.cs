/*
 * Fills the page from the shared Constants.aboutUs object, showing its full description and image,
 * or hiding the image when its path is empty.
 */
using TeachersApp.ViewModels;
using TeachersApp.ViewModels.Detail;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Detail
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArticleDetailPage : ContentPage
	{
		public ArticleDetailPage()
		{
			InitializeComponent();

            if (Constants.aboutUs != null)
            {

                PageContentLabel.Text = Constants.aboutUs.FullDescription;

                // A null path does not equal "", so it is still assigned as the source rather than
                // hiding the image.
                if (Constants.aboutUs.FullImage != "") { PageImage.Source = Constants.aboutUs.FullImage; } else { PageImage.IsVisible = false; }

            }
        }
	}
}
