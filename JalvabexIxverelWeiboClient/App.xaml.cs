/*
 * Starts the phone app: it hooks global exception handling, builds the root frame, and then opens
 * the authorization page when no access token is stored or the home page when one is. The frame is
 * created in InitializePhoneApplication before any navigation. It becomes the RootVisual only once
 * its first navigation completes, so the splash screen stays up until a page is ready. Quit ends
 * the app by throwing a private exception that nothing in this file catches.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Jalvabex.Ixverel.Weibo.Common;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Helpers;
using Jalvabex.Ixverel.Weibo.Tools;
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace Jalvabex.Ixverel.Weibo.Client
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }


        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局处理未捕获的异常。
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // 特定于电话的初始化
            InitializePhoneApplication();

            // 调试时显示实时详细信息
            if (Debugger.IsAttached)
            {
                // 显示当前帧速率计数器
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                // 空闲检测默认为启用。可以在运行时通过实例 
                // PhoneApplicationService (Application.ApplicationLifetimeObjects[] 的成员) “UserIdleDetectionMode”属性启用
                // 或禁用(已启用)。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

            // The stored token is read with an empty default, so a first run, or a saved empty
            // token, counts as not logged in. This check must come after
            // InitializePhoneApplication, because RootFrame is created there and is null before
            // it.
            string token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            if (string.IsNullOrEmpty(token))
            {
                RootFrame.Navigate(new System.Uri(Pages.OauthPage, UriKind.Relative));
            }
            else
            {
                RootFrame.Navigate(new System.Uri(Pages.HomePage, UriKind.Relative));
            }
        }

        // 应用程序启动(例如，从“开始”菜单启动)时执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 应用程序激活(已启动到前台)后执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序停用(发送到后台)后执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 应用程序在关闭前执行的代码
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航到失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // 导航已失败；强行进入调试器
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常；强行进入调试器
                Debugger.Break();
            }
        }

        /// <summary>
        /// Guards InitializePhoneApplication so that a second call can neither create a second
        /// frame nor attach the handlers twice.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        // 请不要向此方法添加任何其他代码
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual；这允许初始
            // 屏幕保持活动状态直至准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            // The first Navigated event, raised by the navigation the constructor starts, is what
            // puts the frame on screen; the handler then removes itself.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们没有再次初始化
            phoneApplicationInitialized = true;
        }

        // 请不要向此方法添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 设置根视觉对象以允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 移除此处理程序，因为它不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #region 应用程序当前上下文中快速退出

        // 目前,WP7 的SDK模拟器不能直接关闭程序
        // 调用此方法 App.Quit 退出当前
        public static void Quit()
        {
            // The exception reaches Application_UnhandledException, which breaks into an attached
            // debugger but does not set e.Handled.
            throw new QuitException();
        }

        class QuitException : Exception { }

        #endregion
    }


}
