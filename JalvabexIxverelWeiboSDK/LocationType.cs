/*
 * Names the two location queries LocationRequest handles; GroToAddress is zero.
 */
namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 位置服务类型
    /// </summary>
    public enum LocationType
    {
        
        GroToAddress = 0,
        
        LocationToPois,

    }
}
