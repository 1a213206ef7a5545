// Stand-in for the parts of the Syncfusion list view: its grid layout, the row container it creates per item, and the scroll view and visual container types the app's cells look for among their parents.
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
