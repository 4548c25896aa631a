/*
 * Wraps one comment from a Weibo JSON reply as read-only properties. Either constructor only
 * stores the parsed JObject, so a missing or wrongly typed field shows up only when its property
 * is read. Scalar properties look their value up again through JsonClassHelper on every access.
 * User and Status build their wrapper object once and keep it.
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
	/// 微博评论消息类，返回评论内容、评论的用户、评论的微博等。
	/// </summary>
	public class Comment
    {
        private JObject __jobject;

        /// <summary>
        /// JObject.Parse throws on malformed JSON, so a bad reply fails here rather than in a
        /// property.
        /// </summary>
        public Comment(string json)
            : this(JObject.Parse(json))
        {
        }

        public Comment(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// 评论创建时间
		/// </summary>
		 public string CreatedAt{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "created_at"));}}

		/// <summary>
		/// 评论的ID
		/// </summary>
		 public long Id{ get{return JsonClassHelper.ReadLong(JsonClassHelper.GetJToken<JValue>(__jobject, "id"));}}

		/// <summary>
		/// 评论的内容
		/// </summary>
		 public string Text{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "text"));}}

		/// <summary>
		/// 评论的来源
		/// </summary>
		 public string Source{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "source"));}}

		/// <summary>
		/// 评论的MID
		/// </summary>
		 public string Mid{ get{return JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(__jobject, "mid"));}}

		/// <summary>
		/// Stays null when the user lookup yields null, so each later access repeats the lookup.
		/// </summary>
		private User _user;

		/// <summary>
		/// 评论作者的用户信息字段 详细
		/// </summary>
		 public User User{ get{ if(_user == null)_user = JsonClassHelper.ReadStronglyTypedObject<User>(JsonClassHelper.GetJToken<JObject>(__jobject, "user"));return _user;}}

		private Status2 _status;

		/// <summary>
		/// 评论的微博
		/// </summary>
		 public Status2 Status{ get{ if(_status == null)_status = JsonClassHelper.ReadStronglyTypedObject<Status2>(JsonClassHelper.GetJToken<JObject>(__jobject, "status"));return _status;}}
	}
}
