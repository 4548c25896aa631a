/*
 * Wraps one geographic entry from a JSON reply: coordinates, city and province codes and names,
 * and a full address. It has only a JObject constructor, so it is built from a node already parsed
 * elsewhere; Geos creates one for each element of its geos array. Every property is a string read
 * from the stored object on each access, with nothing cached.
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
	/// 地理信息类
	/// </summary>
	public class Geo
    {
        private JObject __jobject;


        /// <summary>
        /// Keeps the reference without reading it; no field is checked until a property is used.
        /// </summary>
        public Geo(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 经度
		/// </summary>
		 public string Longitude{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "longitude"));}}

		/// <summary>
		/// 纬度
		/// </summary>
		 public string Latitude{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "latitude"));}}

		/// <summary>
		/// 城市代码
		/// </summary>
		 public string City{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "city"));}}

		/// <summary>
		/// 省份代码
		/// </summary>
		 public string Province{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "province"));}}

		/// <summary>
		/// 城市名称
		/// </summary>
		 public string CityName{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "city_name"));}}

		/// <summary>
		/// 省份名称
		/// </summary>
		 public string ProvinceName{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "province_name"));}}

		/// <summary>
		/// 位置全称
		/// </summary>
		 public string Address{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "address"));}}
	}
}
