/*
 * Links grid controls to their native Android views and republishes native hierarchy changes as an
 * event. A single VisualTreeHelper holds the registrations. RegisterNativeContent adds a grid and
 * its native ViewGroup, UnregisterNativeContent removes it, and both lookup methods query the
 * helper by Forms view. The helper receives a callback at construction, and that callback raises
 * NativeHierarchyChanged for subscribers.
 */
using System;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using DevExpress.Mobile.DataGrid.Internal.Grid;
using DevExpress.Mobile.Core.Internal;
using Xamarin.Forms;
using View = Xamarin.Forms.View;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidVisualTreeService : IVisualTreeService {
		readonly VisualTreeHelper visualTreeHelper;
		public DroidVisualTreeService() {
			// The callback is bound here, so hierarchy changes reach subscribers from the moment
			// the service exists.
			this.visualTreeHelper = new VisualTreeHelper(OnHierarchyChanged);
		}
		internal VisualTreeHelper VisualTreeHelper { get { return visualTreeHelper; } }
		/// <summary>
		/// Returns null when no native view is registered for the view or when that view is not a
		/// T. GetNativeContent performs the same lookup.
		/// </summary>
		public T FindNativeContent<T>(View view) where T : class {
			return visualTreeHelper.FindViewByModel(view) as T;
		}
		public T GetNativeContent<T>(View view) where T : class {
			return visualTreeHelper.FindViewByModel(view) as T;
		}
		EventHandler onNativeHierarchyChanged;
		public event EventHandler NativeHierarchyChanged {
			add { onNativeHierarchyChanged += value; }
			remove { onNativeHierarchyChanged -= value; }
		}
		protected virtual void RaiseNativeHierarchyChanged() {
			if (onNativeHierarchyChanged != null)
				onNativeHierarchyChanged(this, EventArgs.Empty);
		}
		public void RegisterNativeContent(View view, object nativeContent) {
			// Only GridControl views are tracked, and any other view is ignored without error.
			var gridControl = view as GridControl;
			if (gridControl == null)
				return;
			// If nativeContent is not a ViewGroup, null is passed to the helper.
			var nativeControl = nativeContent as Android.Views.ViewGroup;
			visualTreeHelper.RegisterGridControl(gridControl, nativeControl);
		}
		public void UnregisterNativeContent(View view) {
			var gridControl = view as GridControl;
			if (gridControl == null)
				return;
			visualTreeHelper.UnregisterGridControl(gridControl);
		}
		void OnHierarchyChanged() {
			RaiseNativeHierarchyChanged();
		}
	}
}
