using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 微博列表。Timelines fill Statuses; the reply to an update, upload, repost or destroy is a
	/// single weibo and leaves it null.
	/// </summary>
	public class Status
    {
        private JObject __jobject;

        public Status(string json)
            : this(JObject.Parse(json))
        {
        }

        public Status(JObject obj)
        {
            __jobject = obj;
        }

		private Status2[] _statuses;

		/// <summary>
		/// 微博列表
		/// </summary>
		 public Status2[] Statuses{ get{ if(_statuses == null)_statuses = (Status2[])JsonClassHelper.ReadArray<Status2>(JsonClassHelper.GetJToken<JArray>(__jobject, "statuses"),JsonClassHelper.ReadStronglyTypedObject<Status2>, typeof(Status2[]));return _statuses;}}
	}
}
