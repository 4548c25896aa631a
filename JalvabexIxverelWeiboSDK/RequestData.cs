/*
 * Base of every per-call request data class, giving each of them a UserID. The friendship and
 * user-timeline requests put it into their URL or body.
 */
namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 请求参数的基类
    /// </summary>
    public class RequestData
    {
        private string userID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }
    }
}
