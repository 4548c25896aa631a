/*
 * Lists the kinds of status request and posting action, numbered from zero in order from Public to
 * Usertimeline.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 微博信息记录类型。创建微博消息的类型。
    /// </summary>
    public enum StateType
    {
        Public = 0,
        Friends,
        Update,
        Home,
        Upload,
        AtMe,
        Repost,
        Delete,
        Usertimeline
    }
}
