/*
 * Holds the topic array found under the trend key of a trends object. That key exists because
 * TrendsRequest rewrites the date-time stamp to trend before parsing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Windows.Resources;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 热门话题列表类
	/// </summary>
	public class Trends2
    {
        private JObject __jobject;

        public Trends2(JObject obj)
        {
            __jobject = obj;
        }

		private Trend[] _trend;

		 /// <summary>
		 /// Built once from the array, then cached.
		 /// </summary>
		 public Trend[] Trend{ get{ if(_trend == null)_trend = (Trend[])JsonClassHelper.ReadArray<Trend>(JsonClassHelper.GetJToken<JArray>(__jobject, "trend"),JsonClassHelper.ReadStronglyTypedObject<Trend>, typeof(Trend[]));return _trend;}}
	}
}
