/*
 * Parses the JSON reply of the authorization call once, in the constructor, so malformed JSON
 * throws there. AccessToken reads the access_token field from the parsed object on every get.
 */
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Helpers
{
    /// <summary>
    /// 授权接口返回的Access Token信息
    /// </summary>
    public class AccessTokenInfo
    {
        private JObject __jobject;

        public AccessTokenInfo(string json)
        {
            __jobject = JObject.Parse(json);
        }

        /// <summary>
        /// 用于调用接口的Access Token
        /// </summary>
        public string AccessToken { get { return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "access_token")); } }
    }
}
