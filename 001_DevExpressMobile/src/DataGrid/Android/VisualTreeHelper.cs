/*
 * Maps Forms views to the native Android views that render them, and reports changes in native
 * view trees. A lookup climbs the Forms parents to the nearest GridControl and searches
 * depth-first beneath the native view registered for it, or beneath the root view when none is
 * registered. Registering a grid's native view installs this object as the hierarchy listener on
 * every view group in that tree, and each added or removed child group is hooked or unhooked in
 * turn. Every such change and every registration invokes the callback given to the constructor.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using System;
	using System.Collections.Generic;

	using Xamarin.Forms;
	using Xamarin.Forms.Platform.Android;

	using global::Android.Content;
	using global::Android.Content.Res;
	using global::Android.Views;
	using global::Android.Widget;
	using Java.Lang;
	using global::Android.Runtime;

	using DevExpress.Mobile.Core;

	using View = global::Android.Views.View;

	public class VisualTreeHelper : Java.Lang.Object, ViewGroup.IOnHierarchyChangeListener {
		public delegate void OnHierarchyChange();

		readonly IDroidRootViewAccess rootViewAccess;
		readonly Dictionary<GridControl, ViewGroup> gridControls;
		readonly OnHierarchyChange hierarchyChangeCallback;

		View RootView {
			get {
				if(rootViewAccess != null)
					return rootViewAccess.RootView;
				return null;
			}
		}

		/// <summary>
		/// Without root view access, RootView is null, so lookups outside a registered grid return
		/// null.
		/// </summary>
		public VisualTreeHelper(OnHierarchyChange hierarchyChangeCallback)
			: this(null, hierarchyChangeCallback) {
		}
		public VisualTreeHelper(IDroidRootViewAccess rootViewAccess, OnHierarchyChange hierarchyChangeCallback) {
			this.rootViewAccess = rootViewAccess;
			this.gridControls = new Dictionary<GridControl, ViewGroup>();
			this.hierarchyChangeCallback = hierarchyChangeCallback;
		}

		void ViewGroup.IOnHierarchyChangeListener.OnChildViewAdded(View parent, View child) {
			ViewGroup childViewGroup = child as ViewGroup;
			if(childViewGroup != null) {
				AttachHierarchyListener(childViewGroup);
			}
			RaiseHierarchyChange();
		}
		void ViewGroup.IOnHierarchyChangeListener.OnChildViewRemoved(View parent, View child) {
			ViewGroup childViewGroup = child as ViewGroup;
			if(childViewGroup != null) {
				DetachHierarchyListener(childViewGroup);
			}
			RaiseHierarchyChange();
		}

		void RaiseHierarchyChange() {
			if(hierarchyChangeCallback != null)
				hierarchyChangeCallback();
		}

		void AttachHierarchyListener(ViewGroup viewGroup) {
			if(viewGroup != null) {
				// Recurses so that every nested view group, not only the top one, reports its
				// additions and removals.
				viewGroup.SetOnHierarchyChangeListener(this);
				for(int i = 0; i < viewGroup.ChildCount; i++) {
					global::Android.Views.View childView = viewGroup.GetChildAt(i);
					if(childView is ViewGroup)
						AttachHierarchyListener(childView as ViewGroup);
					}
			}
		}
		void DetachHierarchyListener(ViewGroup viewGroup) {
			viewGroup.SetOnHierarchyChangeListener(null);
			for(int i = 0; i < viewGroup.ChildCount; i++) {
				global::Android.Views.View childView = viewGroup.GetChildAt(i);
				if(childView is ViewGroup)
					DetachHierarchyListener(childView as ViewGroup);
			}
		}

		/// <summary>
		/// Depth-first: a renderer whose Element is the model matches, otherwise the children are
		/// searched in order; the first match wins, and a null root yields null.
		/// </summary>
		View FindViewByModel(View root , Xamarin.Forms.View model) {
			IVisualElementRenderer viewRenderer = root as IVisualElementRenderer;
			if(viewRenderer != null) {
				if(viewRenderer.Element == model)
					return root;
			}
			ViewGroup g = root as ViewGroup;
			if(g != null) {
				for(int i = 0; i < g.ChildCount; i++) {
					global::Android.Views.View child = g.GetChildAt(i);
					View foundView = FindViewByModel(child, model);
					if(foundView != null)
						return foundView;
				}
			}
			return null;
		}
		View FindGridControlOrRoot(VisualElement model) {
			GridControl grid = null;
			// Stops at the first GridControl met while walking up, or at an element that has no
			// parent.
			while(VisualElementHelper.GetParentView(model) != null) {
				if(model is GridControl){
					grid = (GridControl)model;
					break;
				}
				model = VisualElementHelper.GetParentView(model);
			}
			if(grid != null && gridControls.ContainsKey(grid)) {
				return gridControls[grid];
			}
			else
				return RootView;

		}
		public View FindViewByModel(Xamarin.Forms.View model) {
			return FindViewByModel(FindGridControlOrRoot(model), model);
		}
		public void RegisterGridControl(GridControl grid, ViewGroup droidView) {
			// A grid registered again has its native view replaced.
			if(!gridControls.ContainsKey(grid)) {
				gridControls.Add(grid, droidView);
			}
			else
				gridControls[grid] = droidView;
			if(droidView != null)
				AttachHierarchyListener(droidView);
			// Raised even for a null view, so listeners can retry their lookups.
			RaiseHierarchyChange();
		}
		/// <summary>
		/// Unhooks the grid's native tree and forgets the grid; no change notification is raised.
		/// </summary>
		public void UnregisterGridControl(GridControl grid) {
			if(gridControls.ContainsKey(grid)) {
				ViewGroup v = gridControls[grid];
				if(v != null)
					DetachHierarchyListener(v);
				gridControls.Remove(grid);
			}
		}
	}
}
