/*
 * Shows the subjects a user can open under Learn, each with an icon chosen from its name, and
 * pushes a chapters page for the one tapped. Students go straight to their own class's subjects.
 * Other users first get a deduplicated class list in a combo box, and each selection there reloads
 * the subjects for that class. The class id and name that later reach the chapters page are kept
 * in fields, and the shared YouTube server URL is fetched only while it is still empty.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnSubjectsPage : ContentPage
    {
        /// <summary>
        /// Raw class-section rows from the server, which may repeat a class id across rows.
        /// </summary>
        private List<ClassIds> ClassList;
        /// <summary>
        /// Class whose subjects are loaded and that is handed to the chapters page; set from the
        /// user info for students, otherwise from the combo box.
        /// </summary>
        private int ClassId;
        /// <summary>
        /// Set only when the combo box selection changes, so for students it stays empty when
        /// passed on.
        /// </summary>
        private string ClassName = "";

        public LearnSubjectsPage()
        {
            InitializeComponent();
            this.Title = "Learn - Subject";
            TitleLabel.Text = "Learn - Subject";
            // The loads below are async void and are not awaited, so the constructor returns
            // before any data arrives.
            if (Constants.UserInfo.IsStudent)
            {
                ClassId = Constants.UserInfo.ClassId;
                GetSubjectList();
            }
            else
            {
                ClassBorder.IsVisible = true;
                GetClassList();
            }
            // The URL lives in shared Constants, so once one page has filled it, later pages skip
            // the request.
            if (Constants.YoutubeServerUrl == "")
            {
                GetYoutubeServerUrl();
            }
        }

        private async void GetYoutubeServerUrl()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            Constants.YoutubeServerUrl = await App.TodoManager.GetLearnYoutubeUrlAsync();
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Without a connection, or when the server returns null, it alerts and leaves the picker
        /// empty, so no subjects load.
        /// </summary>
        private async void GetClassList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            ClassList = await App.TodoManager.GetHomeWorkClassSectionAsync(Constants.UserInfo.SchoolId,
                                                                            Constants.UserInfo.StudentId,
                                                                            Constants.UserInfo.CampusId);
            if (ClassList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                UserDialogs.Instance.HideLoading();
                return;
            }

            // Reset so the loop below takes the class id of the first row as the default.
            ClassId = 0;
            var ClassStandard = new List<ClassIds>();
            foreach (var ClsRecord in ClassList)
            {
                // Keeps one entry per cls_id; for rows with ids 5, 5, 7 the picker gets two
                // entries, 5 and 7, and ClassId becomes 5.
                if (ClassStandard.Where(c => c.cls_id == ClsRecord.cls_id).Count() == 0)
                {
                    ClassStandard.Add(new ClassIds { LThree = ClsRecord.LThree, cls_id = ClsRecord.cls_id });
                }
                if (ClassId == 0)
                {
                    ClassId = ClsRecord.cls_id;
                }
            }
            StatePicker.DataSource = ClassStandard;
            // With a single class it is selected at once; otherwise the picker is cleared and
            // shows the "Choose Class" prompt before the first class id is assigned as its value.
            if (ClassStandard.Count == 1)
            {
                StatePicker.SelectedValue = ClassId;
            }
            else
            {
                StatePicker.SelectedValue = null;
                StatePicker.SelectedIndex = -1;
                StatePicker.Watermark = "Choose Class";
                StatePicker.Text = "Choose Class";
                StatePicker.SelectedValue = ClassId;
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Called from the constructor for students and from every class selection for other users;
        /// each call replaces the list view's source.
        /// </summary>
        private async void GetSubjectList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            List<e_subject_group> SubjectList;
            if (Constants.UserInfo.IsStudent)
            {
                SubjectList = await App.TodoManager.GetSubjectsAsync(Constants.UserInfo.SchoolId,
                                                                    Constants.UserInfo.CampusId,
                                                                    Constants.UserInfo.StudentId,
                                                                    Constants.UserInfo.CourseCategoryId,
                                                                    Constants.UserInfo.SessionId,
                                                                    ClassId,
                                                                    Constants.UserInfo.LFourId);
            }
            else
            {
                // The same request as for students, except that the student id is passed negated.
                SubjectList = await App.TodoManager.GetSubjectsAsync(Constants.UserInfo.SchoolId,
                                                                    Constants.UserInfo.CampusId,
                                                                    -Constants.UserInfo.StudentId,
                                                                    Constants.UserInfo.CourseCategoryId,
                                                                    Constants.UserInfo.SessionId,
                                                                    ClassId,
                                                                    Constants.UserInfo.LFourId);
            }

            if (SubjectList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                UserDialogs.Instance.HideLoading();
                return;
            }
            // Each subject's button is enabled and its icon is picked by the first substring its
            // lower-cased group name contains, checked in this order. For example, "Social
            // Science" contains "sci" before "soc" is tested, so it gets science.png. Names that
            // match none fall back to english.png.
            foreach (var rec in SubjectList)
            {
                rec.EnableButton = true;
                if (rec.Group_name.ToLower().Contains("tel"))
                {
                    rec.Icon = "telugu.png";
                }
                else if (rec.Group_name.ToLower().Contains("eng"))
                {
                    rec.Icon = "english.png";
                }
                else if (rec.Group_name.ToLower().Contains("math"))
                {
                    rec.Icon = "maths.png";
                }
                else if (rec.Group_name.ToLower().Contains("hin"))
                {
                    rec.Icon = "hindi.png";
                }
                else if (rec.Group_name.ToLower().Contains("sci"))
                {
                    rec.Icon = "science.png";
                }
                else if (rec.Group_name.ToLower().Contains("soc"))
                {
                    rec.Icon = "social.png";
                }
                else if (rec.Group_name.ToLower().Contains("che"))
                {
                    rec.Icon = "chemistry.png";
                }
                else if (rec.Group_name.ToLower().Contains("phy"))
                {
                    rec.Icon = "physics.png";
                }
                else
                {
                    rec.Icon = "english.png";
                }
            }
            SubjectsListView.ItemsSource = SubjectList;
            UserDialogs.Instance.HideLoading();
        }

        private void SubjectButton_OnClicked(object sender, System.EventArgs e)
        {
            // The tapped button's binding context is the subject row it is templated for; any
            // other context is ignored.
            var ob = ((Syncfusion.XForms.Buttons.SfButton)sender).BindingContext as e_subject_group;
            if (ob != null)
            {
                Navigation.PushAsync(new LearnChaptersPage(ob.GroupId, ob.Group_name, ClassId, ClassName));
            }
        }

        /// <summary>
        /// A null value is skipped, and only a positive class id triggers a reload of the subjects.
        /// </summary>
        private void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (e.Value != null)
            {
                ClassId = (e.Value as ClassIds).cls_id;
                ClassName = (e.Value as ClassIds).LThree;
                if (ClassId > 0)
                {
                    GetSubjectList();
                }
            }
        }

        private void BackButtonPressed(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// On every size change it applies the safe-area height when that setting is enabled, and
        /// otherwise leaves the spacer's height unchanged.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
