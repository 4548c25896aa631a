namespace Jalvabex.Ixverel.Weibo.SDK.HttpService
{
    /// <summary>
    /// 提醒的类型
    /// </summary>
    public enum RemindType
    {
        /// <summary>
        /// 未读消息数。
        /// </summary>
        Unread = 0,
    }
}
