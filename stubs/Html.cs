// Stands in for Script#'s System.Html: the page's location, localStorage and timer, reached through
// .NET's JavaScript interop.
using System.Runtime.InteropServices.JavaScript;

namespace System.Html {
	public static partial class Window {
		public static readonly Location Location = new Location();
		public static readonly LocalStorage LocalStorage = new LocalStorage();

		[JSImport("globalThis.setTimeout")]
		public static partial int SetTimeout([JSMarshalAs<JSType.Function>] Action callback, int milliseconds);
	}

	public sealed class Location {
		static string Read(string name) {
			return JSHost.GlobalThis.GetPropertyAsJSObject("location").GetPropertyAsString(name);
		}

		public string Protocol { get { return Read("protocol"); } }
		public string HostnameAndPort { get { return Read("host"); } }
		public string Pathname { get { return Read("pathname"); } }
		public string Search { get { return Read("search"); } }
	}

	public sealed class LocalStorage {
		static JSObject Native {
			get { return JSHost.GlobalThis.GetPropertyAsJSObject("localStorage"); }
		}

		public string GetItem(string key) {
			return (string)Js.Call(Native, "getItem", key);
		}

		public void SetItem(string key, string value) {
			Js.Call(Native, "setItem", key, value);
		}
	}
}

namespace System.Html.Css { }

namespace System.Html.Data.Files { }

namespace System.Html.Media.Graphics { }
