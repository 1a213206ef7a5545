/*
 * Builds the visual cell for one homework entry: a framed card with a title, a status button, a
 * separator, a description with an attachment icon, and a nested list of attachments below. Every
 * element is created first, then configured, and finally nested from the inside out into the
 * returned ViewCell. Bindings resolve against the item the cell is given, and styles and text come
 * from the root page's resources or the application's. Items of the nested attachments list are
 * built lazily by a second loader, which receives this level's elements plus the inherited
 * parentValues chain and the same root.
 */
using System.Linq;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp {
	public partial class CommunicationViewHWPage : ContentPage {
		private sealed partial class dq
		{
			internal object LoadDataTemplate( )
			{
				// Looks in the root page's resources first and falls back to
				// Application.Current.Resources when root is null, has no resources, or lacks the
				// key.
				object FindResource(string key)
				{
					if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out var value))
						return value;
					return Application.Current.Resources[key];
				}

				var cell = new ViewCell();
				var outerGrid = new Grid();
				var frame = new Frame();
				var contentGrid = new Grid();
				var headerGrid = new Grid();
				var headerRowGrid = new Grid();
				var leftGrid = new Grid();
				var titleGrid = new Grid();
				var titleLabel = new Label();
				var statusGrid = new Grid();
				var statusButton = new SfButton();
				var separator = new BoxView();
				var descriptionLabel = new Label();
				var attachmentButton = new SfButton();
				var attachmentsGrid = new Grid();
				var leftLine = new BoxView();
				var rightLine = new BoxView();
				var listView = new SfListView();
				var attachmentTemplate = new DataTemplate();

				// The name scope is attached to this cell, so each cell keeps its own "frame",
				// "grid", "StatusButton" and "Sessions" entries and FindByName inside one cell
				// does not see another cell's elements. StyleId is filled only when still unset,
				// so it mirrors the registered name without overwriting an existing id.
				var nameScope = new NameScope();
				NameScope.SetNameScope(cell, nameScope);
				((INameScope)nameScope).RegisterName("frame", frame);
				if (frame.StyleId == null)
				    frame.StyleId = "frame";
				((INameScope)nameScope).RegisterName("grid", headerGrid);
				if (headerGrid.StyleId == null)
				    headerGrid.StyleId = "grid";
				((INameScope)nameScope).RegisterName("StatusButton", statusButton);
				if (statusButton.StyleId == null)
				    statusButton.StyleId = "StatusButton";
				((INameScope)nameScope).RegisterName("Sessions", listView);
				if (listView.StyleId == null)
				    listView.StyleId = "Sessions";

				outerGrid.Padding = new Thickness(2);
				outerGrid.Margin = new Thickness(1);
				outerGrid.BackgroundColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1);

				frame.CornerRadius = 2f;
				frame.Padding = new Thickness(1);
				frame.Margin = new Thickness(1);
				frame.SetBinding(Frame.OutlineColorProperty, "fileName");
				// Only Android, UWP and WPF draw the frame shadow; iOS, macOS and any other
				// platform get none.
				frame.HasShadow = Device.RuntimePlatform == Device.Android
				    || Device.RuntimePlatform == Device.UWP
				    || Device.RuntimePlatform == Device.WPF;

				contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
				contentGrid.BackgroundColor = Color.White;
				contentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
				contentGrid.RowSpacing = 0;
				// Row 0 holds the header grid and row 1 holds the attachments grid, and both size
				// to their content.
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				headerGrid.RowSpacing = 0;
				headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				headerRowGrid.RowSpacing = 0;
				// Column 0 has zero width, so leftGrid takes no space; the title takes the
				// remaining width and the status button a fixed 100. Rows are the title row, a
				// 1-unit separator row and the description row.
				headerRowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
				headerRowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				headerRowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
				headerRowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				headerRowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
				headerRowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				Grid.SetRow(leftGrid, 0);
				Grid.SetColumn(leftGrid, 0);
				headerRowGrid.Children.Add(leftGrid);

				Grid.SetRow(titleGrid, 0);
				Grid.SetColumn(titleGrid, 1);
				titleGrid.RowSpacing = 1;
				titleGrid.Padding = new Thickness(5);
				titleGrid.VerticalOptions = LayoutOptions.Center;
				titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				Grid.SetRow(titleLabel, 0);
				titleLabel.LineBreakMode = LineBreakMode.NoWrap;
				titleLabel.VerticalTextAlignment = TextAlignment.Center;
				titleLabel.HorizontalTextAlignment = TextAlignment.Start;
				titleLabel.TextColor = new Color(0.27843138575553894, 0.27843138575553894, 0.27843138575553894, 1);
				titleLabel.SetBinding(Label.TextProperty, "title");
				// On Android or iOS the title is 16 on a phone and 18 on a tablet. Platforms not
				// listed keep the default size.
				switch (Device.RuntimePlatform)
				{
				    case Device.Android:
				    case Device.iOS:
				        titleLabel.FontSize = Device.Idiom == TargetIdiom.Tablet ? 18 : 16;
				        break;
				    case Device.macOS:
				        titleLabel.FontSize = 18;
				        break;
				    case Device.UWP:
				        titleLabel.FontSize = Device.Idiom == TargetIdiom.Phone ? 18 : 20;
				        break;
				    case Device.WPF:
				        titleLabel.FontSize = 20;
				        break;
				}
				titleGrid.Children.Add(titleLabel);
				headerRowGrid.Children.Add(titleGrid);

				Grid.SetRow(statusGrid, 0);
				Grid.SetColumn(statusGrid, 2);
				statusGrid.HorizontalOptions = LayoutOptions.Center;
				statusGrid.VerticalOptions = LayoutOptions.Center;

				statusButton.Margin = new Thickness(2, 2, 2, 2);
				// Subscribing to a handler on root requires root to be non-null when the template
				// loads, even though FindResource tolerates a null root.
				statusButton.Clicked += root.StatusButton_Clicked;
				// Values set directly on the button, such as Margin and the bindings, take
				// precedence over the style's setters regardless of the order they are applied.
				statusButton.Style = (Style)FindResource("SfGradientButtonStyleHW");
				statusButton.SetValue(SfButton.CornerRadiusProperty, new Thickness(1));
				statusButton.SetBinding(SfButton.TextProperty, "remarks1");
				statusButton.HorizontalTextAlignment = TextAlignment.Center;
				statusButton.VerticalTextAlignment = TextAlignment.Center;
				// The button's colour runs from the item's remarks2 at offset 0 to its remarks3 at
				// offset 1, and its text comes from remarks1, so each item supplies both its label
				// and its colours.
				var gradient = new SfLinearGradientBrush();
				var startStop = new SfGradientStop();
				startStop.SetValue(SfGradientStop.OffsetProperty, 0d);
				startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
				gradient.GradientStops.Add(startStop);
				var endStop = new SfGradientStop();
				endStop.SetValue(SfGradientStop.OffsetProperty, 1d);
				endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");
				gradient.GradientStops.Add(endStop);
				statusButton.SetValue(SfButton.BackgroundGradientProperty, gradient);
				statusGrid.Children.Add(statusButton);
				headerRowGrid.Children.Add(statusGrid);

				// The separator sits in the 1-unit row and spans all three columns, inset 5 on
				// each side.
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				separator.Margin = new Thickness(5, 0, 5, 0);
				Grid.SetColumnSpan(separator, 3);
				separator.BackgroundColor = Color.LightGray;
				headerRowGrid.Children.Add(separator);

				// The description shares row 2 with the attachment button. Its right padding of 45
				// matches the button's width, so the text does not run under the button, which is
				// aligned to the end.
				Grid.SetRow(descriptionLabel, 2);
				Grid.SetColumnSpan(descriptionLabel, 3);
				descriptionLabel.Padding = new Thickness(10, 0, 45, 0);
				descriptionLabel.TextColor = new Color(0.27843138575553894, 0.27843138575553894, 0.27843138575553894, 1);
				descriptionLabel.VerticalTextAlignment = TextAlignment.Center;
				descriptionLabel.HorizontalTextAlignment = TextAlignment.Start;
				descriptionLabel.LineBreakMode = LineBreakMode.WordWrap;
				descriptionLabel.SetBinding(Label.TextProperty, "description");
				// Only Android, iOS and UWP set a description size; other platforms use the
				// default.
				switch (Device.RuntimePlatform)
				{
				    case Device.Android:
				    case Device.iOS:
				        descriptionLabel.FontSize = Device.Idiom == TargetIdiom.Tablet ? 14 : 12;
				        break;
				    case Device.UWP:
				        descriptionLabel.FontSize = 12;
				        break;
				}
				headerRowGrid.Children.Add(descriptionLabel);

				Grid.SetRow(attachmentButton, 2);
				Grid.SetColumnSpan(attachmentButton, 3);
				attachmentButton.SetValue(SfButton.PaddingProperty, new Thickness(0));
				attachmentButton.IsEnabled = false;
				attachmentButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
				attachmentButton.SetValue(SfButton.CornerRadiusProperty, new Thickness(4));
				attachmentButton.Margin = new Thickness(0, 0, 2, 0);
				attachmentButton.SetValue(SfButton.FontSizeProperty, 25d);
				attachmentButton.WidthRequest = 45;
				attachmentButton.HorizontalOptions = LayoutOptions.End;
				attachmentButton.VerticalOptions = LayoutOptions.Center;
				attachmentButton.Style = (Style)FindResource("NavigationBarButtonStyle");
				// The resource is cast to string, so a non-string value under "Attachment" throws.
				// The colours use dynamic resources and follow later changes, while the Style and
				// Text lookups happen once per cell.
				attachmentButton.Text = (string)FindResource("Attachment");
				attachmentButton.SetDynamicResource(SfButton.TextColorProperty, "HyperLink");
				headerRowGrid.Children.Add(attachmentButton);

				headerGrid.Children.Add(headerRowGrid);
				contentGrid.Children.Add(headerGrid);

				// The attachments section is shown or hidden through a two-way binding to the
				// item's IsVisible.
				attachmentsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible", BindingMode.TwoWay));
				attachmentsGrid.ColumnSpacing = 0;
				attachmentsGrid.RowSpacing = 0;
				Grid.SetRow(attachmentsGrid, 1);
				attachmentsGrid.BackgroundColor = Color.White;
				attachmentsGrid.Padding = new Thickness(5);
				// Row 0 is a 1-unit line split into a 50-wide part and a part that fills the rest.
				// Row 1, which holds the list, takes its height from the item's slno binding.
				attachmentsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
				var attachmentsRow = new RowDefinition();
				attachmentsRow.SetBinding(RowDefinition.HeightProperty, "slno");
				attachmentsGrid.RowDefinitions.Add(attachmentsRow);
				attachmentsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
				attachmentsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				Grid.SetRow(leftLine, 0);
				Grid.SetColumn(leftLine, 0);
				leftLine.BackgroundColor = Color.LightGray;
				attachmentsGrid.Children.Add(leftLine);

				Grid.SetRow(rightLine, 0);
				Grid.SetColumn(rightLine, 1);
				rightLine.BackgroundColor = Color.LightGray;
				attachmentsGrid.Children.Add(rightLine);

				Grid.SetRow(listView, 1);
				listView.HorizontalOptions = LayoutOptions.CenterAndExpand;
				Grid.SetColumn(listView, 0);
				Grid.SetColumnSpan(listView, 2);
				listView.SetValue(SfListView.IsScrollBarVisibleProperty, false);
				listView.Margin = new Thickness(0, 10, 0, 0);
				// Each attachment item is 80 in size, several can be selected at once, and items
				// are not auto-sized to their content.
				listView.SetValue(SfListView.ItemSizeProperty, 80d);
				listView.SetValue(SfListView.SelectionModeProperty, Syncfusion.ListView.XForms.SelectionMode.Multiple);
				listView.SetValue(SfListView.AutoFitModeProperty, AutoFitMode.None);
				listView.SetValue(SfListView.ItemSpacingProperty, new Thickness(4));
				listView.SetBinding(SfListView.ItemsSourceProperty, "Attachments");
				// The current elements are placed ahead of the inherited parentValues, nearest
				// first, starting with the template. With two inherited entries, the new array
				// holds nine.
				var itemLoader = new dr();
				itemLoader.parentValues = new object[] { attachmentTemplate, listView, attachmentsGrid, contentGrid, frame, outerGrid, cell }
				    .Concat(parentValues).ToArray();
				itemLoader.root = root;
				((IDataTemplate)attachmentTemplate).LoadTemplate = itemLoader.LoadDataTemplate;
				listView.SetValue(SfListView.ItemTemplateProperty, attachmentTemplate);
				// A span count of 4 lays the attachments out four per row, so six attachments take
				// two rows.
				var layout = new Syncfusion.ListView.XForms.GridLayout();
				layout.SetValue(Syncfusion.ListView.XForms.GridLayout.SpanCountProperty, 4);
				listView.SetValue(SfListView.LayoutManagerProperty, layout);
				attachmentsGrid.Children.Add(listView);
				contentGrid.Children.Add(attachmentsGrid);

				// Nesting runs cell, outerGrid, frame, contentGrid; the header and the attachments
				// grid are already inside contentGrid.
				frame.Content = contentGrid;
				outerGrid.Children.Add(frame);
				cell.View = outerGrid;
				return cell;
			}
		}
	}
}
