/*
 * LoadAsync fills the gallery categories. It fetches the photo types for an organisation and
 * campus, then fetches each type's photos in turn. Each type becomes one category named after it,
 * added to both collections. The two commands do nothing.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp.ViewModels.Catalog
{
    public class CategoryPageViewModel : BaseViewModel
    {
        ObservableCollection<Category> categories = new ObservableCollection<Category>();
        ObservableCollection<Category> gallery2018 = new ObservableCollection<Category>();

        public ObservableCollection<Category> Categories
        {
            get { return categories; }
            set { categories = value; RaisePropertyChanged(); }
        }

        public ObservableCollection<Category> Gallery2018
        {
            get { return gallery2018; }
            set { gallery2018 = value; RaisePropertyChanged(); }
        }

        public Command NotificationCommand { get; } = new Command(_ => { });

        public Command CategorySelectedCommand { get; } = new Command(_ => { });

        public async Task LoadAsync(int orgId, int campusId)
        {
            var photoTypes = await App.TodoManager.GetPhotoTypesListAsync(orgId, campusId);
            // A null list of types leaves both collections as they were.
            if (photoTypes == null)
            {
                return;
            }
            foreach (var photoType in photoTypes)
            {
                // The calls are awaited one by one, so categories keep the order of photoTypes. A
                // type with no photos, or a null photo list, gets a null Icon.
                var photos = await App.TodoManager.GetPhotosListAsync(orgId, campusId, photoType.PhotoTypeId);
                var category = new Category
                {
                    Name = photoType.PhotoType,
                    Icon = photos?.FirstOrDefault()?.Path_Small
                };
                // Both collections hold the same Category objects. A second LoadAsync appends
                // again instead of replacing them.
                Categories.Add(category);
                Gallery2018.Add(category);
            }
        }
    }
}
