/*
 * Wraps a parsed JSON reply that holds a list of users. The string constructor parses the text and
 * hands it to the JObject one. Users turns the users array into User objects on first read and
 * keeps any non-null result, so later reads return the same array.
 */
using Newtonsoft.Json.Linq;
using Jalvabex.Ixverel.Weibo.Tools;

namespace Jalvabex.Ixverel.Weibo.SDK.Objects
{
	/// <summary>
	/// 关注或粉丝的用户列表
	/// </summary>
	public class Friends
    {
        private JObject __jobject;

        public Friends(string json)
            : this(JObject.Parse(json))
        {
        }

        public Friends(JObject obj)
        {
            __jobject = obj;
        }

		private User[] _users;

		/// <summary>
		/// 用户列表
		/// </summary>
		 public User[] Users{ get{ if(_users == null)_users = (User[])JsonClassHelper.ReadArray<User>(JsonClassHelper.GetJToken<JArray>(__jobject, "users"),JsonClassHelper.ReadStronglyTypedObject<User>, typeof(User[]));return _users;}}
	}
}
