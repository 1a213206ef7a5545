// Stand-in for the Syncfusion navigation drawer: a layout holding the page content, and the drawer's header and content, which show while IsOpen.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : Grid
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).Replace((View)o, (View)n, null));
        public static readonly BindableProperty DrawerHeaderViewProperty = BindableProperty.Create(nameof(DrawerHeaderView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).Replace((View)o, (View)n, ((SfNavigationDrawer)b).IsOpen));
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).Replace((View)o, (View)n, ((SfNavigationDrawer)b).IsOpen));
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).ShowDrawer((bool)n));
        /// <summary>
        /// DrawerWidth and DrawerFooterHeight are stored but never used for layout, and the drawer
        /// views share the grid's single cell with the content at full size, unlike Syncfusion,
        /// which slides in a drawer of this width.
        /// </summary>
        public static readonly BindableProperty DrawerWidthProperty = BindableProperty.Create(nameof(DrawerWidth), typeof(double), typeof(SfNavigationDrawer), 200d);
        public static readonly BindableProperty DrawerFooterHeightProperty = BindableProperty.Create(nameof(DrawerFooterHeight), typeof(double), typeof(SfNavigationDrawer), 0d);

        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public View DrawerHeaderView { get => (View)GetValue(DrawerHeaderViewProperty); set => SetValue(DrawerHeaderViewProperty, value); }
        public View DrawerContentView { get => (View)GetValue(DrawerContentViewProperty); set => SetValue(DrawerContentViewProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public double DrawerWidth { get => (double)GetValue(DrawerWidthProperty); set => SetValue(DrawerWidthProperty, value); }
        public double DrawerFooterHeight { get => (double)GetValue(DrawerFooterHeightProperty); set => SetValue(DrawerFooterHeightProperty, value); }

        public void ToggleDrawer() => IsOpen = !IsOpen;

        void Replace(View oldView, View newView, bool? visible)
        {
            if (oldView != null)
            {
                Children.Remove(oldView);
            }
            if (newView != null)
            {
                newView.IsVisible = visible ?? newView.IsVisible;
                Children.Add(newView);
            }
        }

        void ShowDrawer(bool open)
        {
            foreach (var view in new[] { DrawerHeaderView, DrawerContentView })
            {
                if (view != null)
                {
                    view.IsVisible = open;
                }
            }
        }
    }
}
