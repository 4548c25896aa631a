// The SDK's start: points it at the API address given, saves a token as sign-in would, posts a
// weibo with a #topic#, then prints the public timeline, the hourly trends and a POI search.
using System;
using System.Threading;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Helpers;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            Constants.API_ADDRESS = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";

            // Sign-in ends by saving the token that the access_token reply holds.
            var tokenInfo = new AccessTokenInfo("{\"access_token\":\"example-token\",\"expires_in\":86400}");
            ISHelper.SaveSetting(Constants.User_Access_Token_SR, tokenInfo.AccessToken);
            ISHelper.SaveSetting(Constants.Token, tokenInfo);

            try
            {
                Call(done => StatusesRequest.GetRequest(StateType.Update, new StatusesRequestData()
                {
                    WeiboContent = new WeiboContent() { Status = "Hello from the SDK example #WindowsPhone#" }
                }, done));

                Console.WriteLine("Public timeline:");
                var timeline = (Status)Call(done => StatusesRequest.GetRequest(StateType.Public, null, done));
                foreach (Status2 status in timeline.Statuses)
                    Console.WriteLine("  " + status.Id + " " + status.Text);

                Console.WriteLine("Hourly trends:");
                var trends = (Trends)Call(done => TrendsRequest.GetRequest(TrendsType.Hourly, new TrendsRequestData(), done));
                foreach (Trend trend in trends.Trends2Item.Trend)
                    Console.WriteLine("  " + trend.Name + " " + trend.Amount);

                Console.WriteLine("Places matching 大厦:");
                var pois = (Pois)Call(done => LocationRequest.GetRequest(LocationType.LocationToPois, new LocationRequestData()
                {
                    QueryKey = Uri.EscapeDataString("大厦")
                }, done));
                foreach (Pos poi in pois.PoiItems)
                    Console.WriteLine("  " + poi.Name + ", " + poi.Address);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Starts a request and waits for its callback, which runs on another thread. An exception
        /// handed to the callback is thrown here.
        /// </summary>
        private static object Call(Action<Action<object>> request)
        {
            object result = null;
            var done = new ManualResetEvent(false);
            request(r => { result = r; done.Set(); });
            if (!done.WaitOne(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("no reply");
            if (result is Exception)
                throw (Exception)result;
            return result;
        }
    }
}
