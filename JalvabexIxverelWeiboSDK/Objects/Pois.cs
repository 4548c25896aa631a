/*
 * Wraps a point-of-interest search result, made of a pois array and a total_number count;
 * LocationRequest builds it for LocationToPois replies.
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
	/// 位置服务兴趣点集合类
	/// </summary>
	public class Pois
    {
        private JObject __jobject;

        public Pois(string json)
            : this(JObject.Parse(json))
        {
        }

        public Pois(JObject obj)
        {
            __jobject = obj;
        }

		private Pos[] _poiItems;

		 /// <summary>
		 /// Built once from the pois array, one Pos per element, then cached.
		 /// </summary>
		 public Pos[] PoiItems{ get{ if(_poiItems == null)_poiItems = (Pos[])JsonClassHelper.ReadArray<Pos>(JsonClassHelper.GetJToken<JArray>(__jobject, "pois"),JsonClassHelper.ReadStronglyTypedObject<Pos>, typeof(Pos[]));return _poiItems;}}

		 /// <summary>
		 /// Read again on every access; unlike PoiItems, it is not cached.
		 /// </summary>
		 public int TotalNumber{ get{return JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "total_number"));}}
	}
}
