/*
 * Wraps one hot topic: its name, the query to use when searching for it, and its amount and delta.
 * All of these are strings read from the stored JObject on each access. It has only a JObject
 * constructor, and Trends2 creates one for each element of its trend array.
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
	/// 话题文章类
	/// </summary>
	public class Trend
    {
        private JObject __jobject;


        public Trend(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 话题名称
		/// </summary>
		 public string Name{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "name"));}}

		/// <summary>
		/// 搜索此话题名称时应使用的请求参数
		/// </summary>
		 public string Query{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "query"));}}

		/// <summary>
		/// 话题相关微博数
		/// </summary>
		 public string Amount{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "amount"));}}

		/// <summary>
		/// 变化量
		/// </summary>
		 public string Delta{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "delta"));}}
	}
}
