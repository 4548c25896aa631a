namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 账号信息的类型
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// 通过ID获取用户信息。
        /// </summary>
        UID = 0      
    }
}
