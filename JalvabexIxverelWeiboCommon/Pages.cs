/*
 * Keeps the app's XAML page paths as static read-only strings that navigation code can share
 * instead of retyping each one.
 */
namespace Jalvabex.Ixverel.Weibo.Common
{
    public class Pages
    {
        public static readonly string OauthPage = "/Oauth.xaml";

        public static readonly string MainPage = "/MainPage.xaml";

        /// <summary>
        /// These pages sit in the View folder, unlike the two root-level pages above.
        /// </summary>
        public static readonly string PublicTimelinePage = "/View/PublicTimelinePage.xaml";

        public static readonly string HomePage = "/View/HomePage.xaml";

        public static readonly string SendWeiboPage = "/View/SendWeiboPage.xaml";
    }
}
