using System;
using System.Collections.Generic;

namespace DevExpress.Mobile.Core {
	/// <summary>
	/// Holds one service per interface type; the platform layer adds them at start and the grid reads them.
	/// </summary>
	public class GlobalServices {
		static readonly GlobalServices instance = new GlobalServices();
		readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		public static GlobalServices Instance { get { return instance; } }
		public void AddService<T>(T service) {
			services[typeof(T)] = service;
		}
		public T GetService<T>() where T : class {
			object service;
			services.TryGetValue(typeof(T), out service);
			return service as T;
		}
	}
}
