namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 获取用户基本信息的类型
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// 未读消息类型。
        /// </summary>
        Counts = 0,
        /// <summary>
        /// 返回用户的PROFILE信息。
        /// </summary>
        UserShow,
    }
}
