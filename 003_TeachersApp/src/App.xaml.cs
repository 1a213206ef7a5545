/*
 * Application root that builds the shared services once and exposes them as static properties: a
 * local item database, a manager over the REST service, and the platform display settings. Startup
 * and every navigation helper replace MainPage outright, so the previous navigation stack is
 * dropped. The two communication methods must run in order: the first fetches categories, saves
 * each one locally and publishes them in Constants, and the second walks that published list to
 * fetch each category's messages, store them and refresh the category's unread count.
 */
using System.Threading.Tasks;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            Resources.MergedDictionaries.Add(new LoginStyles());

            CurrentApp = this;
            Database = new TodoItemDatabase();
            TodoManager = new TodoItemManager(new RestService());
            DisplaySettings = DependencyService.Get<IDisplaySettings>();

            // The app opens on the login page inside a NavigationPage, so pages pushed from it get
            // a navigation stack.
            MainPage = new NavigationPage(new LoginPageNew());
        }

        public static App CurrentApp { get; private set; }

        public static TodoItemManager TodoManager { get; set; }

        public static TodoItemDatabase Database { get; private set; }

        public static IDisplaySettings DisplaySettings { get; private set; }

        public static bool IsUserLoggedIn { get; set; }

        public static bool IsReLogin { get; set; }

        /// <summary>
        /// Rebuilt on each access from Constants.SchoolOrgId, ending with a slash so that an image
        /// file name can be appended.
        /// </summary>
        public static string BaseDSImageUrl => "http://demo.school-portal.example/Images/" + Constants.SchoolOrgId + "/";

        public static void GoToLogin()
        {
            Current.MainPage = new NavigationPage(new LoginPageNew());
        }

        public static void GoToRoot()
        {
            Current.MainPage = new eMasterPage();
        }

        public static void GoToRoot2()
        {
            Current.MainPage = new NavigationPage(new HomePageNew());
        }

        public static void GoToRootNoSignIn()
        {
            Current.MainPage = new eMasterNoSignInPage();
        }

        public static async Task GeteCommunicationCategory()
        {
            var categories = await TodoManager.GetStudentCategoryListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId);
            // A null reply leaves the saved and published categories unchanged.
            if (categories == null)
            {
                return;
            }
            foreach (var category in categories)
            {
                Database.Save_eComm_Category(category);
            }
            Constants.CommunicationCategoryList = categories;
        }

        public static async Task GeteCommunicationsWeb()
        {
            var user = Constants.UserInfo;
            foreach (var category in Constants.CommunicationCategoryList)
            {
                // The local database's maximum for this category and student is sent with the
                // request.
                var since = Database.eCommunications_MaxCommunication(category.category_Id, user.StudentId);
                var messages = await TodoManager.GetMessageList2Async(user.SchoolId, user.StudentId, category.category_Id, since);
                if (messages == null)
                {
                    // A category with a null reply is skipped entirely, including its unread
                    // refresh.
                    continue;
                }
                foreach (var message in messages)
                {
                    // Every fetched message is stored with isDownload, isRead and isReadUpload all
                    // set to "N" and students set to the current StudentId.
                    Database.Save_eCommunication(new eCommunicationsLocal
                    {
                        comm_trans_id = message.comm_trans_id,
                        communication_id = message.communication_id,
                        content_type = message.content_type,
                        slno = message.slno,
                        description = message.description,
                        content_url = message.content_url,
                        content_thumb_url = message.content_thumb_url,
                        fileName = message.fileName,
                        content_ext = message.content_ext,
                        isDownload = "N",
                        isRead = "N",
                        isReadUpload = "N",
                        category_Id = message.category_Id,
                        campusId = message.campusId,
                        emp_id = message.emp_id,
                        tdate = message.tdate,
                        title = message.title,
                        students = user.StudentId.ToString()
                    });
                }
                // The unread count is recounted from the database by category id alone, stored as
                // text on the category, and then the category row is updated.
                category.UnRead = Database.Get_eCommunications_UnReads(category.category_Id).ToString();
                Database.Modify_eComm_Category(category);
            }
        }
    }
}
