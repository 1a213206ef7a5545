using System;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Cards;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp
{
    public partial class LoginPageNew : ContentPage
    {
        private static object LoadStudentCardTemplate()
        {
            var gradientBrush = new SfLinearGradientBrush();

            // Offsets 0 and 1 run the gradient across the full card, from BackgroundGradientStart
            // to BackgroundGradientEnd on the bound item.
            var startStop = new SfGradientStop { Offset = 0 };
            startStop.SetBinding(SfGradientStop.ColorProperty, "BackgroundGradientStart");
            gradientBrush.GradientStops.Add(startStop);

            var endStop = new SfGradientStop { Offset = 1 };
            endStop.SetBinding(SfGradientStop.ColorProperty, "BackgroundGradientEnd");
            gradientBrush.GradientStops.Add(endStop);

            var gradientView = new SfGradientView { BackgroundBrush = gradientBrush };

            var detailsGrid = new Grid();
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var studentPhoto = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 64,
                WidthRequest = 64
            };
            studentPhoto.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");

            // Photos are cached for 14 days, so a changed image at the same PhotoPath may keep
            // showing the old copy until the cache expires.
            var photoSource = new UriImageSource
            {
                CacheValidity = TimeSpan.FromDays(14),
                CachingEnabled = true
            };
            photoSource.SetBinding(UriImageSource.UriProperty, "PhotoPath");
            studentPhoto.Source = photoSource;

            // A corner radius of 32 on a 64-unit photo, with no border or margin, clips the image
            // to a circle.
            var photoBorder = new SfBorder
            {
                Margin = new Thickness(0, 0, 0, 0),
                BorderWidth = 0,
                CornerRadius = new Thickness(32),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = studentPhoto
            };
            Grid.SetColumn(photoBorder, 0);
            Grid.SetRow(photoBorder, 0);
            // The photo spans both rows, so the name and class stack beside it in column 1.
            Grid.SetRowSpan(photoBorder, 2);
            detailsGrid.Children.Add(photoBorder);

            var nameLabel = CreateDetailLabel("StudentName", 12);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetRow(nameLabel, 0);
            detailsGrid.Children.Add(nameLabel);

            var classLabel = CreateDetailLabel("Class", 18);
            Grid.SetColumn(classLabel, 1);
            Grid.SetRow(classLabel, 1);
            detailsGrid.Children.Add(classLabel);

            var detailsStack = new StackLayout
            {
                Margin = new Thickness(10),
                Spacing = 5
            };
            detailsStack.Children.Add(detailsGrid);

            // The gradient view is added first so it sits behind the details in the same grid
            // cell.
            var contentGrid = new Grid();
            contentGrid.Children.Add(gradientView);
            contentGrid.Children.Add(detailsStack);

            var card = new SfCardView
            {
                CornerRadius = new Thickness(8),
                HasShadow = false,
                Content = contentGrid
            };

            // The card gets its own name scope so each templated copy can register "StudentPhoto"
            // without clashing with names on the page or in other cards.
            var nameScope = new NameScope();
            NameScope.SetNameScope(card, nameScope);
            ((INameScope)nameScope).RegisterName("StudentPhoto", studentPhoto);
            // StyleId is set only when empty, so an identifier already assigned elsewhere is kept.
            if (studentPhoto.StyleId == null)
                studentPhoto.StyleId = "StudentPhoto";

            return card;
        }

        private static Label CreateDetailLabel(string textPath, double fontSize)
        {
            var label = new Label
            {
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1,
                FontSize = fontSize
            };
            label.SetDynamicResource(Label.TextColorProperty, "Gray-White");
            label.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-SemiBold");
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }
    }
}
