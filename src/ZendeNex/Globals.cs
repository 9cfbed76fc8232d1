/*
 * Static string helpers for splitting, joining and re-querying URIs, plus cache-busting query
 * parameters. Query strings parse into a Dictionary with Pairs and are rebuilt with Serialize, and
 * AddPair combines the two. Izer appends either a per-page-load timestamp (Instisize) or a version
 * id kept in local storage (Versionize).
 */
using System;
using System.Collections.Generic;
using System.Html;
using System.Html.Data.Files;
using System.Html.Media.Graphics;
using System.Runtime.CompilerServices;
using System.Serialization;
using jQueryApi;

namespace ZendeNex {
	public delegate void AwaitDelegate(Await aw);
	public delegate object AwaitObjectDelegate(Await awp);
	public delegate bool AwaitBoolDelegateObject(object arg1);
	public delegate bool AwaitBoolDelegate();
	public delegate int TimerClearDelegate(int timer);

	[IgnoreNamespace]
	public static class Uri {
		/// <summary>
		/// Parsed once, at class initialization, from the current page's search string.
		/// </summary>
		readonly static public Dictionary QueryData = Pairs(Window.Location.Search);

		[AlternateSignature]
		public static string Join(string u1, string u2) { return Join(u1, u2, null, null); }

		[AlternateSignature]
		public static string Join(string u1, string u2, string u3) { return Join(u1, u2, u3, null); }


		public static string Host {
			get {
				return Window.Location.Protocol + "//" + Window.Location.HostnameAndPort;
			}
		}

		public static string Relative(string uri) {
			return uri;
		}

		public static bool IsHttp(string uri) {
			return ((RegularExpression)Script.Literal("/^https?:\\/\\//i")).Test(uri);
		}

		public static string Uniqueify(string uri) {
			return AddPair(Relative(uri), "_", new Date().GetTime().ToString());
		}

		public static string Path(string uri) {
			return (Relative(uri) ?? "").Split("?")[0];
		}

		public static string Query(string uri) {
			// All that follows the first "?", or an empty string where there is none.
			var i = (uri ?? "").IndexOf("?");
			return i < 0 ? "" : uri.Substring(i + 1);
		}

		/// <summary>
		/// Path minus its last segment and that segment's slash: "a/b/c.js?x" gives path "a/b/c.js"
		/// and End "c.js", so Substr(0, 8-4-1) is "a/b".
		/// </summary>
		public static string Front(string uri) {
			var p = Path(uri);
			return p.Substr(0, p.Length - End(uri).Length - 1);
		}

		public static string End(string uri) {
			var paths = Path(uri).Split("/");
			return paths[paths.Length - 1];
		}

		/// <summary>
		/// Only the last dot counts: "b.min.js" gives ".js", and a name with no dot gives "".
		/// </summary>
		public static string Ext(string uri) {
			var n = End(uri).Split(".");
			return n.Length == 1 ? "" : "." + n[n.Length - 1];
		}

		public static string RemoveExt(string name) {
			name = name ?? "";
			var p = name.Split(".");
			if (p.Length > 1)
				return name.Substr(0, name.Length - p[p.Length - 1].Length - 1);
			return name;
		}

		public static string Join(string u1, string u2, string u3, string u4) {
			var a = !String.IsNullOrEmpty(u1);
			var b = !String.IsNullOrEmpty(u2);
			var c = !String.IsNullOrEmpty(u3);
			var d = !String.IsNullOrEmpty(u4);

			return (
				(!a ? "" : u1.Trim()) + 
				(!b ? "" : (a ? "/" : "") + u2.Trim()) + 
				(!c ? "" : (!a && !b ? "" : "/") + u3.Trim()) + 
				(!d ? "" : (!a && !b && !c ? "" : "/") + u4.Trim())
			).ReplaceRegex((RegularExpression)Script.Literal("/\\/+/g"), "/").ReplaceRegex((RegularExpression)Script.Literal("/^(https?:)\\//g"), "$1//");
		}

		/// <summary>
		/// txt must be non-null. Only the first "=" splits a pair, items with an empty key are
		/// skipped, a bare key maps to "", and later duplicates overwrite: "?a=1=2&amp;b&amp;=x"
		/// yields a:"1=2", b:"".
		/// </summary>
		public static Dictionary Pairs(string txt) {
			var o = new Dictionary();
			if (txt.Substr(0, 1) == "?") txt = txt.Substr(1);
			var a = txt.Split("&");
			if (a.Length > 0) {
				string p;
				string[] e;
				for (int i = 0; i < a.Length; i++) {
					p = a[i];
					e = p.Split("=");
					if (String.IsNullOrEmpty(e[0])) continue;
					else if (e.Length >= 2) o[e[0].DecodeUriComponent()] = p.Substr((e[0]).Length + 1).DecodeUriComponent();
					else o[e[0].DecodeUriComponent()] = "";
				}
			}
			return o;
		}

		/// <summary>
		/// Any exception while parsing or looking up yields null.
		/// </summary>
		public static string GetValue(string url, string nm) {
			try {
				return (string)Pairs(Query(url))[nm];
			}
			catch {
				return null;
			}
		}

		public static string Serialize(Dictionary d) {
			var r = "";
			foreach (var k in d) {
				// Null values serialize as empty strings, and both keys and values are
				// URI-encoded.
				r += ((r.Length > 0 ? "&" : "") + k.Key.EncodeUriComponent() + "=" + (k.Value ?? "").ToString().EncodeUriComponent());
			}
			return r;
		}

		/// <summary>
		/// An existing pair of the same name is replaced rather than duplicated.
		/// </summary>
		public static string AddPair(string uri, string name, string value) {
			var o = Pairs(Query(uri));
			o[name] = value;
			return Path(uri) + "?" + Serialize(o);
		}

		public static string ParseFromCss(string css) {
			// The capture is greedy, so it runs to the last ")" in the string.
			return ((((RegularExpression)Script.Literal("/url\\((.*)\\)/g")).Exec(css ?? "")[1] ?? "").Trim());
		}

		public static string MasterVersion {
			get {
				// When nothing is stored yet, BumpVersion creates and saves a new id.
				return (string)Storage.GetLocal("MasterVersionId") ?? BumpVersion();
			}
			set {
				Storage.SetLocal("MasterVersionId", value);
			}
		}

		// Set as static so url strings will not re-encode every call, rarely changes and 
		// the storage call is too slow for scroll call to getUris.
		readonly static string Instisizer = Date.Now.GetTime().ToString();
		/// <summary>
		/// URIs without a dot are returned unchanged. A CSS url(...) gets an "_" pair inside the
		/// parentheses, and anything else gets "ize" set to "U" plus the value.
		/// </summary>
		static string Izer(string uri, string ize) {
			uri = Relative(uri) ?? "";
			if (uri.IndexOf(".") == -1) return uri;
			RegularExpression url = (RegularExpression)Script.Literal("/url\\([^\\)]+\\)/");
			if (url.Test(uri)) {
				return uri.ReplaceRegex(url, "url(" + AddPair(ParseFromCss(uri), "_", ize) + ")");
			} else 
				return AddPair(uri, "ize", "U" + ize);
		}
		public static string Instisize(string uri) {
			return Izer(uri, Instisizer);
		}

		/// <summary>
		/// A new timestamp changes the value every later Versionize call appends.
		/// </summary>
		public static string BumpVersion() {
			var v = new Date().GetTime().ToString();
			Storage.SetLocal("MasterVersionId", v);
			return v;
		}
		public static string Versionize(string uri) {
			return Izer(uri, MasterVersion);
		}
	}
}
