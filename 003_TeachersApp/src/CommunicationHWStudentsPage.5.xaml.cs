using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        private List<Student> filteredStudentList = new List<Student>();
        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        public List<Student> SelectedStudents { get; set; }
    }
}
