using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Application = Android.App.Application;
using Android.Views;
using Android.Widget;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.Core.Internal;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AView = Android.Views.View;
using GestureState = DevExpress.Mobile.DataGrid.Android.GestureState;
using View = Xamarin.Forms.View;

namespace GridTests {
	/// <summary>
	/// This keeps every gesture's data in arrival order and answers true to each one.
	/// </summary>
	class GestureRecorder : IGestureRecognizerDelegate {
		public readonly List<GestureData> Data = new List<GestureData>();
		public bool GestureRecognized(Gesture gesture, GestureData data) {
			Data.Add(data);
			return true;
		}
	}
	public class PlatformServiceTests {
		/// <summary>
		/// y is always 10 px. At density 2 that becomes 5 units, as the asserted points show.
		/// </summary>
		static MotionEvent Touch(MotionEventActions action, float x) {
			return MotionEvent.Obtain(action, x, 10);
		}
		static VisualElementRenderer<View> Render(View element, ViewGroup nativeParent) {
			VisualElementRenderer<View> renderer = new VisualElementRenderer<View>(Application.Context);
			renderer.SetElement(element);
			nativeParent.AddView(renderer);
			return renderer;
		}

		[Fact]
		public void InitRegistersEachServiceOnce() {
			DevExpress.Mobile.Forms.Init();
			GlobalServices services = GlobalServices.Instance;
			IVisualTreeService visualTree = services.GetService<IVisualTreeService>();
			DevExpress.Mobile.Forms.Init();
			// A second Init keeps the services registered by the first.
			Assert.Same(visualTree, services.GetService<IVisualTreeService>());
			object[] registered = { services.GetService<IParallelService>(), services.GetService<IThreadFactoryService>(), services.GetService<IConsoleService>(), services.GetService<IEnvironmentService>(), services.GetService<IGestureRecognizerService>(), visualTree, services.GetService<DevExpress.Mobile.DataGrid.Services.IGridDataSourceFactoryService>(), services.GetService<IGlobalizationService>(), services.GetService<IDisplayService>(), services.GetService<IFileStorageService>(), services.GetService<IShellService>(), services.GetService<IPathService>() };
			// Every registered service must be the Android ("Droid") implementation.
			Assert.All(registered, service => Assert.StartsWith("Droid", service.GetType().Name));
			Assert.True(GridControlHelper.IsPlatformInitialized);
		}
		[Fact]
		public void ThreadRunsItsActionOnAnotherThread() {
			DroidThreadFactoryService factory = new DroidThreadFactoryService();
			int threadId = 0;
			IThread thread = factory.CreateThread(() => { factory.Sleep(5); threadId = factory.GetCurrentThreadId(); });
			thread.Start();
			thread.Join();
			// Join has waited, so a zero id would mean the action never ran.
			Assert.NotEqual(0, threadId);
			Assert.NotEqual(factory.GetCurrentThreadId(), threadId);
		}
		[Fact]
		public void ParallelWorkCoversEveryRangeAndAction() {
			DroidParallelService parallel = new DroidParallelService();
			int sum = 0, actions = 0;
			// Each range is [Item1, Item2). The sum of 0..9 is 45 only if every index is covered
			// exactly once.
			parallel.ForEach(0, 10, 4, () => 0, (range, local) => local + Enumerable.Range(range.Item1, range.Item2 - range.Item1).Sum(), local => Interlocked.Add(ref sum, local));
			parallel.Invoke(() => Interlocked.Increment(ref actions), () => Interlocked.Increment(ref actions));
			Assert.Equal(45, sum);
			Assert.Equal(2, actions);
		}
		[Fact]
		public void OSCultureComesFromTheDeviceLocaleWithItsScript() {
			Java.Util.Locale.Default = Java.Util.Locale.ForLanguageTag("zh-Hans-CN");
			// The culture name keeps the Hans script from the device locale.
			Assert.Equal("zh-Hans-CN", new DroidGlobalizationService().CurrentOSCulture.Name);
		}
		[Fact]
		public void DensityGivesScreenDpiAndNativeSize() {
			Application.Context.Resources.DisplayMetrics.Density = 2;
			DevExpress.Mobile.Forms.Init();
			// Density 2 gives 2 × 160 = 320 dpi, and 300 becomes 150 native units.
			Assert.Equal(320, new DroidEnvironmentService().ScreenDpi);
			Assert.Equal(150, GlobalServices.Instance.GetService<IDisplayService>().ConvertToNativeSize(300));
		}
		[Fact]
		public void FilesAreStoredInTheAppFolderOfExternalStorage() {
			string storage = Directory.CreateTempSubdirectory().FullName;
			// EXTERNAL_STORAGE points the storage root at a temp folder, so the expected path can
			// be built from it.
			Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
			DroidPathService paths = new DroidPathService();
			string path = paths.GetAbsolutePath("export/grid.xls");
			Assert.Equal(storage + "/Android/data/" + Application.Context.PackageName + "/files/export/grid.xls", path);
			// The folders are created before the stream opens the file inside them.
			paths.EnsurePathExists(path);
			using(Stream stream = new DroidFileStorageService().CreateFileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
				stream.WriteByte(7);
			Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(path));
		}
		[Fact]
		public void OpenFileAsksForASpreadsheetViewer() {
			bool opened = false;
			// The intent is printed to the captured console. A .xls file is sent with the Excel
			// MIME type as a VIEW of a file: URI.
			string shown = ConsoleIO.Run("", () => opened = new DroidShellService().OpenFile("/tmp/grid.xls", null));
			Assert.True(opened);
			Assert.Contains("act=android.intent.action.VIEW dat=file:///tmp/grid.xls typ=application/vnd.ms-excel", shown);
		}
		[Fact]
		public void DataSourceFactoryWrapsDataTablesOnly() {
			DataTable table = new DataTable();
			table.Columns.Add("Month");
			table.Rows.Add("May");
			DroidGridDataSourceFactoryService factory = new DroidGridDataSourceFactoryService();
			Assert.Equal("May", factory.TryCreateDataSource(table).GetValue(0, "Month"));
			// Anything other than a DataTable gives null.
			Assert.Null(factory.TryCreateDataSource(new List<string> { "May" }));
		}
		[Fact]
		public void VisualTreeFindsNativeViewsOfARegisteredGrid() {
			DroidVisualTreeService visualTree = new DroidVisualTreeService();
			GridControl grid = new GridControl { Parent = new ContentPage() };
			Label cell = new Label { Parent = grid };
			LinearLayout nativeGrid = new LinearLayout(Application.Context);
			visualTree.RegisterNativeContent(grid, nativeGrid);
			int changes = 0;
			visualTree.NativeHierarchyChanged += (sender, e) => changes++;
			// The grid is registered before the cell is rendered, so adding the native cell raises
			// exactly one hierarchy change.
			AView nativeCell = Render(cell, nativeGrid);
			Assert.Equal(1, changes);
			Assert.Same(nativeCell, visualTree.FindNativeContent<AView>(cell));
			GridControl gridWithoutView = new GridControl();
			// A grid with no native view can be registered and then unregistered without throwing.
			visualTree.RegisterNativeContent(gridWithoutView, null);
			visualTree.UnregisterNativeContent(gridWithoutView);
		}
		[Fact]
		public void GesturesReachDelegatesOnceTheGridIsRegistered() {
			Application.Context.Resources.DisplayMetrics.Density = 2;
			DroidVisualTreeService visualTree = new DroidVisualTreeService();
			DroidGestureRecognizerService gestures = new DroidGestureRecognizerService(visualTree);
			GridControl grid = new GridControl { Parent = new ContentPage() };
			Label cell = new Label { Parent = grid };
			LinearLayout nativeGrid = new LinearLayout(Application.Context);
			AView nativeCell = Render(cell, nativeGrid);
			GestureRecorder recorder = new GestureRecorder();
			((IGestureRecognizerService)gestures).Register(cell, recorder, Gesture.Tap | Gesture.SwipeLeft);
			GestureRecorder other = new GestureRecorder();
			((IGestureRecognizerService)gestures).Register(cell, other, Gesture.Tap);
			visualTree.RegisterNativeContent(grid, nativeGrid);
			((IGestureRecognizerService)gestures).Unregister(cell, other);
			nativeCell.DispatchTouchEvent(Touch(MotionEventActions.Down, 40));
			nativeCell.DispatchTouchEvent(Touch(MotionEventActions.Up, 40));
			gestures.OnFling(Touch(MotionEventActions.Down, 300), Touch(MotionEventActions.Up, 100), -1000, 0);
			// At density 2, the tap at 40 px becomes x 20 and y 10 px becomes 5.
			Assert.Equal(new Point(20, 5), ((TapGestureData)recorder.Data[0]).Location);
			// The fling ends at 100 px, which at density 2 gives x 50.
			Assert.Equal(new Point(50, 5), ((SwipeGestureData)recorder.Data[1]).Location2);
		}
		[Fact]
		public void DragEndsWhereTheFingerLeftOffInTheDraggedView() {
			// Density 1 keeps pixels and units equal.
			Application.Context.Resources.DisplayMetrics.Density = 1;
			DroidVisualTreeService visualTree = new DroidVisualTreeService();
			IGestureRecognizerService gestures = new DroidGestureRecognizerService(visualTree);
			GridControl grid = new GridControl { Parent = new ContentPage() };
			StackLayout row = new StackLayout { Parent = grid };
			Label cell = new Label { Parent = row };
			LinearLayout nativeGrid = new LinearLayout(Application.Context);
			AView nativeCell = Render(cell, Render(row, nativeGrid));
			// The cell sits 50 px into the row. Drag is registered on the row, so positions are
			// measured in row coordinates.
			nativeCell.Left = 50;
			GestureRecorder recorder = new GestureRecorder();
			gestures.Register(row, recorder, Gesture.Drag);
			gestures.Register(cell, new GestureRecorder(), Gesture.Tap);
			visualTree.RegisterNativeContent(grid, nativeGrid);
			nativeCell.DispatchTouchEvent(Touch(MotionEventActions.Down, 40));
			for(int x = 39; x >= 33; x--)
				nativeCell.DispatchTouchEvent(Touch(MotionEventActions.Move, x));
			nativeCell.DispatchTouchEvent(Touch(MotionEventActions.Up, 33));
			// Seven moves still produce only Began, Changed and Ended.
			Assert.Equal(new[] { GestureState.Began, GestureState.Changed, GestureState.Ended }, recorder.Data.Cast<DragGestureData>().Select(data => data.State));
			// The later records report the last finger x, 33, plus the cell's offset of 50, which
			// is 83.
			Assert.All(recorder.Data.Cast<DragGestureData>().Skip(1), data => Assert.Equal(83, data.Location.X));
		}
	}
}
