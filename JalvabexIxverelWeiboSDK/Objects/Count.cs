/*
 * Wraps the unread-message counts in a JSON reply: a user id and the numbers of new followers,
 * friends and statuses. Every value, the counts included, is returned as a string read anew from
 * the stored JObject on each access, so callers convert numbers themselves. The string constructor
 * parses with JObject.Parse and throws on malformed JSON.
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
	/// 未读消息类
	/// </summary>
	public class Count
    {
        private JObject __jobject;

        public Count(string json)
            : this(JObject.Parse(json))
        {
        }

        public Count(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 未读消息类型ID，即用户ID
		/// </summary>
		 public string Id{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "id"));}}

		/// <summary>
		/// 新粉丝数
		/// </summary>
		 public string FollowersCount{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "followers_count"));}}

		/// <summary>
		/// 新关注数
		/// </summary>
		 public string FriendsCount{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "friends_count"));}}

		/// <summary>
		/// 新微博数
		/// </summary>
		 public string StatusesCount{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "statuses_count"));}}
	}
}
