/*
 * Fills a photo and two labels from the shared user record, using the selected student result
 * record instead for admins.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentInfoView : ContentView
    {
        public StudentInfoView()
        {
            // Must run first, since it creates the named elements assigned below.
            InitializeComponent();

            StudentPhoto.Source = Constants.UserInfo.PhotoPath;
            StudentLabel.Text = Constants.UserInfo.StudentName;
            ClassLabel.Text = Constants.UserInfo.Class + " - " + Constants.UserInfo.Section;

            // Read once at construction, so later changes to these shared records do not refresh
            // the view.
            if (Constants.UserInfo.IsAdmin && Constants.SelStudentResultRecord != null)
            {
                StudentLabel.Text = Constants.SelStudentResultRecord.Student_Name;
                ClassLabel.Text = Constants.SelStudentResultRecord.Course + " - " + Constants.SelStudentResultRecord.Section;
            }
        }
    }
}
