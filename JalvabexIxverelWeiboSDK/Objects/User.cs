/*
 * Wraps one user as JSON, either parsed from a string or given as an already parsed object. Id and
 * ScreenName read their fields from that object anew on every get, so nothing is cached.
 */
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 用户信息
	/// </summary>
	public class User
    {
        private JObject __jobject;

        public User(string json)
            : this(JObject.Parse(json))
        {
        }

        public User(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 用户ID
		/// </summary>
		 public long Id{ get{return JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(__jobject, "id"));}}

		/// <summary>
		/// 用户昵称
		/// </summary>
		 public string ScreenName{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "screen_name"));}}
	}
}
