/*
 * Builds a shared Xamarin.Forms resource dictionary for the shopping views, plus two
 * control-template factories that construct their visual trees in code. One factory makes a
 * two-column row that shows the templated content beside a "Remove" label, styled from resources
 * looked up through parent scopes and then the application. The other wraps the templated content
 * in a scroll view with no vertical scrollbar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Shopping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the compiled XAML entries into this dictionary, so it must run before any of
            // its keys are read.
            InitializeComponent();
        }

        private sealed partial class vk
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                // With no column set, the presenter goes in column 0, so the templated content
                // sits left of the label.
                grid.Children.Add(new ContentPresenter());

                var removeLabel = new Label();
                Grid.SetColumn(removeLabel, 1);
                removeLabel.FontFamily = (string)FindResource("Montserrat-SemiBold");
                removeLabel.FontSize = 14;
                // On desktop the label only aligns to the end; on other idioms it also takes any
                // spare horizontal space.
                removeLabel.HorizontalOptions = Device.Idiom == TargetIdiom.Desktop
                    ? LayoutOptions.End
                    : LayoutOptions.EndAndExpand;
                removeLabel.HorizontalTextAlignment = TextAlignment.End;
                removeLabel.Style = (Style)FindResource("LabelStyle");
                removeLabel.Text = "Remove";
                grid.Children.Add(removeLabel);

                return grid;
            }

            /// <summary>
            /// Checks each parent in order, first as a dictionary and then through the element's
            /// Resources, before falling back to Application.Current.Resources; the first match
            /// wins, and a key found nowhere yields null.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out value))
                        {
                            return value;
                        }

                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out value))
                        {
                            return value;
                        }
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }

                return null;
            }
        }

        private sealed class vl
        {
            internal object[] parentValues;
            internal Styles root;

            public vl()
            {
            }

            internal object LoadDataTemplate()
            {
                var scrollView = new ScrollView();
                // Only the scrollbar is hidden; the content can still scroll.
                scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                scrollView.Content = new ContentPresenter();
                return scrollView;
            }
        }
    }
}
