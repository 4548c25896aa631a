/*
 * Wraps the reply of the get-UID call. The string constructor parses the JSON and passes it to the
 * JObject one, and Uid reads the uid field on every get.
 */
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 当前登录用户的ID
	/// </summary>
	public class UID
    {
        private JObject __jobject;

        public UID(string json)
            : this(JObject.Parse(json))
        {
        }

        public UID(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 用户ID
		/// </summary>
		 public string Uid{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "uid"));}}
	}
}
