/*
 * Wraps the list of geographic entries in a JSON reply; LocationRequest builds it from the body of
 * a GroToAddress query.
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
	/// 地理信息列表集合类
	/// </summary>
	public class Geos
    {
        private JObject __jobject;

        public Geos(string json)
            : this(JObject.Parse(json))
        {
        }

        public Geos(JObject obj)
        {
            __jobject = obj;
        }

		private Geo[] _geoItems;

		 /// <summary>
		 /// Converts the geos array into Geo objects on first access and caches the array.
		 /// </summary>
		 public Geo[] GeoItems{ get{ if(_geoItems == null)_geoItems = (Geo[])JsonClassHelper.ReadArray<Geo>(JsonClassHelper.GetJToken<JArray>(__jobject, "geos"),JsonClassHelper.ReadStronglyTypedObject<Geo>, typeof(Geo[]));return _geoItems;}}
	}
}
