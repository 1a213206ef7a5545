/*
 * Makes an SfListView request the full height of its content. The height is recomputed when its
 * items source is replaced and when its size changes.
 */
using System;
using System.ComponentModel;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace TeachersApp.Behaviors
{
    public class SfListViewExtendHeightBehavior : Behavior<SfListView>
    {
        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnListViewPropertyChanged;
            bindable.SizeChanged += OnListViewSizeChanged;
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            bindable.PropertyChanged -= OnListViewPropertyChanged;
            bindable.SizeChanged -= OnListViewSizeChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnListViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfListView.ItemsSourceProperty.PropertyName)
            {
                ExtendHeight((SfListView)sender);
            }
        }

        void OnListViewSizeChanged(object sender, EventArgs e)
        {
            ExtendHeight((SfListView)sender);
        }

        static void ExtendHeight(SfListView listView)
        {
            // Before the first layout the width is 0, so the measure uses an unbounded width
            // instead.
            var width = listView.Width > 0 ? listView.Width : double.PositiveInfinity;
            // Clearing the old request first keeps it from limiting the new measurement.
            listView.HeightRequest = -1;
            var height = listView.Measure(width, double.PositiveInfinity).Request.Height;
            // A zero measured height leaves the request at -1, the default sizing.
            if (height > 0)
            {
                listView.HeightRequest = height;
            }
        }
    }
}
