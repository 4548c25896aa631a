using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.Tools;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WeiboApiServer;

namespace TestProject1.Tests
{
    /// <summary>
    /// Starts the API stand-in once for the run on a free loopback port, points the SDK at it and
    /// saves a token as sign-in would. It is left running until the run ends.
    /// </summary>
    [TestClass]
    public class ApiStandIn
    {
        public const string MyToken = "token-of-the-signed-in-user";

        public static ApiServer Server;

        [AssemblyInitialize]
        public static void Start(TestContext context)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Constants.API_ADDRESS = "http://127.0.0.1:" + port + "/2/";
            Server = new ApiServer(Constants.API_ADDRESS);
            Server.Start();
            ISHelper.SaveSetting(Constants.User_Access_Token_SR, MyToken);
        }

        /// <summary>
        /// Starts a request and waits for its callback, which runs on another thread.
        /// </summary>
        public static object Call(Action<Action<object>> request)
        {
            object result = null;
            var done = new ManualResetEvent(false);
            request(r => { result = r; done.Set(); });
            Assert.IsTrue(done.WaitOne(TimeSpan.FromSeconds(30)), "no callback");
            return result;
        }

        /// <summary>
        /// Makes another account the way the stand-in makes any, on a new token's first use, and
        /// calls the API with it; it answers the reply's text.
        /// </summary>
        public static string CallAs(string token, string path, string form)
        {
            using (var client = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(Constants.API_ADDRESS + path, "access_token=" + token + "&" + form);
            }
        }

        public static T Call<T>(Action<Action<object>> request)
        {
            object result = Call(request);
            Assert.IsInstanceOfType(result, typeof(T), result is Exception ? ((Exception)result).Message : null);
            return (T)result;
        }
    }
}
