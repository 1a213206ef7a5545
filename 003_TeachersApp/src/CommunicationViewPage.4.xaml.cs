namespace TeachersApp {
    /// <summary>
    /// CommunicationViewPage
    /// </summary>
    public partial class CommunicationViewPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Binds each field to the element with the same x:Name in this page's XAML; every field
        /// stays null until this runs.
        /// </summary>
        private void __InitComponentRuntime() {
            // This must run first: named elements join the page's name scope only once the XAML is
            // loaded, so any earlier lookup returns null.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::TeachersApp.CommunicationViewPage));
            // Each string must match an x:Name exactly. A missing name leaves the field null, and
            // an element of a different type makes the cast throw.
            this.AppDictionary = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ResourceDictionary>(this, "AppDictionary");
            this.navigationDrawer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer>(this, "navigationDrawer");
            this.iOSSafeArea = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RowDefinition>(this, "iOSSafeArea");
            this.ActionBarContent = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "ActionBarContent");
            this.TitleLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TitleLabel");
            this.HostViewContainer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.XForms.Border.SfBorder>(this, "HostViewContainer");
            this.MessagesListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "MessagesListView");
            this.TwoWayLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "TwoWayLayout");
            this.DescriptionEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "DescriptionEntry");
            this.NextButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "NextButton");
            this.AttachButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "AttachButton");
            this.VideoButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "VideoButton");
            this.PhotosButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "PhotosButton");
            this.CameraButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "CameraButton");
            this.menuListview = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::TeachersApp.SideMenuListView>(this, "menuListview");
        }
    }
}
