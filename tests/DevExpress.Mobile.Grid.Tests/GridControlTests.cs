using System.Data;
using System.Linq;
using Application = Android.App.Application;
using Android.Views;
using Android.Widget;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.Core.Internal;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using DevExpress.Mobile.DataGrid.Internal.Grid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;
using Xunit;
using Button = Xamarin.Forms.Button;
using View = Xamarin.Forms.View;

namespace GridTests {
	public class GridControlTests {
		const string Markup = @"<dxGrid:GridControl xmlns=""http://xamarin.com/schemas/2014/forms"" xmlns:dxGrid=""clr-namespace:DevExpress.Mobile.DataGrid;assembly=DevExpress.Mobile.Grid.v18.2"" AllowEditRows=""False"" ColumnsAutoWidth=""True"">
	<dxGrid:GridControl.Columns>
		<dxGrid:TextColumn FieldName=""Name"" Caption=""NAME"" IsReadOnly=""True"" SortOrder=""Descending"" SortIndex=""1"" />
		<dxGrid:TextColumn FieldName=""Month"" SortIndex=""0"" />
		<dxGrid:TemplateColumn Width=""120"">
			<dxGrid:TemplateColumn.DisplayTemplate>
				<DataTemplate><Button Text=""Open"" /></DataTemplate>
			</dxGrid:TemplateColumn.DisplayTemplate>
		</dxGrid:TemplateColumn>
	</dxGrid:GridControl.Columns>
</dxGrid:GridControl>";

		static RowView[] Rows(GridControl grid) {
			return ((StackLayout)grid.Content).Children.Cast<RowView>().ToArray();
		}
		[Fact]
		public void GridShowsSortedRowsAndHandsTheTemplateItsRow() {
			GridControl grid = new GridControl().LoadFromXaml(Markup);
			var items = new[] { new { Month = 2, Name = "b" }, new { Month = 1, Name = "a" }, new { Month = 2, Name = "c" } };
			grid.ItemsSource = items.ToList();
			RowView[] rows = Rows(grid);
			// Month sorts first (SortIndex 0) and Name second, descending. Month 1 gives a, then
			// Month 2 gives c before b. Row 0 is the header, which shows the NAME caption.
			Assert.Equal(new[] { "NAME", "a", "c", "b" }, rows.Select(row => ((Label)row.Children[0]).Text));
			// The third child of a row is the template column's cell. Its CellData points back at
			// the source item, here items[1] ("a").
			Assert.Same(items[1], ((CellData)rows[1].Children[2].BindingContext).Source);
			// Row handles count data rows only, so handle 1 is rows[2] ("c"), not rows[1].
			Assert.Same(items[2], grid.GetRow(1).DataObject);
		}
		[Fact]
		public void SwipedRowShowsButtonsThatReportTheRow() {
			DevExpress.Mobile.Forms.Init();
			DataTable table = new DataTable();
			table.Columns.Add("VideoName");
			table.Rows.Add("b");
			table.Rows.Add("a");
			GridControl grid = new GridControl { Parent = new ContentPage() };
			grid.Columns.Add(new TextColumn { FieldName = "VideoName", SortIndex = 0 });
			grid.RightSwipeButtons.Add(new SwipeButtonInfo { ButtonName = "Play" });
			grid.ItemsSource = table;
			SwipeButtonEventArgs clicked = null;
			grid.SwipeButtonClick += (sender, e) => clicked = e;
			// Rows are sorted a, b. Index 0 is the header, so this is the row for "a".
			RowView row = Rows(grid)[1];
			VisualElementRenderer<View> nativeRow = new VisualElementRenderer<View>(Application.Context);
			nativeRow.SetElement(row);
			LinearLayout nativeGrid = new LinearLayout(Application.Context);
			nativeGrid.AddView(nativeRow);
			// The gesture service looks up native views through this registration, so it has to be
			// in place before any touch is sent.
			GlobalServices.Instance.GetService<IVisualTreeService>().RegisterNativeContent(grid, nativeGrid);
			// A Down touch at x 300 followed by a fling to x 100 at -1000 velocity is a leftward
			// swipe that opens the row's swipe panel.
			nativeRow.DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Down, 300, 10));
			((DroidGestureRecognizerService)GlobalServices.Instance.GetService<IGestureRecognizerService>()).OnFling(MotionEvent.Obtain(MotionEventActions.Down, 300, 10), MotionEvent.Obtain(MotionEventActions.Up, 100, 10), -1000, 0);
			Assert.True(row.SwipePanel.IsVisible);
			((Button)((StackLayout)row.SwipePanel).Children[0]).SendClicked();
			// The click reports a row handle that must resolve back to the swiped row, "a".
			Assert.Equal("a", ((DataRow)grid.GetRow(clicked.RowHandle).DataObject)["VideoName"]);
		}
	}
}
