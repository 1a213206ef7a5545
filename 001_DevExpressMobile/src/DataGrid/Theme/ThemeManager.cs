using System.Collections.Generic;

namespace DevExpress.Mobile.DataGrid.Theme {
	public interface IThemeChangingHandler {
		void OnThemeChanged();
	}
	/// <summary>
	/// The current theme's name ("Default" or "Dark"); each handler is told when it changes.
	/// </summary>
	public static class ThemeManager {
		static readonly List<IThemeChangingHandler> handlers = new List<IThemeChangingHandler>();
		static string themeName = "Default";
		public static string ThemeName {
			get { return themeName; }
			set {
				if(themeName == value)
					return;
				themeName = value;
				foreach(IThemeChangingHandler handler in handlers.ToArray())
					handler.OnThemeChanged();
			}
		}
		public static void AddThemeChangedHandler(IThemeChangingHandler handler) {
			handlers.Add(handler);
		}
	}
}
