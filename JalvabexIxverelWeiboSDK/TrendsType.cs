/*
 * Selects the hot-topic period TrendsRequest fetches; Daily is zero.
 */
namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 热门话题类型类型
    /// </summary>
    public enum TrendsType
    {
        Daily = 0,
        Weekly,
        Hourly
    }
}
