/*
 * Wraps one point of interest from a location search reply as read-only string properties. The
 * string constructor parses JSON itself with JObject.Parse, which throws on malformed input. The
 * JObject constructor keeps a node that Pois has already parsed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Windows.Resources;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 位置服务兴趣点类
	/// </summary>
	public class Pos
    {
        private JObject __jobject;

        public Pos(string json)
            : this(JObject.Parse(json))
        {
        }

        public Pos(JObject obj)
        {
            __jobject = obj;
        }

		 /// <summary>
		 /// Each getter calls GetJToken&lt;JValue&gt; with its key and ReadString on the result,
		 /// with no caching. Coordinates therefore stay strings, as they are in
		 /// LocationRequestData.
		 /// </summary>
		 public string Pid{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "pid"));}}

		 public string Longitude{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "longitude"));}}

		 public string Latitude{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "latitude"));}}

		 public string Name{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "name"));}}

		 public string CityName{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "city_name"));}}

		 public string ProvinceName{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "province_name"));}}

		 public string Address{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "address"));}}

		 public string Telephone{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "telephone"));}}

		 public string Category{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "category"));}}

		 public string Navigator{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "navigator"));}}

		 public string PicUrl{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "pic_url"));}}
	}
}
