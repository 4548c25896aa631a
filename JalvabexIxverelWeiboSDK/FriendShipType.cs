/*
 * Names the four friendship request kinds, counted from FriendsList at zero.
 */
namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 好友类型
    /// </summary>
    public enum FriendShipType
    {
        FriendsList = 0,
        Followers,
        CeateAtOne,
        DestoryAtOne
    }
}
