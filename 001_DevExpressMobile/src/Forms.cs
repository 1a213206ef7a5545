/*
 * Registers the Android implementations of the shared service interfaces in
 * GlobalServices.Instance, then tells the grid helper that platform setup is done. Calls after the
 * first completed one do nothing.
 */
using DevExpress.Mobile.Core;
using DevExpress.Mobile.Core.Internal;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Internal.Grid;
using DevExpress.Mobile.DataGrid.Services;
using DevExpress.Mobile.DataGrid.Theme;
using Android.App;

namespace DevExpress.Mobile {
	public static class Forms {
		static bool isInitialized;
		public static void Init() {
			if (!isInitialized) {
				var container = GlobalServices.Instance;
				container.AddService<IParallelService>(new DroidParallelService());
				container.AddService<IThreadFactoryService>(new DroidThreadFactoryService());
				container.AddService<IConsoleService>(new DroidConsoleService());
				container.AddService<IEnvironmentService>(new DroidEnvironmentService());
				// One DroidVisualTreeService instance goes to the gesture recognizer service and
				// is also registered as IVisualTreeService, so both see the same grid
				// registrations and hierarchy events.
				var visualTreeService = new DroidVisualTreeService();
				container.AddService<IGestureRecognizerService>(new DroidGestureRecognizerService(visualTreeService));
				container.AddService<IVisualTreeService>(visualTreeService);
				container.AddService<IGridDataSourceFactoryService>(new DroidGridDataSourceFactoryService());
				container.AddService<IGlobalizationService>(new DroidGlobalizationService());
				container.AddService<IDisplayService>(new DroidDisplayService());
				container.AddService<IFileStorageService>(new DroidFileStorageService());
				container.AddService<IShellService>(new DroidShellService());
				container.AddService<IPathService>(new DroidPathService());
				// The flag is set only after every service is added, and the grid helper is
				// notified last.
				isInitialized = true;
				GridControlHelper.SetPlatformInitialized(true);
			}
		}
	}
}
