/*
 * Builds, in the page constructor, a data template that lays out one fee item as a grid: a
 * selection check box, the fee name with an action button, a due/paid line, and a one-unit
 * separator. Each bound value comes from the item the template is applied to, and the check box
 * and button hook into the page's state-changed and click handlers. Sizes, margins and one column
 * width switch on device idiom and platform.
 */
using System;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentOnlinePayPage : ContentPage
    {
        public StudentOnlinePayPage()
        {
            // Must run first so the page's XAML-declared elements and resources exist before the
            // template is built.
            InitializeComponent();
            // The factory runs once per created item view, so every row gets its own controls and
            // bindings, each resolving against that row's binding context.
            var dataTemplate = new DataTemplate(() =>
            {
                // Rows are Auto, Star, Auto and a fixed single unit for the separator. The third
                // column is zero-width on phones and Star elsewhere, so phones give the spare
                // width to column 1.
                Grid grid = new Grid()
                {
                    VerticalOptions = Device.Idiom == TargetIdiom.Desktop ? LayoutOptions.Fill : LayoutOptions.Start,
                    RowSpacing = 0,
                    RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute)}
                },
                    ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = Device.Idiom == TargetIdiom.Phone ? new GridLength(0, GridUnitType.Absolute) : new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }
                }
                };


                SfCheckBox selectCheckBox = new SfCheckBox()
                {
                    BackgroundColor = Color.Transparent,
                };
                // A two-way binding pushes a user's tick back into the item's IsSelect as well as
                // showing it.
                selectCheckBox.SetBinding(Syncfusion.XForms.Buttons.ToggleButton.IsCheckedProperty, new Binding
                {
                    Mode = BindingMode.TwoWay,
                    Path = "IsSelect"
                });
                // Dynamic resources re-apply if the application's resource values change later,
                // unlike the direct dictionary lookups used for styles and fonts below.
                selectCheckBox.SetDynamicResource(Syncfusion.XForms.Buttons.ToggleButton.CheckedColorProperty, "PrimaryColor");
                selectCheckBox.HorizontalOptions = LayoutOptions.Center;
                selectCheckBox.SetDynamicResource(Syncfusion.XForms.Buttons.ToggleButton.UncheckedColorProperty, "Gray-300");
                // Each generated check box raises the same page-level handler, so the handler must
                // work out which item changed from the sender or its context.
                selectCheckBox.StateChanged += SfCheckBox_StateChanged;
                selectCheckBox.VerticalOptions = LayoutOptions.Center;

                // Indexing Application.Current.Resources needs the keyed entry to exist, or the
                // lookup fails while the template builds.
                Label instituteNameLabel = new Label() { FontSize= 14, HorizontalOptions = LayoutOptions.StartAndExpand, Style = (Style)Application.Current.Resources["CommonLabelStyle"]};
                instituteNameLabel.SetValue(RTLHelper.MarginProperty, Device.Idiom == TargetIdiom.Phone ? new Thickness(10, 2, 0, 2) : new Thickness(0, 16, 0, 0));
                instituteNameLabel.SetValue(Label.FontFamilyProperty, Application.Current.Resources["Montserrat-Medium"]);
                FormattedString formattedString = new FormattedString();
                Span span = new Span();
                span.SetBinding(Span.TextProperty, "FeeParticular");
                span.SetDynamicResource(Span.TextColorProperty, "Gray-900");
                formattedString.Spans.Add(span);
                instituteNameLabel.FormattedText=formattedString;

                // On phones the button reads "Change" with tight vertical margins. Other idioms
                // show "Edit" with a top margin of 16, and desktop shrinks it to 18 high instead
                // of 35.
                SfButton addButton= new SfButton
                {
                    FontSize = 14,
                    Margin = Device.Idiom == TargetIdiom.Phone ? new Thickness(16, 2, 16, 2) : new Thickness(16, 16, 16, 0),
                    BorderWidth = 0,
                    CornerRadius = 4,
                    HeightRequest= Device.Idiom == TargetIdiom.Desktop ? 18 : 35,
                    HorizontalOptions=LayoutOptions.End,
                    Style=(Style)App.Current.Resources["SfButtonStyleOnline"],
                    Text = Device.Idiom == TargetIdiom.Phone ? "Change" : "Edit"
                };
                addButton.SetValue(SfButton.FontFamilyProperty, Application.Current.Resources["Montserrat-SemiBold"]);
                addButton.Clicked += SfButton_Clicked;


                // A line height of -1 leaves the platform default, so only Android gets the 1.25
                // multiplier.
                Label nameLabel = new Label() { FontSize = 12, LineHeight= Device.RuntimePlatform == Device.Android ? 1.25 : -1, Style= (Style)Application.Current.Resources["CommonLabelStyle"] };
                nameLabel.SetValue(Label.FontFamilyProperty, Application.Current.Resources["Montserrat-Medium"]);
                nameLabel.SetValue(RTLHelper.MarginProperty, Device.Idiom == TargetIdiom.Phone ? new Thickness(10, 0, 0, 0) : new Thickness(0));
                FormattedString check = new FormattedString();
                // The fixed "Due: " prefix and the bound Balance span share one label, so both
                // wrap and align as a single text.
                Span dueSpan = new Span() { Text="Due: " };
                check.Spans.Add(dueSpan);
                Span spanDue = new Span();

                spanDue.SetBinding(Span.TextProperty, "Balance");
                spanDue.SetDynamicResource(Span.TextColorProperty, "Gray-900");
                check.Spans.Add(spanDue);
                nameLabel.FormattedText = check;
                Label paidLabel = new Label() { FontSize = 12, Style = (Style)Application.Current.Resources["CommonLabelStyle"],HorizontalOptions = LayoutOptions.End };
                paidLabel.SetValue(RTLHelper.MarginProperty, Device.Idiom == TargetIdiom.Phone ? new Thickness(16, 2, 16, 2) : new Thickness(0));
                paidLabel.SetValue(Label.FontFamilyProperty, Application.Current.Resources["Montserrat-Medium"]);

                FormattedString paid = new FormattedString();
                Span paidSpan = new Span() { Text = "Paid: " };
                paid.Spans.Add(paidSpan);
                Span spanPaid = new Span();
                // Although the binding is two-way, a span only displays text, so values flow to it
                // from the item's Paid.
                spanPaid.SetBinding(Span.TextProperty, new Binding() { Mode = BindingMode.TwoWay, Path = "Paid" });
                spanPaid.SetDynamicResource(Span.TextColorProperty, "Gray-900");
                paid.Spans.Add(spanPaid);
                paidLabel.FormattedText = paid;

                BoxView boxView = new BoxView()
                {
                    Style = (Style)Application.Current.Resources["BoxViewStyleOnline"],
                   VerticalOptions= LayoutOptions.End
                    
                };

                // With no position given, the check box lands in column 0, row 0.
                grid.Children.Add(selectCheckBox);
                grid.Children.Add(instituteNameLabel, 1, 0);
                grid.Children.Add(addButton, 3, 0);
                grid.Children.Add(nameLabel, 1, 1);
                grid.Children.Add(paidLabel, 3, 1);
                // The left/right/top/bottom overload spans columns 0 to 4 and rows 3 to 4. This
                // puts the separator across all four columns in the single-unit last row.
                grid.Children.Add(boxView, 0, 4, 3, 4);

                // The returned grid becomes the visual for one item.
                return grid;



            });
        }
    }
}
