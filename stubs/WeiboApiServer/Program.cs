// Starts the Weibo API stand-in (ApiServer.cs) at the address given on the command line.
using System;
using System.Threading;

namespace WeiboApiServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            new ApiServer(address).Start();
            Console.WriteLine("Weibo API stand-in listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
