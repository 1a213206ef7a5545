/*
 * Builds the about page from the app resources and shared constants: the school name, the
 * "Description" resource and the staff entries in Constants.AboutUsList. Picking an entry stores
 * it in Constants.aboutUs, where the article detail page reads it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TeachersApp.Models.About;
using Xamarin.Forms;

namespace TeachersApp.ViewModels.About
{
    public class AboutUsViewModel : BaseViewModel
    {
        public AboutUsViewModel()
        {
            Application.Current.Resources.TryGetValue("Description", out var description);
            ProductName = Constants.SchoolName;
            // This is null when the resource is missing or is not a string.
            ProductDescription = description as string;
            // A null list gives an empty collection instead of throwing.
            EmployeeDetails = new ObservableCollection<AboutUsModel>(Constants.AboutUsList ?? new List<AboutUsModelWeb>());
            ItemSelectedCommand = new Command<AboutUsModel>(item => Constants.aboutUs = item);
        }

        public string ProductName { get; }

        public string ProductDescription { get; }

        public ObservableCollection<AboutUsModel> EmployeeDetails { get; }

        public Command<AboutUsModel> ItemSelectedCommand { get; }
    }
}
