using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Cards;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentProfilePage : ContentPage
    {
        /// <summary>
        /// Builds the card used for each list entry; binds to Text, Name and ImagePath on the
        /// item's binding context.
        /// </summary>
        object LoadDataTemplate()
        {
            Label textLabel = new Label
            {
                Style = (Style)Application.Current.Resources["ProfileLabelStyle"],
            };
            textLabel.SetBinding(Label.TextProperty, "Text");

            Label nameLabel = new Label
            {
                FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("12"),
                Style = (Style)Application.Current.Resources["ProfileLabelStyle"],
                HeightRequest = 18,
            };
            // Row 1 is the star-sized row, so the name line takes whatever height the Auto caption
            // row leaves.
            Grid.SetRow(nameLabel, 1);
            // Dynamic resources follow later changes to the app theme, unlike the Style lookup,
            // which is read once here.
            nameLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-Medium");
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            nameLabel.SetBinding(Label.TextProperty, "Name");

            Image image = new Image
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 32,
                HeightRequest = 31,
            };
            // Spanning both rows keeps the icon vertically centred beside the caption and name
            // lines.
            Grid.SetRowSpan(image, 2);
            image.SetBinding(Image.SourceProperty, "ImagePath");

            // Width is 343 on phones and 736 on every other idiom, so tablets get the wider card.
            SfCardView sfCardView = new SfCardView
            {
                WidthRequest = new OnIdiom<double> { Phone = 343, Default = 736 },
                CornerRadius = new Thickness(4),
                BorderWidth = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HasShadow = true,
                Content =
                    new Grid
                    {
                        RowSpacing = 0,
                        Padding = 16,
                        RowDefinitions =
                        {
                            new RowDefinition {Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto")},
                            new RowDefinition {Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")},
                        },
                        Children =
                        {
                            textLabel,
                            nameLabel,
                            image
                        }
                    }
            };
            // Set after construction because a dynamic resource needs SetDynamicResource rather
            // than an initializer value.
            sfCardView.SetDynamicResource(SfCardView.BackgroundColorProperty, "Gray-White");
            return sfCardView;
        }

    }
}
