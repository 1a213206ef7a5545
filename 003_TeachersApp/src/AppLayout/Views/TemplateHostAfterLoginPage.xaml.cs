/*
 * Hosts another page inside a NavigationPage set as the template of a host view, and shows that
 * page's title in a title label. The hosted page comes from the constructor, from LoadContentPage,
 * or from the Shell query parameter "data", which names a type created by reflection. On iOS and
 * Android, when the safe area is enabled, size changes resize a safe-area spacer.
 */
using System;
using System.Reflection;
using TeachersApp.AppLayout.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.AppLayout.Views
{
    [QueryProperty("QueryData", "data")]
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplateHostAfterLoginPage : ContentPage
    {
        /// <summary>
        /// Last allocated size, kept so that OnSizeAllocated only reacts when the size actually
        /// changes.
        /// </summary>
        double width;
        double height;
        public TemplateHostAfterLoginPage(ContentPage contentPage)
        {
            InitializeComponent();
             // Sizes are read from the main page when the page is built, so MainPage must already
             // exist; the height leaves out 55 units.
             templateHostView.HeightRequest=HostViewContainer.HeightRequest= Application.Current.MainPage.Height - 55;
             templateHostView.WidthRequest = HostViewContainer.WidthRequest= Application.Current.MainPage.Width;
            this.Title.Text = contentPage.Title;
            templateHostView.Template =new NavigationPage(contentPage);
        }

        /// <summary>
        /// Shell sets this from the "data" query value, and each value loads a new hosted page.
        /// </summary>
        public string QueryData { set { LoadPage(value); } }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                if (AppSettings.Instance.IsSafeAreaEnabled)
                {
                    if (width != this.width || height != this.height)
                    {
                        var safeAreaHeight = AppSettings.Instance.SafeAreaHeight;
                        this.width = width;
                        this.height = height;
                        // In portrait (for example 390 by 844) the spacer takes the safe area
                        // height; in landscape it is set to 0.
                        if (width < height)
                        {
                            iOSSafeArea.Height = safeAreaHeight;
                        }
                        else
                        {
                            iOSSafeArea.Height = 0;
                        }

                        if (Device.RuntimePlatform == Device.iOS)
                            (templateHostView.Template as NavigationPage).CurrentPage.Layout(new Rectangle(0, 0, width, height - safeAreaHeight));
                    }
                }
            }

        }
        /// <summary>
        /// Returns the new NavigationPage so callers can navigate within it.
        /// </summary>
        public Page LoadContentPage(ContentPage contentPage)
        {
            this.Title.Text = contentPage.Title;
            templateHostView.Template = new NavigationPage(contentPage);
            return templateHostView.Template;
        }
        void LoadPage(string pageURL)
        {
            var assembly = typeof(App).GetTypeInfo().Assembly;
            if (assembly == null) return;
            // A value of "Views.X" resolves to the type TeachersApp.Views.X, which needs a
            // parameterless constructor.
            var locPage = (Page)Activator.CreateInstance(assembly.GetType($"TeachersApp.{pageURL}"));
            if (locPage == null) return;
            templateHostView.Template = new NavigationPage(locPage);

        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops this page's own navigation stack with animation, without awaiting the result.
            Navigation.PopAsync(true);
        }

        private void SkipButton_Clicked(object sender, EventArgs e)
        {

        }
    }
}
