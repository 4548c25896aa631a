/*
 * Top-level wrapper for a hot-topic reply; TrendsRequest builds it after turning the date-time
 * stamps in the body into the word trend.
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
	/// 热门话题类
	/// </summary>
	public class Trends
    {
        private JObject __jobject;

        public Trends(string json)
            : this(JObject.Parse(json))
        {
        }

        public Trends(JObject obj)
        {
            __jobject = obj;
        }

		private Trends2 _trends2Item;

		 /// <summary>
		 /// The trends object is wrapped in Trends2 on first access and cached.
		 /// </summary>
		 public Trends2 Trends2Item{ get{ if(_trends2Item == null)_trends2Item = JsonClassHelper.ReadStronglyTypedObject<Trends2>(JsonClassHelper.GetJToken<JObject>(__jobject, "trends"));return _trends2Item;}}

		 /// <summary>
		 /// as_of is read as an integer on every access.
		 /// </summary>
		 public int AsOf{ get{return JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "as_of"));}}
	}
}
