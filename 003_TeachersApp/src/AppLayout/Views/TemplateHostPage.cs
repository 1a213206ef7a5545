/*
 * Content page type that is constructed from a layout Template.
 */
using TeachersApp.AppLayout.Models;
using Xamarin.Forms;

namespace TeachersApp.AppLayout.Views
{
    public class TemplateHostPage : ContentPage
    {
        public TemplateHostPage(Template template)
        {
        }
    }
}
