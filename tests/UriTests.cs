/*
 * Checks the query, path and version helpers of ZendeNex.Uri, aliased here so that it is not
 * confused with System.Uri, along with Project.Config. Where a result depends on where the page is
 * served, the expected value is read from the page itself through Runner.Page. MasterVersionId
 * lives in the page's localStorage and is shared, so the version tests set it explicitly before
 * relying on it.
 */
using System.Html;
using Project;
using Xunit;
using static Tests.Runner;
using Uri = ZendeNex.Uri;

namespace Tests {
	/// <summary>
	/// Uri and Config called in the test page, opened with ?a=1&amp;b=x%20y.
	/// </summary>
	public static class UriTests {
		public static void QueryStrings() {
			// Values are decoded, so x%20y reads x y.
			Assert.Equal("1", Uri.QueryData["a"]);
			Assert.Equal("x y", Uri.QueryData["b"]);
			Assert.Equal("a=1&b=x%20y", Uri.Serialize(Uri.Pairs("?a=1&b=x%20y")));
			// A key without = is kept as it stands.
			Assert.Equal("n=1&m", Uri.Query("p?n=1&m"));
			Assert.Equal("", Uri.GetValue("p?n=1&m", "m"));
			Assert.Null(Uri.GetValue("p?n=1", "m"));
			// The existing n keeps its place with its new value, and the new pair is appended with
			// key and value encoded: a space becomes %20 and & becomes %26.
			Assert.Equal("p?n=3&m=2&a%20b=c%26d", Uri.AddPair(Uri.AddPair("p?n=1&m=2", "n", "3"), "a b", "c&d"));
			// Thirteen digits, the width of Date.now's millisecond count.
			Assert.Matches(@"^p\?n=1&_=\d{13}$", Uri.Uniqueify("p?n=1"));
		}

		public static void Paths() {
			Assert.Equal("a/b/c.min.js", Uri.Path("a/b/c.min.js?v=1"));
			Assert.Equal("a/b", Uri.Front("a/b/c.min.js?v=1"));
			Assert.Equal("c.min.js", Uri.End("a/b/c.min.js?v=1"));
			// Only the last dot counts, so the result is .js, not .min.js.
			Assert.Equal(".js", Uri.Ext("a/b/c.min.js?v=1"));
			Assert.Equal("a/c.min", Uri.RemoveExt("a/c.min.js"));
			Assert.True(Uri.IsHttp("HTTPS://x.com"));
			Assert.False(Uri.IsHttp("ftp://x.com"));
			Assert.Equal(Page("location.origin"), Uri.Host);
			Assert.Equal("a/b", Uri.Relative("a/b"));
			Assert.Equal("http://x.com/a", Uri.Join("http://x.com/", "/a"));
			// Doubled and trailing slashes at the joins collapse to one.
			Assert.Equal("https://x.com/a/b.js", Uri.Join("https://x.com", "a//", "b.js"));
			Assert.Equal("/r/a/b/c", Uri.Join("/r", "a", "b", "c"));
		}

		public static void VersionStamps() {
			// Clearing the key forces the first read to make and store a new stamp.
			Page("localStorage.removeItem('MasterVersionId')");
			var first = Uri.MasterVersion;
			Assert.Matches(@"^\d{13}$", first);
			Assert.Equal(first, Window.LocalStorage.GetItem("MasterVersionId"));
			Assert.Equal(first, Uri.MasterVersion);
			Uri.MasterVersion = "7";
			Assert.Equal("7", Window.LocalStorage.GetItem("MasterVersionId"));
			// The stamp is U followed by the master version.
			Assert.Equal("a.css?ize=U7", Uri.Versionize("a.css"));
			Assert.Equal(Uri.BumpVersion(), Window.LocalStorage.GetItem("MasterVersionId"));
			Assert.NotEqual("7", Uri.MasterVersion);
			// Joined with & because the address already has a query.
			Assert.Matches(@"^a\.css\?v=1&ize=U\d{13}$", Uri.Instisize("a.css?v=1"));
		}

		public static void ConfigReadsThePage() {
			Assert.Equal(Page("location.origin"), Config.HostUrl);
			Assert.Equal(Page("location.origin + location.pathname"), Config.PageUrl);
			var now = (long)(double)Page("Date.now()");
			// StartTime must fall within the last 600000 ms, that is, ten minutes.
			Assert.InRange(Config.StartTime, now - 600000, now);
		}

		public static void QueryIsAllAfterTheFirstQuestionMark() {
			// Everything after the first ? is the query, so the value keeps its own ?.
			Assert.Equal("/a?b=1", Uri.GetValue("p?next=/a?b=1", "next"));
			// Re-encoding the existing value turns / into %2F, ? into %3F and = into %3D.
			Assert.Equal("p?next=%2Fa%3Fb%3D1&n=2", Uri.AddPair("p?next=/a?b=1", "n", "2"));
			Assert.Equal("", Uri.Query("p"));
			Assert.Null(Uri.GetValue("p", "n"));
			// A percent escape cut short gives null rather than an exception.
			Assert.Null(Uri.GetValue("p?n=%E0%A4%A", "n"));
		}

		public static void PathsWithEmptyPartsOrNoSlashOrDot() {
			// Empty and null parts are skipped and add no slash.
			Assert.Equal("a/b", Uri.Join("", "a", null, "b"));
			Assert.Equal("c", Uri.Join(null, null, "c"));
			Assert.Equal("", Uri.Front("c.js"));
			// A dot in a folder name is not an extension.
			Assert.Equal("", Uri.Ext("a.b/README"));
			Assert.Equal("README", Uri.RemoveExt("README"));
		}

		public static void StampsInsideCssAndLeavesTextWithoutADot() {
			// Fixes the version so that the stamp inside the CSS is predictable; the url gets
			// ?_=7, while text with no dot comes back unchanged.
			Uri.MasterVersion = "7";
			Assert.Equal("background: url(img/a.png?_=7) no-repeat", Uri.Versionize("background: url(img/a.png) no-repeat"));
			Assert.Equal("none", Uri.Versionize("none"));
		}
	}
}
