/*
 * Shows students, each with the average of their grades in the subject chosen in the picker, and
 * an overall average under them. The constructor loads shared global lists into the picker and
 * list view, then builds the grid. The Update event handler rebuilds the grid. LoadGrids resets
 * the selection, the grid children and the running total on every call, so rebuilds don't pile up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentsPage : ContentPage
    {
        /// <summary>
        /// Holds the sum of each student's average, then is divided by the row count to give the
        /// figure shown in totalAvg.
        /// </summary>
        private decimal avg = 0;
        private List<string> selected;
        private List<LearnStudentFromServer> students;

        public LearnStudentsPage()
        {
            InitializeComponent();
            LoadData();
        }

        private async void LoadData()
        {
            try
            {
                using (UserDialogs.Instance.Loading(GlobalVariables.StudentsLang, null, null, true))
                {
                    BindingContext = this;
                    subject.ItemsSource = GlobalVariables.LearnSubjectFromServerJsonObj;
                    subject.DisplayMemberPath = "subject";
                    subject.SelectedValuePath = "subject";

                    List<LearnStudentFromServer> result = GlobalVariables.LearnStudentFromServerJsonObj;

                    students = result;
                    listView.ItemsSource = students;
                    LoadGrids();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(GlobalVariables.Error, ex.Message, GlobalVariables.Ok);
            }
        }

        private void Update(object sender, EventArgs e)
        {
            LoadGrids();
        }

        private void LoadGrids()
        {
            selected = new List<string>();
            grid.Children.Clear();

            // With no subject chosen, selected stays empty, no grade matches, and every student
            // shows "-".
            if (subject.SelectedValue != null)
                selected.Add(subject.SelectedValue.ToString());

            avg = 0;

            int i = 0;
            for (int j = 0; j < students.Count; j++)
            {
                // Row 0 is left free, so students fill rows 1 to Count, and i ends equal to the
                // student count.
                i = j + 1;
                grid.Children.Add(new Label { Text = students[j].name + " " + students[j].Last }, 0, i);
                var checkavg = "";

                List<LearnGrade> result = GlobalVariables.LearnGradesFromServerJsonObj.FindAll(delegate (LearnGrade g)
                {
                    return g.id == students[j].ID && selected.Contains(g.name);
                });

                if (result.Count == 0)
                {
                    checkavg = "-";
                }
                else
                {
                    foreach (var res in result)
                    {
                        // A grade of -1 counts as 0, and the change is written back into the
                        // shared grade list.
                        if (res.grade == -1)
                            res.grade = 0;
                        // Grades are joined as text such as "4+5+3". DataTable.Compute sums this
                        // to 12, and dividing by 3 results gives 4.
                        checkavg = checkavg == "" ? res.grade.ToString() : checkavg + "+" + res.grade;
                    }
                    var expression = new System.Data.DataTable().Compute(checkavg, null);
                    checkavg = (Convert.ToDouble(expression) / result.Count).ToString();
                    // A long result such as 4.333333 is cut to three significant digits, giving
                    // 4.33.
                    if (checkavg.Length > 4)
                        checkavg = (double.Parse(checkavg)).ToString("G3");
                }

                grid.Children.Add(new Label { Text = checkavg }, 1, i);

                if (checkavg != "-")
                    avg += decimal.Parse(checkavg);
            }
            // Students shown as "-" add nothing to the sum but still count in i, so averages of 4
            // and "-" give 4 / 2 = 2.
            avg = avg / (i == 0 ? 1 : i);
            totalAvg.Text = avg.ToString("#,#.###");
        }
    }
}
