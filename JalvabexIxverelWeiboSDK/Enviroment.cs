using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    public class Enviroment
    {
        /// <summary>
        /// 用于处理微博请求的Token，为客户端应用软件分配的TOKEN
        /// </summary>
        public static string Token
        {
            get
            {
                // Each request class copies this once into its static token field. It is empty, so
                // that class loads the token saved at sign-in instead.
                return string.Empty;
            }
        }
    }

}
