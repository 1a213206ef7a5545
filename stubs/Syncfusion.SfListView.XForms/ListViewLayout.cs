// Stand-in for the parts of the Syncfusion list view: its grid layout, its scroll view, the container of its rows and each row.
using System;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class GridLayout : BindableObject
    {
        public static readonly BindableProperty SpanCountProperty = BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout), 1);

        public int SpanCount { get => (int)GetValue(SpanCountProperty); set => SetValue(SpanCountProperty, value); }
    }

    public class ExtendedScrollView : ScrollView
    {
    }

    public class VisualContainer : StackLayout
    {
    }

    public class ListViewItem : StackLayout
    {
    }

    public class QueryItemSizeEventArgs : EventArgs
    {
        public double ItemSize { get; set; }
        public bool Handled { get; set; }
    }
}
