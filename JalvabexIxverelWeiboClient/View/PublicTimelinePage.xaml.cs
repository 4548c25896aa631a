/*
 * Fetches the public timeline each time the page loads, stores it in the shared public timeline
 * view model, and binds its statuses to the list.
 */
using Microsoft.Phone.Controls;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using System.Windows;

namespace Jalvabex.Ixverel.Weibo.Client.View
{
    public partial class PublicTimelinePage : PhoneApplicationPage
    {
        // 构造函数
        public PublicTimelinePage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PublicTimelinePage_Loaded);
        }

        void PublicTimelinePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Results other than a Status are ignored. The UI update is posted to the dispatcher
            // because the callback may arrive on another thread.
            StatusesRequest.GetRequest(StateType.Public, null, result =>
            {
                if (result is Status)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        VMLocator.Instance.PublicTimelineVM.PublicTimeline = result as Status;
                        timelineLB.ItemsSource = VMLocator.Instance.PublicTimelineVM.PublicTimeline.Statuses;
                    });
                }

            });
        }
    }
}
