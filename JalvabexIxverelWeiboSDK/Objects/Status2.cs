/*
 * Wraps one weibo as a JSON object and reads its id and text from it anew on every property get.
 * Unlike the other object classes it has only a JObject constructor, so callers holding a string
 * must parse it first.
 */
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 一条微博
	/// </summary>
	public class Status2
    {
        private JObject __jobject;

        public Status2(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 微博ID
		/// </summary>
		 public long Id{ get{return JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(__jobject, "id"));}}

		/// <summary>
		/// 微博内容
		/// </summary>
		 public string Text{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "text"));}}
	}
}
