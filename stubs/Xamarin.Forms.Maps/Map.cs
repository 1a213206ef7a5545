// Stand-in for the Xamarin.Forms map: a layout that lists the region it was moved to and its pins; there is no map display on this machine.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Xamarin.Forms.Maps
{
    public enum MapType
    {
        Street
    }

    public enum PinType
    {
        Place
    }

    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            // The values are kept as given. Xamarin.Forms.Maps clamps latitude to ±90 and
            // longitude to ±180.
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public override string ToString() => $"{Latitude}, {Longitude}";
    }

    public readonly struct Distance
    {
        const double MetersPerMile = 1609.344;

        Distance(double meters)
        {
            Meters = meters;
        }

        internal double Meters { get; }

        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        internal Position Center { get; }
        internal Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public class Pin
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
    }

    public class Map : StackLayout
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);
        public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

        MapSpan region;

        public Map()
        {
            Pins.CollectionChanged += (s, e) => ShowRegionAndPins();
        }

        public MapType MapType { get => (MapType)GetValue(MapTypeProperty); set => SetValue(MapTypeProperty, value); }
        /// <summary>
        /// This is only stored. The real map shows the user's location when it is true.
        /// </summary>
        public bool IsShowingUser { get => (bool)GetValue(IsShowingUserProperty); set => SetValue(IsShowingUserProperty, value); }
        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public void MoveToRegion(MapSpan mapSpan)
        {
            region = mapSpan;
            ShowRegionAndPins();
        }

        void ShowRegionAndPins()
        {
            Children.Clear();
            if (region != null)
            {
                Children.Add(new Label { Text = $"({region.Center}) within {region.Radius.Meters:0} m" });
            }
            foreach (var pin in Pins)
            {
                Children.Add(new Label { Text = $"{pin.Label} {pin.Address} ({pin.Position})" });
            }
        }
    }
}
