/*
 * Loads the signed-in student's exam schedule from the service into a grid, and can let the user
 * switch between exams with a combo box. The first load asks for exam id 0 and, if the first row's
 * ExamName packs several exams, builds ExamList and binds the picker to it. Picking an exam
 * reloads the grid with that exam's negated schedule id. ExamList is shared by the loader and the
 * selection handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;

using Syncfusion.XForms.ComboBox;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Syncfusion.XForms.Graphics;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentExamSchedulePage : ContentPage
    {
         /// <summary>
         /// Filled only during the first load (exam id 0); later loads never add to it.
         /// </summary>
         List<exam_schedule_master> ExamList  = new List<exam_schedule_master>();
        public StudentExamSchedulePage()
        {  
            InitializeComponent();
            TitleLabel.Text = "Exam Schedule";
            menuListview.NavigationDrawer = navigationDrawer;

            // On tablets and desktops the Date column is widened to 250.
            if (Device.Idiom != Xamarin.Forms.TargetIdiom.Phone)
            {
                grid.Columns["Date"].Width = 250;
            }

            GetExamScheduleList(0);
        }

        private async void GetExamScheduleList(int ExamId)
        {
            // Checked before the loading indicator is shown, so an offline return leaves nothing
            // to hide.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            { await DisplayAlert("Not Connected", "Please check internet connection", "OK"); return; }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading");
            var viewTask = App.TodoManager.GetExamScheduleAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId, Constants.UserInfo.StudentId, ExamId, Constants.UserInfo.SessionId,Constants.UserInfo.ClassId,Constants.UserInfo.LFourId);
          
            var view = await viewTask;
            // A null result is reported as a connection problem and the grid keeps its old rows.
            if (view == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                
                // Any nonzero id, including the negated ids sent by the picker, skips rebuilding
                // the picker.
                if (view.Count > 0 && ExamId == 0)
                {
                    if (!view[0].ExamName.Contains("`"))
                        ExamPicker.IsVisible = false;
                    else
                    {
                        var GroupItems = new List<SfComboBoxItem>();
                        // For example, "Mid`12^Final`15^" yields "Mid`12" and "Final`15", plus a
                        // trailing empty piece that is skipped.
                        foreach (string rec in view[0].ExamName.Split('^'))
                        {
                            if (rec != "")
                            {

                                // An entry without a backtick and id makes the index throw, and a
                                // non-numeric id makes Convert.ToInt32 throw.
                                ExamList.Add(new exam_schedule_master() { exam_name = rec.Split('`')[0], exam_schedule_id = Convert.ToInt32(rec.Split('`')[1]) });

                                // GroupItems is only counted and never bound.
                                GroupItems.Add(new SfComboBoxItem(rec.Split('`')[0], ""));
                            }
                        }
                        if (GroupItems.Count > 0)
                        {
                            ExamPicker.DataSource = ExamList;

                            ExamPicker.SelectedValue = ExamList[0].exam_schedule_id;
                        }
                    }
                }

                grid.ItemsSource = view;




            }
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

        }

        private void OnGroupPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ExamPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Matches the selected item back to ExamList by schedule id.
            var view = ExamList.Where(pg => pg.exam_schedule_id == (e.Value as exam_schedule_master).exam_schedule_id).FirstOrDefault();
            if (view != null)
            {
                GetExamScheduleList(-view.exam_schedule_id);

            }


        }        

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = new GridLength(AppSettings.Instance.SafeAreaHeight);
            }
        }
    }
}
