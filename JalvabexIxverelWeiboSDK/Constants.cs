/*
 * Holds the keys under which the login's token data is saved, and builds every API URL. Each URL
 * property joins API_ADDRESS with its path on every read, so a change to API_ADDRESS affects every
 * URL read after it. The request classes read these properties each time they build a request.
 */
namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 设置的键名和请求地址。Every request URL is built from API_ADDRESS, so setting it points the
    /// whole SDK at another server.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// 保存Access Token字符串的键名
        /// </summary>
        public const string User_Access_Token_SR = "User_Access_Token_SR";

        /// <summary>
        /// 保存整个AccessTokenInfo的键名
        /// </summary>
        public const string Token = "Token";

        /// <summary>
        /// API地址，以"/"结尾
        /// </summary>
        public static string API_ADDRESS = "https://api.weibo.com/2/";

        public static string PUBLIC_TIMELINE { get { return API_ADDRESS + "statuses/public_timeline.json"; } }
        public static string FRIENDS_TIMELINE { get { return API_ADDRESS + "statuses/friends_timeline.json"; } }
        public static string HOME_TIMELINE { get { return API_ADDRESS + "statuses/home_timeline.json"; } }
        public static string USER_TIMELINE { get { return API_ADDRESS + "statuses/user_timeline.json"; } }
        public static string MENTIONS { get { return API_ADDRESS + "statuses/mentions.json"; } }
        /// <summary>
        /// StatusesRequest posts to UPDATE, UPLOAD, REPOST and DESTROY with the URL left bare,
        /// without a query string.
        /// </summary>
        public static string UPDATE { get { return API_ADDRESS + "statuses/update.json"; } }
        public static string UPLOAD { get { return API_ADDRESS + "statuses/upload.json"; } }
        public static string REPOST { get { return API_ADDRESS + "statuses/repost.json"; } }
        public static string DESTROY { get { return API_ADDRESS + "statuses/destroy.json"; } }

        /// <summary>
        /// CommentRequest posts to create, reply and destroy, and reads mentions, by_me and show
        /// with GET.
        /// </summary>
        public static string COMMENTS_CREATE { get { return API_ADDRESS + "comments/create.json"; } }
        public static string COMMENTS_REPLY { get { return API_ADDRESS + "comments/reply.json"; } }
        public static string COMMENTS_DESTROY { get { return API_ADDRESS + "comments/destroy.json"; } }
        public static string COMMENTS_MENTIONS { get { return API_ADDRESS + "comments/mentions.json"; } }
        public static string COMMENTS_BY_ME { get { return API_ADDRESS + "comments/by_me.json"; } }
        public static string COMMENTS_SHOW { get { return API_ADDRESS + "comments/show.json"; } }

        public static string USERS_SHOW { get { return API_ADDRESS + "users/show.json"; } }
        public static string USERS_COUNTS { get { return API_ADDRESS + "users/counts.json"; } }

        /// <summary>
        /// FriendshipRequest reads friends and followers with GET, and posts to create and destroy.
        /// </summary>
        public static string FRIENDSHIPS_FRIENDS { get { return API_ADDRESS + "friendships/friends.json"; } }
        public static string FRIENDSHIPS_FOLLOWERS { get { return API_ADDRESS + "friendships/followers.json"; } }
        public static string FRIENDSHIPS_CREATE { get { return API_ADDRESS + "friendships/create.json"; } }
        public static string FRIENDSHIPS_DESTROY { get { return API_ADDRESS + "friendships/destroy.json"; } }

        /// <summary>
        /// The only URL that AccountRequest uses.
        /// </summary>
        public static string ACCOUNT_GET_UID { get { return API_ADDRESS + "account/get_uid.json"; } }

        public static string DAILY_TRENDS { get { return API_ADDRESS + "trends/daily.json"; } }
        public static string HOURLY_TRENDS { get { return API_ADDRESS + "trends/hourly.json"; } }
        public static string WEEKLY_TRENDS { get { return API_ADDRESS + "trends/weekly.json"; } }

        public static string GEO_TO_ADDRESS { get { return API_ADDRESS + "location/geo/geo_to_address.json"; } }
        public static string LOCATION_TO_POIS { get { return API_ADDRESS + "location/pois/search/by_location.json"; } }
    }
}
