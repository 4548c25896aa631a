namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 创建评论的类型
    /// </summary>
    public enum CommentType
    {
        /// <summary>
        /// 发布一条新的评论。
        /// </summary>
        Create = 0,
        /// <summary>
        /// 获取@当前用户的最新评论信息。
        /// </summary>       
        MentionAtMe,
        /// <summary>
        /// 删除一条评论信息。
        /// </summary> 
        DeleteOneComment,
        /// <summary>
        /// 当前用户发出的评论
        /// </summary> 
        CommentsByMe,
        /// <summary>
        /// 回复一条评论信息。
        /// </summary> 
        ReplyComment,
        /// <summary>
        /// 某个微博的评论列表
        /// </summary> 
        Show
    }
}
