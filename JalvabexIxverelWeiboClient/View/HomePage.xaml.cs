/*
 * Shows the friends timeline and offers app bar actions to write a post, refresh, or open the
 * public timeline. Every Loaded, including a return from another page, sets up the app bar if
 * needed and fetches the timeline again. The result is stored in the shared home view model, and
 * its statuses are bound to the list.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Jalvabex.Ixverel.Weibo.Client.Commons;
using Jalvabex.Ixverel.Weibo.Common;
using Jalvabex.Ixverel.Weibo.Languages;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Jalvabex.Ixverel.Weibo.Client.View
{
    public partial class HomePage : PhoneApplicationPage
    {

        private ApplicationBarIconButton _sendWeiboButton;
        private ApplicationBarIconButton _refreshButton;
        private ApplicationBarMenuItem _publicTimelineMenuItem;

        public HomePage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(HomePage_Loaded);
        }

        void HomePage_Loaded(object sender, RoutedEventArgs e)
        {
            InitialAppBar();
            LoadFriendsTimeline();
        }

        private void LoadFriendsTimeline()
        {
            // No request data is passed for this type. A result that is not a Status, such as an
            // error, is dropped without any message.
            StatusesRequest.GetRequest(StateType.Friends, null, result =>
            {
                if (result is Status)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        VMLocator.Instance.HomeTimelineVM.HomeTimeline = result as Status;
                        // ItemsSource is reset on each fetch, so the list always shows the latest
                        // result.
                        timelineLB.ItemsSource = VMLocator.Instance.HomeTimelineVM.HomeTimeline.Statuses;
                    });
                }

            });
        }

        private void InitialAppBar()
        {
            // ApplicationBar is null only on the first Loaded, so the buttons and handlers are
            // added once even though Loaded repeats.
            if (this.ApplicationBar == null)
            {
                this.ApplicationBar = new ApplicationBar();

                // clearup default buttons and menus
                this.ApplicationBar.Buttons.Clear();
                this.ApplicationBar.MenuItems.Clear();

                // send weibo appbar
                _sendWeiboButton = new ApplicationBarIconButton(new System.Uri(ResourceConstants.SendWeiboPic, UriKind.Relative));
                _sendWeiboButton.Text = LangResource.SendWeibo;
                _sendWeiboButton.Click += (s, e) =>
                {
                    // SendWeiboPage goes back here after a successful post, and the Loaded that
                    // follows reloads the timeline.
                    NavigationService.Navigate(new Uri(Pages.SendWeiboPage, UriKind.Relative));
                };

                _refreshButton = new ApplicationBarIconButton(new System.Uri(ResourceConstants.RefreshPic, UriKind.Relative));
                _refreshButton.Text = Languages.LangResource.Refresh;
                // Fetches the friends timeline again, as Loaded does.
                _refreshButton.Click += (s, e) =>
                {
                    LoadFriendsTimeline();
                };

                _publicTimelineMenuItem = new ApplicationBarMenuItem(LangResource.PublicTimeline);
                _publicTimelineMenuItem.Click += (s, e) =>
                {
                    NavigationService.Navigate(new Uri(Pages.PublicTimelinePage, UriKind.Relative));
                };

                this.ApplicationBar.Buttons.Add(_sendWeiboButton);
                this.ApplicationBar.Buttons.Add(_refreshButton);

                this.ApplicationBar.MenuItems.Add(_publicTimelineMenuItem);


            }
        }
    }
}
