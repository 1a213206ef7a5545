// Stand-in for the Syncfusion data grid's columns, group descriptions and summary rows, as the app's pages declare them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum GridTableSummaryRowPosition
    {
        Bottom
    }

    public enum SummaryType
    {
        CountAggregate
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string mappingName] => this.FirstOrDefault(c => c.MappingName == mappingName);
    }

    public abstract class GridColumn : BindableObject
    {
        public static readonly BindableProperty MappingNameProperty = BindableProperty.Create(nameof(MappingName), typeof(string), typeof(GridColumn), null, propertyChanged: Refresh);
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(GridColumn), null, propertyChanged: Refresh);
        public static readonly BindableProperty IsHiddenProperty = BindableProperty.Create(nameof(IsHidden), typeof(bool), typeof(GridColumn), false, propertyChanged: Refresh);
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(double), typeof(GridColumn), double.NaN, propertyChanged: Refresh);
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(string), typeof(GridColumn), null, propertyChanged: Refresh);
        /// <summary>
        /// Changing ColumnSizer or TextAlignment does not refresh the grid here, and the stub never
        /// reads ColumnSizer, unlike Syncfusion, which sizes the column by it.
        /// </summary>
        public static readonly BindableProperty ColumnSizerProperty = BindableProperty.Create(nameof(ColumnSizer), typeof(ColumnSizer), typeof(GridColumn), ColumnSizer.None);
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(GridColumn), TextAlignment.Start);

        public string MappingName { get => (string)GetValue(MappingNameProperty); set => SetValue(MappingNameProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public bool IsHidden { get => (bool)GetValue(IsHiddenProperty); set => SetValue(IsHiddenProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public string Format { get => (string)GetValue(FormatProperty); set => SetValue(FormatProperty, value); }
        public ColumnSizer ColumnSizer { get => (ColumnSizer)GetValue(ColumnSizerProperty); set => SetValue(ColumnSizerProperty, value); }
        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }

        internal SfDataGrid Grid { get; set; }

        /// <summary>
        /// Every cell here is a plain read-only label bound to MappingName, so no column type
        /// offers an editor, whereas the Syncfusion grid puts an editing control in a cell when
        /// editing is allowed.
        /// </summary>
        internal virtual View CreateCell()
        {
            var label = new Label { HorizontalTextAlignment = TextAlignment };
            label.SetBinding(Label.TextProperty, new Binding(MappingName, stringFormat: Format));
            return label;
        }

        internal View ApplyWidth(View cell)
        {
            if (!double.IsNaN(Width))
            {
                cell.WidthRequest = Width;
            }
            return cell;
        }

        static void Refresh(BindableObject bindable, object oldValue, object newValue) => ((GridColumn)bindable).Grid?.Refresh();
    }

    public class GridTextColumn : GridColumn
    {
    }

    public class GridDateTimeColumn : GridColumn
    {
    }

    public class GridTemplateColumn : GridColumn
    {
        public DataTemplate CellTemplate { get; set; }

        internal override View CreateCell()
        {
            if (CellTemplate == null)
            {
                return base.CreateCell();
            }
            var content = CellTemplate.CreateContent();
            return content is ViewCell cell ? cell.View : (View)content;
        }
    }

    public class GroupColumnDescription
    {
        public string ColumnName { get; set; }
    }

    public class GridSummaryColumn
    {
        public string Name { get; set; }
        public string MappingName { get; set; }
        public string Format { get; set; }
        public SummaryType SummaryType { get; set; }
    }

    public class GridTableSummaryRow
    {
        public string Title { get; set; }
        public GridTableSummaryRowPosition Position { get; set; }
        public bool ShowSummaryInRow { get; set; }
        public ObservableCollection<GridSummaryColumn> SummaryColumns { get; } = new ObservableCollection<GridSummaryColumn>();
    }
}
