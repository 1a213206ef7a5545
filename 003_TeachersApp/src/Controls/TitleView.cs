/*
 * A 56-unit-high title bar with a label in a star-width column and an optional trailing view in an
 * auto-width column. Its two bindable properties do not rely on bindings inside the control; their
 * property-changed callbacks write new values straight into the label and the host ContentView.
 * Because the callbacks fire only on change, leaving Title at its empty default leaves the label
 * text unset, and assigning the same value twice does nothing.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class TitleView : ContentView
    {
        /// <summary>
        /// The callback uses titleLabel, which the constructor creates, so the label exists by the
        /// time any change can be made.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleView), string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => ((TitleView)bindable).titleLabel.Text = (string)newValue);

        /// <summary>
        /// Setting TrailingView to null clears the host's content and frees the auto column.
        /// </summary>
        public static readonly BindableProperty TrailingViewProperty = BindableProperty.Create(nameof(TrailingView), typeof(View), typeof(TitleView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TitleView)bindable).trailingHost.Content = (View)newValue);

        readonly Label titleLabel;
        readonly ContentView trailingHost;

        public TitleView()
        {
            titleLabel = new Label
            {
                Margin = new Thickness(16, 0),
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            trailingHost = new ContentView { VerticalOptions = LayoutOptions.Center };

            // The star column takes whatever width the trailing view's auto column leaves, so a
            // wide trailing view narrows the title.
            var grid = new Grid { HeightRequest = 56 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.Children.Add(titleLabel, 0, 0);
            grid.Children.Add(trailingHost, 1, 0);
            Content = grid;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public View TrailingView
        {
            get { return (View)GetValue(TrailingViewProperty); }
            set { SetValue(TrailingViewProperty, value); }
        }
    }
}
