/*
 * Displays another page's content inside this view: setting Template takes a page, unwraps a
 * NavigationPage to its current page, and moves that ContentPage's content here, while a null or
 * non-content page clears the view.
 */
using Xamarin.Forms;

namespace TeachersApp.AppLayout.Controls
{
    public class TemplateHostView : ContentView
    {
        public static readonly BindableProperty TemplateProperty = BindableProperty.Create(nameof(Template), typeof(Page), typeof(TemplateHostView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TemplateHostView)bindable).ShowPage((Page)newValue));

        public Page Template
        {
            get { return (Page)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }

        void ShowPage(Page page)
        {
            var contentPage = (page is NavigationPage navigationPage ? navigationPage.CurrentPage : page) as ContentPage;
            if (contentPage == null)
            {
                Content = null;
                return;
            }
            var view = contentPage.Content;
            // The view is detached from its page first, since a view can't sit under two parents;
            // the page is left empty, and its binding context is copied so bindings keep
            // resolving.
            contentPage.Content = null;
            if (view != null)
            {
                view.BindingContext = contentPage.BindingContext;
            }
            Content = view;
        }
    }
}
