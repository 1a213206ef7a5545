using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using TeachersApp.Model;
using TeachersApp.Services;
using TeachersApp.View.HomePageView.StudentsView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentsPage : ContentPage
    {
    }
}
