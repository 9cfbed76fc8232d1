// Stands in for Script#'s jQueryApi: each call goes to the page's jQuery through .NET's JavaScript
// interop.
using System;
using System.Runtime.InteropServices.JavaScript;

namespace jQueryApi {
	public delegate void jQueryEventHandler(jQueryEvent e);

	public static class jQuery {
		public static jQueryObject Select(string selector) {
			return new jQueryObject((JSObject)Js.Call(JSHost.GlobalThis, "jQuery", selector));
		}

		public static jQueryObject FromHtml(string html) {
			return Select(html);
		}
	}

	public sealed class jQueryObject {
		readonly JSObject _native;

		internal jQueryObject(JSObject native) {
			_native = native;
		}

		jQueryObject Chain(string method, params object[] args) {
			return new jQueryObject((JSObject)Js.Call(_native, method, args));
		}

		jQueryObject Listen(string method, string events, jQueryEventHandler handler) {
			return new jQueryObject((JSObject)Js.Call(_native, method, events, e => handler(new jQueryEvent(e))));
		}

		public jQueryObject Append(jQueryObject content) { return Chain("append", content._native); }
		public jQueryObject CSS(string name, string value) { return Chain("css", name, value); }
		public jQueryObject Find(string selector) { return Chain("find", selector); }
		public jQueryObject Html(string html) { return Chain("html", html); }
		public jQueryObject Remove() { return Chain("remove"); }
		public jQueryObject ReplaceWith(jQueryObject content) { return Chain("replaceWith", content._native); }
		public jQueryObject Show() { return Chain("show"); }
		public jQueryObject Unbind(string events) { return Chain("unbind", events); }
		public jQueryObject Value(string value) { return Chain("val", value); }
		public string GetValue() { return (string)Js.Call(_native, "val"); }
		public bool Is(string selector) { return (bool)Js.Call(_native, "is", selector); }

		public jQueryObject Bind(string events, jQueryEventHandler handler) { return Listen("bind", events, handler); }
		public jQueryObject Click(jQueryEventHandler handler) { return Listen("on", "click", handler); }
		public jQueryObject Focus(jQueryEventHandler handler) { return Listen("on", "focus", handler); }
	}

	public sealed class jQueryEvent {
		readonly JSObject _native;

		internal jQueryEvent(JSObject native) {
			_native = native;
		}

		public bool ShiftKey { get { return _native.GetPropertyAsBoolean("shiftKey"); } }
		public int Which { get { return _native.GetPropertyAsInt32("which"); } }
		public void PreventDefault() { Js.Call(_native, "preventDefault"); }
		public void StopPropagation() { Js.Call(_native, "stopPropagation"); }
	}
}

namespace jQueryApi.UI { }

namespace jQueryApi.UI.Widgets { }
