using System;
using System.Html;
using jQueryApi;

namespace ZendeNex {
	/// <summary>
	/// Only named by the delegates in Globals.cs.
	/// </summary>
	public class Await { }

	public static class MyCss {
		static readonly Dictionary Added = new Dictionary();

		/// <summary>
		/// Puts the css into a style element in the page's head the first time the key is seen.
		/// </summary>
		public static void AddStyleOnce(string key, string css) {
			if (Added[key] != null) return;
			Added[key] = true;
			jQuery.Select("head").Append(jQuery.FromHtml("<style>" + css + "</style>"));
		}
	}

	public static class Snsb {
		public static void Defer(Action fn) {
			Defer(fn, 0);
		}

		public static void Defer(Action fn, int ms) {
			Window.SetTimeout(fn, ms);
		}

		public static void CancelEvent(jQueryEvent e) {
			e.PreventDefault();
			e.StopPropagation();
		}
	}

	public static class Rx {
		/// <summary>
		/// One address: no spaces, a single @ and a dot in the domain. Without the global flag Test
		/// keeps no state between calls.
		/// </summary>
		public static readonly RegularExpression EmailFilter = (RegularExpression)Script.Literal("/^[^\\s@]+@[^\\s@]+\\.[^\\s@]+$/");
	}

	public static class Inform {
		public static void Debug(string format, params object[] args) {
			Console.WriteLine(format, args);
		}

		public static void Error(string format, params object[] args) {
			Console.Error.WriteLine(format, args);
		}
	}

	/// <summary>
	/// The page's localStorage; a key never set reads null.
	/// </summary>
	public static class Storage {
		public static object GetLocal(string key) {
			return Window.LocalStorage.GetItem(key);
		}

		public static void SetLocal(string key, string value) {
			Window.LocalStorage.SetItem(key, value);
		}
	}
}
