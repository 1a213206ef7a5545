using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfDataGrid.XForms;
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentsExamsPage : ContentPage
	{
		public StudentsExamsPage()
		{
			InitializeComponent();
            TitleLabel.Text = "Examinations";

            menuListview.NavigationDrawer = navigationDrawer;

            // Not awaited, so the page is built first and the grid fills when the fetch completes.
            GetExamsList();
		}

        async void GetExamsList()
        {
            // This returns before ShowLoading, so no loading dialog is left open when offline.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            UserDialogs.Instance.ShowLoading("Loading");

            List<MarksBO> MarksList = new List<MarksBO>();
            if (Constants.UserInfo.IsAdmin)
            {
                // The integer parsed from Mother_Name goes in the argument position where the
                // other branch passes ClassId; Convert.ToInt32 throws if that text is not numeric.
                MarksList = await App.TodoManager.GetMarksListNewAsync(Constants.SelCampusId, Constants.UserInfo.SessionId, Convert.ToInt32(Constants.SelStudentResultRecord.Mother_Name), Constants.SelStudentResultRecord.Student_Id, Constants.UserInfo.SchoolId);
            }
            else
            {
                MarksList = await App.TodoManager.GetMarksListNewAsync(Constants.UserInfo.CampusId, Constants.UserInfo.SessionId, Constants.UserInfo.ClassId, Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
            }

            // A null result is reported as a connection failure and the grid keeps its previous
            // items.
            if (MarksList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                grid.ItemsSource = MarksList;
            }

            UserDialogs.Instance.HideLoading();
        }

        void OnViewButtonClicked(object sender, EventArgs e)
        {
            SfButton tmpbt = (sender as SfButton);
            // The record comes from the button's BindingContext, which here is the MarksBO of the
            // row that holds the button.
            MarksBO tmpRec = tmpbt.BindingContext as MarksBO;

            GenerateReport(tmpRec);
        }
        
        private async void GenerateReport(MarksBO SelRecord)
        {
            // A null record does nothing.
            if (SelRecord != null)
            {
                UserDialogs.Instance.ShowLoading("Loading");

                string ReportPath = "";

                if (Constants.UserInfo.IsAdmin)
                {
                    ReportPath = await App.TodoManager.GetProgressReportAsync(Constants.UserInfo.SchoolId, Constants.SelStudentResultRecord.Student_Id, Constants.UserInfo.SessionId, Constants.SelCampusId, Constants.UserInfo.CourseCategoryId, Convert.ToInt32(Constants.SelStudentResultRecord.Mother_Name), Convert.ToInt32(Constants.SelStudentResultRecord.Father_Name), SelRecord.TemplateId, SelRecord.TermId, SelRecord.ExamId, SelRecord.ExamName);
                }
                else
                {
                    ReportPath = await App.TodoManager.GetProgressReportAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId, Constants.UserInfo.CourseCategoryId, Constants.UserInfo.ClassId, Constants.UserInfo.LFourId, SelRecord.TemplateId, SelRecord.TermId, SelRecord.ExamId, SelRecord.ExamName);
                }

                UserDialogs.Instance.HideLoading();

                // The order of replacements matters: "<br />" must become a backtick before "/>"
                // is removed. For "<img src='a.jpg' /><br /><img src='b.jpg' />" the steps give
                // "a.jpg `b.jpg ", which splits into "a.jpg" and "b.jpg" after trimming.
                if (ReportPath.Contains("<img src="))
                {
                    ReportPath = ReportPath.Replace("<img src=", "");
                    ReportPath = ReportPath.Replace("<br />", "`");
                    ReportPath = ReportPath.Replace("/>", "");
                    ReportPath = ReportPath.Replace("'", "");
                    // Double quotes become tildes and are then stripped, so both quote styles are
                    // removed.
                    ReportPath = ReportPath.Replace((char)34, (char)126);
                    ReportPath = ReportPath.Replace("~", "").Trim();
                    string[] tmpList = ReportPath.Split('`');

                    // This replaces any earlier list, and the flag below is set for the photo
                    // pages to read.
                    Constants.PhotosHWList = new List<PhotoGallery>();
                    foreach (string str in tmpList)
                    {
                        if (str.Trim() != "")
                        {
                            Constants.PhotosHWList.Add(new PhotoGallery { Path_Small = str.Trim() });
                        }
                    }
                    Constants.PhotosHomeWork = true;

                    // Several images open the gallery, one image opens the single viewer through
                    // PreviewImage, and no images opens nothing.
                    if (Constants.PhotosHWList.Count > 1)
                    {
                        Navigation.PushAsync(new PhotosPage());
                    }
                    else if (Constants.PhotosHWList.Count > 0)
                    {
                        Constants.PreviewImage = Constants.PhotosHWList[0].Path_Small;
                        Navigation.PushAsync(new PhotoViewPage());
                    }
                }
                else if (ReportPath.Contains("pdf"))
                {
                    ReportPath = ReportPath.Replace("'", "");
                    ReportPath = ReportPath.Replace((char)34, (char)126);
                    ReportPath = ReportPath.Replace("~", "").Trim();
                    Device.OpenUri(new Uri(ReportPath));
                }
            }
        }

        void BackButtonPressed(object sender, System.EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When the safe area is disabled, the spacer keeps the height it already has.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
