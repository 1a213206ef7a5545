/*
 * Lazily creates one shared service and, on first access, one CategoryPageViewModel. LoadAsync
 * starts without being awaited, so the getter can return before the categories are loaded. It uses
 * the school org id and the user's campus, or 0 when no user is set.
 */
using TeachersApp.ViewModels.Catalog;

namespace TeachersApp.DataService
{
    public class CategoryDataService
    {
        static CategoryDataService instance;
        CategoryPageViewModel categoryPageViewModel;

        public static CategoryDataService Instance => instance ?? (instance = new CategoryDataService());

        public CategoryPageViewModel CategoryPageViewModel
        {
            get
            {
                if (categoryPageViewModel == null)
                {
                    categoryPageViewModel = new CategoryPageViewModel();
                    // Later reads return the same view model and do not load again.
                    _ = categoryPageViewModel.LoadAsync(Constants.SchoolOrgId, Constants.UserInfo?.CampusId ?? 0);
                }
                return categoryPageViewModel;
            }
        }
    }
}
