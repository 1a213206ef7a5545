// Stand-in for the Syncfusion navigation drawer: a layout holding the page content and a drawer panel that shows while IsOpen.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : Grid
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).contentHost.Content = (View)n);
        public static readonly BindableProperty DrawerHeaderViewProperty = BindableProperty.Create(nameof(DrawerHeaderView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).headerHost.Content = (View)n);
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).drawerContentHost.Content = (View)n);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).drawer.IsVisible = (bool)n);
        public static readonly BindableProperty DrawerWidthProperty = BindableProperty.Create(nameof(DrawerWidth), typeof(double), typeof(SfNavigationDrawer), 200d,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).drawer.WidthRequest = (double)n);
        public static readonly BindableProperty DrawerHeightProperty = BindableProperty.Create(nameof(DrawerHeight), typeof(double), typeof(SfNavigationDrawer), -1d);
        public static readonly BindableProperty DrawerFooterHeightProperty = BindableProperty.Create(nameof(DrawerFooterHeight), typeof(double), typeof(SfNavigationDrawer), 0d);

        readonly Xamarin.Forms.ContentView contentHost = new Xamarin.Forms.ContentView();
        readonly Xamarin.Forms.ContentView headerHost = new Xamarin.Forms.ContentView();
        readonly Xamarin.Forms.ContentView drawerContentHost = new Xamarin.Forms.ContentView();
        readonly StackLayout drawer;

        public SfNavigationDrawer()
        {
            drawer = new StackLayout { IsVisible = false, HorizontalOptions = LayoutOptions.Start, WidthRequest = DrawerWidth, Children = { headerHost, drawerContentHost } };
            Children.Add(contentHost);
            Children.Add(drawer);
        }

        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public View DrawerHeaderView { get => (View)GetValue(DrawerHeaderViewProperty); set => SetValue(DrawerHeaderViewProperty, value); }
        public View DrawerContentView { get => (View)GetValue(DrawerContentViewProperty); set => SetValue(DrawerContentViewProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public double DrawerWidth { get => (double)GetValue(DrawerWidthProperty); set => SetValue(DrawerWidthProperty, value); }
        public double DrawerHeight { get => (double)GetValue(DrawerHeightProperty); set => SetValue(DrawerHeightProperty, value); }
        public double DrawerFooterHeight { get => (double)GetValue(DrawerFooterHeightProperty); set => SetValue(DrawerFooterHeightProperty, value); }

        public void ToggleDrawer() => IsOpen = !IsOpen;
    }
}
