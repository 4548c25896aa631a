/*
 * Runs an OAuth 2 authorization-code login in an embedded browser. On Loaded it opens the
 * authorize page, and the Navigating handler watches for the redirect that carries the code. It
 * cancels that navigation and trades the code for an access token with a POST. The response is
 * parsed into an AccessTokenInfo and saved through ISHelper, both as the bare token string and as
 * the whole object. The page then moves to the home page on the UI thread. The code passes from
 * the handler to the token request through a static field.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Jalvabex.Ixverel.Weibo.Common;
using Jalvabex.Ixverel.Weibo.Languages;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Helpers;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Jalvabex.Ixverel.Weibo.Tools;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Navigation;

namespace Jalvabex.Ixverel.Weibo.Client
{
    public partial class Oauth : PhoneApplicationPage
    {
        public Oauth()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Oauth_Loaded);
        }

        void Oauth_Loaded(object sender, RoutedEventArgs e)
        {
            // The browser is added on the first Loaded only; a later Loaded, such as on coming
            // back to the page, reuses it and loads the authorization page again.
            if (!_isLoaded)
            {
                // The browser is created in code and added to LayoutRoot, so it exists only after
                // the first Loaded; GetAuthorization needs it to be there.
                webBrowser = new WebBrowser() { IsScriptEnabled = true };
                webBrowser.Navigating += webBrowser_Navigating;
                this.LayoutRoot.Children.Add(webBrowser);
                _isLoaded = true;
            }
            GetAuthorization();

        }

        void webBrowser_Navigating(object sender, NavigatingEventArgs e)
        {
            var code = string.Empty;
            // Only a navigation to the redirect address with a "code=" is the login callback.
            if (e.Uri.ToString().StartsWith("http://callback.example/oauth?") && e.Uri.ToString().Contains("code="))
            {
                // The code is the value of the "code" parameter, wherever it stands in the query.
                code = e.Uri.Query.TrimStart('?').Split('&').Where(p => p.StartsWith("code=")).Select(p => p.Substring("code=".Length)).FirstOrDefault();
                // An empty code value, as in "code=&...", is ignored, and the browser goes on to
                // load the redirect page.
                if (!string.IsNullOrEmpty(code))
                {
                    authCode = code;
                    GetAccessToken();
                    // Cancelling keeps the browser from loading the callback address itself; the
                    // token request runs separately.
                    e.Cancel = true;
                }
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            GetAuthorization();
        }

        void GetAuthorization()
        {
            var baseUrl = "https://api.weibo.com/oauth2/authorize?client_id={0}&response_type=code&redirect_uri={1}";
            // The redirect address sent here must match the one in the token request and the
            // prefix the Navigating handler checks, or the callback is never recognised.
            var url = string.Format(baseUrl, "YOUR_APP_KEY", "http://callback.example/oauth");
            webBrowser.Navigate(new Uri(url, UriKind.Absolute));
        }

        void GetAccessToken()
        {
            var baseUrl = "https://api.weibo.com/oauth2/access_token?client_id={0}&client_secret={1}&grant_type=authorization_code&redirect_uri={2}&code={3}";
            var url = string.Format(baseUrl, "YOUR_APP_KEY", "YOUR_APP_SECRET", "http://callback.example/oauth", authCode);

            HttpWebRequest webRequest = (HttpWebRequest)System.Net.WebRequest.Create(url);
            webRequest.Method = "POST";

            // The reply arrives in GetAsyncResponseCallback on a background thread, which is why
            // that method posts all UI work to the dispatcher.
            webRequest.BeginGetResponse(new AsyncCallback(GetAsyncResponseCallback), webRequest);

        }

        void GetAsyncResponseCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                HttpWebRequest webRequest = asynchronousResult.AsyncState as HttpWebRequest;
                // EndGetResponse throws WebException on an HTTP error or a network failure; the
                // user is shown its message and stays on this page, where reload starts again.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult);
                Stream theResponseStream = webResponse.GetResponseStream();
                string responseJson = "";
                using (StreamReader reader = new StreamReader(theResponseStream))
                {
                    responseJson = reader.ReadToEnd();
                    AccessTokenInfo atkEntity = null;
                    // An empty body saves nothing and leaves the user on this page with no
                    // message.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        atkEntity = new AccessTokenInfo(responseJson);
                        // The token string is stored under the key that App reads at startup, so
                        // after this save the next launch goes straight to the home page.
                        ISHelper.SaveSetting(Constants.User_Access_Token_SR, atkEntity.AccessToken);
                        ISHelper.SaveSetting(Constants.Token, atkEntity);

                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            this.NavigationService.Navigate(new Uri(Pages.HomePage, UriKind.Relative));
                        });


                    }

                }
                theResponseStream.Close();

            }
            catch (WebException ex)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    MessageBox.Show(ex.Message);
                });
            }


        }

        #region Properties

        /// <summary>
        /// Because the field is static, the value set by the Navigating handler is still there when
        /// GetAccessToken builds its URL. It holds the last code seen by any instance of the page.
        /// </summary>
        static string authCode = string.Empty;

        const string DefaultHtmlFormat = "<html><head><title>Ixverel</title></head><body style='text-align:center;background:#FFF;color:#000;'><br/><br/><br/>{0}</body></html>";

        static string DefaultHtml
        {
            get
            {
                return BuildHtml(LangResource.IsLoadingAccessPage);
            }
        }

        static string BuildHtml(string text)
        {
            return ConvertExtendedAscii(string.Format(DefaultHtmlFormat, text));
        }

        #endregion

        #region Helper

        /// <summary>
        /// Turns every char above 127 into a decimal HTML entity and keeps the rest. For example,
        /// "é" (233) becomes "&amp;#233;", while "a" stays "a". It works one UTF-16 char at a time
        /// and builds the result by repeated string concatenation.
        /// </summary>
        public static string ConvertExtendedAscii(string html)
        {
            string newHtml = "";
            char[] letterArray = html.ToCharArray();
            foreach (Char letter in letterArray)
            {
                int value = System.Convert.ToInt32(letter);
                if (value > 127)
                    newHtml += "&#" + System.Convert.ToInt32(letter) + ";";
                else
                    newHtml += letter;
            }
            return newHtml;
        }
        #endregion

        WebBrowser webBrowser = null;
        bool _isLoaded = false;
    }
}
