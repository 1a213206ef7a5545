/*
 * Holds the content of one onboarding slide: an image path, header texts, body text and four
 * figure-and-title string pairs.
 */
using Xamarin.Forms;

namespace TeachersApp.Models.OnBoarding
{
    public class Boarding
    {
        public string ImagePath { get; set; }
        public string HeaderTop { get; set; }
        public string Header { get; set; }
        public string Content { get; set; }
        public string YearsOfExp { get; set; }
        public string YearsOfExpTitle { get; set; }
        public string QualifyTeachers { get; set; }
        public string QualifyTeachersTitle { get; set; }
        public string Campuses { get; set; }
        public string CampusesTitle { get; set; }
        public string Awards { get; set; }
        public string AwardsTitle { get; set; }
        /// <summary>
        /// RotatorItem holds a Xamarin.Forms View, the only member here that is a UI element rather
        /// than text.
        /// </summary>
        public View RotatorItem { get; set; }
    }
}
