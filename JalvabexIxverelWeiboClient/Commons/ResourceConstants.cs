/*
 * Holds the relative paths of the application bar icons; the pages wrap them in relative Uris when
 * they build their buttons.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalvabex.Ixverel.Weibo.Client.Commons
{
    public class ResourceConstants
    {
        public ResourceConstants()
        {
        }

        public static readonly string SendWeiboPic = "/icons/appbar.new.rest.png";
        public static readonly string RefreshPic = "/icons/appbar.refresh.rest.png";
        public static readonly string SharePic = "/icons/appbar.share.rest.png";
        public static readonly string MemotionPic = "/icons/appbar.share.rest.png";
    }
}
