/*
 * Wraps a page of comments from a JSON reply: the comment array plus cursor and total values. The
 * string constructor parses with JObject.Parse, which throws on malformed JSON. CommentItems turns
 * the comments array into Comment objects on first access and caches them, while the integer
 * fields are read again each time.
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
	/// 微博评论集合。包含一个评论列表并附带评论总数、上一页、下一页信息
	/// </summary>
	public class Comments
    {
        private JObject __jobject;

        public Comments(string json)
            : this(JObject.Parse(json))
        {
        }

        public Comments(JObject obj)
        {
            __jobject = obj;
        }

		/// <summary>
		/// Filled by JsonClassHelper.ReadArray, which passes each element to
		/// ReadStronglyTypedObject&lt;Comment&gt;; the result is cast to Comment[].
		/// </summary>
		private Comment[] _commentItems;

		/// <summary>
		/// 评论列表
		/// </summary>
		 public Comment[] CommentItems{ get{ if(_commentItems == null)_commentItems = (Comment[])JsonClassHelper.ReadArray<Comment>(JsonClassHelper.GetJToken<JArray>(__jobject, "comments"),JsonClassHelper.ReadStronglyTypedObject<Comment>, typeof(Comment[]));return _commentItems;}}

		/// <summary>
		/// (暂未支持)
		/// </summary>
		 public int PreviousCursor{ get{return JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "previous_cursor"));}}

		/// <summary>
		/// (暂未支持)
		/// </summary>
		 public int NextCursor{ get{return JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "next_cursor"));}}

		/// <summary>
		/// 返回结果的总数，或者符合当前请求条件但没有完全加载（受access_token的频次限制）的总数
		/// </summary>
		 public int TotalNumber{ get{return JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(__jobject, "total_number"));}}
	}
}
