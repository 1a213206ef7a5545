using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Native;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(TextEditor), typeof(TextEditorRenderer))]
[assembly: ExportRenderer(typeof(TouchLockView), typeof(TouchLockViewRenderer))]
[assembly: ExportRenderer(typeof(DateEdit), typeof(DateEditRenderer))]
[assembly: ExportRenderer(typeof(DXDateEditor), typeof(DXDateEditorRenderer))]
[assembly: ExportRenderer(typeof(AdornerView), typeof(AdornerViewRenderer))]
[assembly: ExportRenderer(typeof(PullToRefreshView), typeof(AndroidPullToRefreshViewRenderer))]
[assembly: ExportRenderer(typeof(SegmentedButtonControl), typeof(DroidSegmentedButtonControlRenderer))]
