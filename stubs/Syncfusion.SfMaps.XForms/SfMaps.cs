// Stand-in for the Syncfusion maps control: a layout that shows one view per marker of its layers, made from each layer's MarkerTemplate.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.SfMaps.XForms
{
    public class MapLayer : BindableObject
    {
        public static readonly BindableProperty MarkersProperty = BindableProperty.Create("Markers", typeof(IEnumerable), typeof(MapLayer), null,
            propertyChanged: (b, o, n) => ((MapLayer)b).OnMarkersChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty MarkerTemplateProperty = BindableProperty.Create("MarkerTemplate", typeof(DataTemplate), typeof(MapLayer), null,
            propertyChanged: (b, o, n) => ((MapLayer)b).Maps?.ShowMarkers());

        internal SfMaps Maps { get; set; }

        internal IEnumerable Markers => (IEnumerable)GetValue(MarkersProperty);

        internal DataTemplate MarkerTemplate => (DataTemplate)GetValue(MarkerTemplateProperty);

        void OnMarkersChanged(INotifyCollectionChanged oldMarkers, INotifyCollectionChanged newMarkers)
        {
            if (oldMarkers != null)
            {
                oldMarkers.CollectionChanged -= OnCollectionChanged;
            }
            if (newMarkers != null)
            {
                newMarkers.CollectionChanged += OnCollectionChanged;
            }
            Maps?.ShowMarkers();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Maps?.ShowMarkers();
    }

    public class ImageryLayer : MapLayer
    {
        public static readonly BindableProperty GeoCoordinatesProperty = BindableProperty.Create("GeoCoordinates", typeof(Point), typeof(ImageryLayer), default(Point));
        public static readonly BindableProperty ResetOnDoubleTapProperty = BindableProperty.Create("ResetOnDoubleTap", typeof(bool), typeof(ImageryLayer), true);
    }

    public class SfMaps : StackLayout
    {
        public static readonly BindableProperty ZoomLevelProperty = BindableProperty.Create("ZoomLevel", typeof(double), typeof(SfMaps), 1d);

        public SfMaps()
        {
            Layers.CollectionChanged += (s, e) =>
            {
                foreach (var layer in Layers)
                {
                    layer.Maps = this;
                    SetInheritedBindingContext(layer, BindingContext);
                }
                ShowMarkers();
            };
        }

        public ObservableCollection<MapLayer> Layers { get; } = new ObservableCollection<MapLayer>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var layer in Layers)
            {
                SetInheritedBindingContext(layer, BindingContext);
            }
        }

        internal void ShowMarkers()
        {
            Children.Clear();
            foreach (var layer in Layers)
            {
                if (layer.Markers == null || layer.MarkerTemplate == null)
                {
                    continue;
                }
                foreach (var marker in layer.Markers)
                {
                    var content = layer.MarkerTemplate.CreateContent();
                    var view = content is ViewCell cell ? cell.View : (View)content;
                    view.BindingContext = marker;
                    Children.Add(view);
                }
            }
        }
    }
}
