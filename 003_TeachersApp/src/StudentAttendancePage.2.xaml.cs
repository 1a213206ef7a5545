/*
 * Builds the attendance page, binding it to a new StudentAttendanceViewModel, and adjusts the
 * navigation drawer height whenever the page size changes.
 */
using System;
using TeachersApp.Models;
using TeachersApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAttendancePage : ContentPage
    {
        public StudentAttendancePage()
        {
            InitializeComponent();
            studentAttendanceView = new StudentAttendanceViewModel();
            // XAML bindings resolve against this view model.
            BindingContext = studentAttendanceView;

        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            var pageWidth = (sender as ContentPage).Width;
            // Strictly greater: a width of exactly 600 still gets the 250 height.
            if (pageWidth > 600)
            {
                navigationDrawer.DrawerHeight = 270;
            }
            else
            {
                navigationDrawer.DrawerHeight = 250;
            }
        }
    }
}
