// Stands in for Script#'s System library (and the attributes it reads): every call is handed to the
// browser through .NET's JavaScript interop.
using System.Collections.Generic;
using System.Runtime.InteropServices.JavaScript;

namespace System {
	internal static partial class Js {
		[JSImport("globalThis.eval")]
		internal static partial JSObject Eval(string script);

		[JSImport("globalThis.Reflect.apply")]
		[return: JSMarshalAs<JSType.Any>]
		private static partial object Apply(JSObject fn, [JSMarshalAs<JSType.Any>] object self, [JSMarshalAs<JSType.Array<JSType.Any>>] object[] args);

		[JSImport("globalThis.Reflect.apply")]
		[return: JSMarshalAs<JSType.Any>]
		private static partial object Apply(JSObject fn, JSObject self, JSObject args);

		// A handler crosses only as an argument of its own, so its argument list is made in JavaScript.
		[JSImport("globalThis.Array.of")]
		private static partial JSObject Args(string arg, [JSMarshalAs<JSType.Function<JSType.Object>>] Action<JSObject> handler);

		/// <summary>
		/// Calls self's method; a string's methods come from String.prototype.
		/// </summary>
		internal static object Call(object self, string method, params object[] args) {
			var owner = self as JSObject ?? JSHost.GlobalThis.GetPropertyAsJSObject("String").GetPropertyAsJSObject("prototype");
			return Apply(owner.GetPropertyAsJSObject(method), self, args);
		}

		internal static object Call(JSObject self, string method, string arg, Action<JSObject> handler) {
			return Apply(self.GetPropertyAsJSObject(method), self, Args(arg, handler));
		}
	}

	public static class Script {
		/// <summary>
		/// Evaluates the script in the page; the object it gives comes back, a RegExp as a
		/// RegularExpression.
		/// </summary>
		public static object Literal(string script) {
			var value = Js.Eval(script);
			var type = value?.GetPropertyAsJSObject("constructor")?.GetPropertyAsString("name");
			return type == "RegExp" ? new RegularExpression(value) : value;
		}
	}

	public sealed class RegularExpression {
		internal readonly JSObject Native;

		internal RegularExpression(JSObject native) {
			Native = native;
		}

		public bool Test(string value) {
			return (bool)Js.Call(Native, "test", value);
		}

		/// <summary>
		/// The match and its groups (null for a group that took no part), or null for no match.
		/// </summary>
		public string[] Exec(string value) {
			var match = (object[])Js.Call(Native, "exec", value);
			return match == null ? null : Array.ConvertAll(match, g => (string)g);
		}
	}

	public sealed partial class Date {
		[JSImport("globalThis.Date.now")]
		internal static partial double JsNow();

		readonly double _time = JsNow();

		public static Date Now {
			get { return new Date(); }
		}

		public long GetTime() {
			return (long)_time;
		}
	}

	/// <summary>
	/// String keys and object values in the order they were added; a missing key reads null.
	/// </summary>
	public class Dictionary : OrderedDictionary<string, object> {
		public new object this[string key] {
			get { return TryGetValue(key, out var value) ? value : null; }
			set { base[key] = value; }
		}
	}

	public static class ScriptString {
		public static string Substr(this string s, int start) {
			return (string)Js.Call(s, "substr", start);
		}

		public static string Substr(this string s, int start, int length) {
			return (string)Js.Call(s, "substr", start, length);
		}

		public static string ReplaceRegex(this string s, RegularExpression regex, string replacement) {
			return (string)Js.Call(s, "replace", regex.Native, replacement);
		}

		public static string DecodeUriComponent(this string s) {
			return (string)Js.Call(JSHost.GlobalThis, "decodeURIComponent", s);
		}

		public static string EncodeUriComponent(this string s) {
			return (string)Js.Call(JSHost.GlobalThis, "encodeURIComponent", s);
		}
	}
}

namespace System.Runtime.CompilerServices {
	public sealed class IgnoreNamespaceAttribute : Attribute { }

	public sealed class AlternateSignatureAttribute : Attribute { }
}

namespace System.Serialization { }
