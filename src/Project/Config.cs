using ZendeNex;
using System.Html;
using System.Html.Media.Graphics;
using jQueryApi;
using jQueryApi.UI;
using jQueryApi.UI.Widgets;
using System.Runtime.CompilerServices;

namespace Project{
    /// <summary>
    /// Doubles as  app main class
    /// </summary>
    [IgnoreNamespace]
    public static class Config {
        #region global references
        public const string LogoAreaSelector = "#logo";
        #endregion
        #region globals
        /// <summary>
        /// App domain root
        /// </summary>
        public static string MelneBexUrl = "http://www.melnebex.com";
        /// <summary>
        /// The leading dot makes the cookie visible to every subdomain.
        /// </summary>
        public static string CookieDomain = ".melnebex.com";
        public static string HostUrl = Window.Location.Protocol + "//" + Window.Location.HostnameAndPort;
        /// <summary>
        /// Pathname only, so the query string and hash are dropped.
        /// </summary>
        public static string PageUrl = HostUrl + Window.Location.Pathname;
        public static string PnxUrl = "/pnx";  // wordpresspath
        /// <summary>
        /// Relative to HostUrl, so the image paths follow whichever host serves the page.
        /// </summary>
        public static string ImgPath = "/pnx/img"; // wordpresspath
        public static string ImgPath2 = "/pnx/img2";
        public static string AppPath = "/pnx/App";
        /// <summary>
        /// Web app scope. Comma delimited
        /// </summary>
        public static string ApplicationScope = "publish_stream, user_groups, email";
        /// <summary>
        /// Fb app id for this app
        /// </summary>
        public static string FbAppId = "YOUR_FACEBOOK_APP_ID";
        /// <summary>
        /// Comma delimited, in the same form as ApplicationScope.
        /// </summary>
        public static string FbAppScope = "publish_stream, user_groups, email";
        #endregion

        /// <summary>
        /// User id for current login user.  A cookie or Facebook login is required.
        /// </summary>
        public static string UserId = null;
        /// <summary>
        /// email, if logged in
        /// </summary>
        public static string Email = null;
        /// <summary>
        /// name, if logged in
        /// </summary>
        public static string UserName = null;

        /// <summary>
        /// Milliseconds since the epoch, taken once when the script loads.
        /// </summary>
        public static long StartTime = Date.Now.GetTime();

        public static double LoadFactor = 1;
        public static bool Debug = true;
        public static bool AllLoaded = false;
    }

 
}
