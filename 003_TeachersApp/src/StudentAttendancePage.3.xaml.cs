using Syncfusion.XForms.Buttons;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAttendancePage : ContentPage
    {
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs once per realized row, so each row gets its own views; resource
            // lookups happen then and throw if a key is missing from this page's resources.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var section = new Grid
                {
                    Padding   = new Thickness(10),
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition {Width = GridLength.Auto },
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition {Width = GridLength.Auto }
                    },
                    ColumnSpacing = 16
                };
                // Left/right and top/bottom are exclusive, so this covers columns 0–1 of row 0;
                // the outer grid defines no columns, so the span only guards against columns added
                // later.
                grid.Children.Add(section, 0, 2, 0, 1);

                var Ldate = new Label
                {
                    Style = (Style)this.Resources["CommonProfileLabelStyle"],
                };
                Ldate.SetBinding(Label.TextProperty, "tDate");
                // Column 1 is the star column, so the date takes the leftover width; column 0
                // stays empty.
                section.Children.Add(Ldate, 1, 0);

                var Lper = new Label
                {
                    Style = (Style)this.Resources["CommonProfileIconLabelStyle"],
                    HorizontalOptions = LayoutOptions.End
                };
                Lper.SetBinding(Label.TextProperty, "Per1");
                section.Children.Add(Lper, 2, 0);

                var separator = new BoxView { Style = (Style)this.Resources["SeparatorStyle"] };
                // Row 1 is the second Auto row, which puts the separator under the content.
                grid.Children.Add(separator, 0, 2, 1, 2);
                return grid;
            });
        }
    }
}
