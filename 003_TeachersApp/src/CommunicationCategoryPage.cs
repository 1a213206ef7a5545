/*
 * Lists communication categories from Constants.CommunicationCategoryList and routes a tap to the
 * matching message page. A two-way mode, open only to non-students, keeps just the categories
 * flagged for two-way use. For students, each appearance first syncs messages from the server so
 * that every row can show that category's local unread count. The tapped category's id, title and
 * number are stored in Constants before any page is pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using TeachersApp.CustomCells;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public class CommunicationCategoryPage : ContentPage
    {
        /// <summary>
        /// Fixed at construction, so the mode holds for this page's whole life even though the
        /// shared flag is cleared.
        /// </summary>
        readonly bool IsTwoWay;
        Label TitleLabel;
        ListView CategoryListView;

        public CommunicationCategoryPage()
        {
            // The two-way flag is read once, so the next category page opens in the normal mode
            // unless the 2 WAY COMMUN. tile sets it again.
            IsTwoWay = Constants.IsTwoWayCommunication && !Constants.UserInfo.IsStudent;
            Constants.IsTwoWayCommunication = false;
            Title = IsTwoWay ? "2 Way Communication" : "Communication";
            TitleLabel = new Label { Text = Title, FontSize = 18, FontAttributes = FontAttributes.Bold };
            CategoryListView = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(CommunicationView)) };
            CategoryListView.ItemTapped += CategoryListView_ItemTapped;
            Content = new StackLayout { Padding = 10, Children = { TitleLabel, CategoryListView } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GetCategoryList();
        }

        async void GetCategoryList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            if (Constants.UserInfo.IsStudent)
            {
                // The sync writes new messages to the local database, and the unread counts below
                // read from it.
                await App.GeteCommunicationsWeb();
            }
            // Students see the unread count of each category from the messages kept on the phone.
            CategoryListView.ItemsSource = Constants.CommunicationCategoryList
                .Where(c => !IsTwoWay || Constants.GetCategoryTwoWayComm(c.category_Id))
                .Select(c => new eCommunicationTypes
                {
                    CategoryId = c.category_Id,
                    Category = c.category,
                    Description = c.description,
                    CategoryOriginal = c.category,
                    CategoryImage = c.category.Replace(" ", "") + ".png",
                    CategoryNo = c.type_Id,
                    Arrow = Constants.UserInfo.IsStudent ? App.Database.Get_eCommunications_UnReads(c.category_Id).ToString() : ""
                }).ToList();
            UserDialogs.Instance.HideLoading();
        }

        async void CategoryListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as eCommunicationTypes;
            if (item == null)
            {
                return;
            }
            Constants.CategoryId = item.CategoryId;
            Constants.CategoryTitle = item.Category;
            Constants.CategoryNo = item.CategoryNo;
            // The routing order matters: two-way mode comes first, then a student's homework
            // category, then a student's two-way category, and every other case opens the plain
            // view.
            if (IsTwoWay)
            {
                // The ids of the user's homework classes are joined with commas, e.g. 4 and 7 give
                // "4,7"; a null reply gives an empty string.
                var classes = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId) ?? new List<ClassIds>();
                Constants.SelClsIds = string.Join(",", classes.Select(c => c.cls_id));
                await Navigation.PushAsync(new Communication2WayStudentsPage());
            }
            else if (Constants.UserInfo.IsStudent && item.CategoryNo == (int)UserRights.CategoryType.HomeWork)
            {
                await Navigation.PushAsync(new CommunicationViewHWPage());
            }
            else if (Constants.UserInfo.IsStudent && Constants.GetCategoryTwoWayComm(item.CategoryId))
            {
                // A student in a two-way category talks as themselves, so their own id and name
                // become the selected student record.
                Constants.SelStudentRecord = new StudentReport { Student_Id = Constants.UserInfo.StudentId, Student_Name = Constants.UserInfo.StudentName };
                await Navigation.PushAsync(new CommunicationView2WayPage());
            }
            else
            {
                await Navigation.PushAsync(new CommunicationViewPage());
            }
        }
    }
}
