using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Jalvabex.Ixverel.Weibo.Client.Commons;
using Jalvabex.Ixverel.Weibo.Common;
using Jalvabex.Ixverel.Weibo.Languages;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Helpers;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Jalvabex.Ixverel.Weibo.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Info;

namespace Jalvabex.Ixverel.Weibo.Client.View
{
    public partial class SendWeiboPage : PhoneApplicationPage
    {

        /// <summary>
        /// One chooser instance is built in the constructor and reused, so Completed is subscribed
        /// only once.
        /// </summary>
        private PhotoChooserTask photoChooserTask;
        private ApplicationBarIconButton _sendWeiboButton;
        private ApplicationBarIconButton _memtionButton;
        private ApplicationBarMenuItem _picMenuItem;


        public SendWeiboPage()
        {
            InitializeComponent();
            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);
            this.Loaded += new RoutedEventHandler(SendWeiboPage_Loaded);
        }

        void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            if (e.TaskResult == TaskResult.OK)
            {
                // Photos larger than 5105 * 1024 bytes (5,227,520) are dropped with no message and
                // no upload; any result other than OK also does nothing.
                if (e.ChosenPhoto.Length > 5105L * 1024L)
                {
                    return;
                }
                // An upload sends the Parameters as its form fields, so the status text goes again
                // as a "status" parameter next to the stored access token. If no token is stored,
                // an empty token is sent.
                WeiboContent weiboContent = new WeiboContent()
                {
                    Status = weiboTB.Text,
                    Files = new Files() { {"pic",new UploadFile(e.OriginalFileName,e.ChosenPhoto)} },
                    Parameters = new List<Parameter>(){
                        new Parameter("status",weiboTB.Text),
                        new Parameter("access_token",ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR,string.Empty))
                    }
                };

                StatusesRequest.GetRequest(StateType.Upload, new StatusesRequestData()
                {
                    WeiboContent = weiboContent
                }, result =>
                {
                    BackHomeIfSent(result);
                });
            }
        }


        /// <summary>
        /// A send or an upload that comes back as a Status goes back to the home page, which
        /// reloads on Loaded; anything else, such as an error, leaves this page as it is.
        /// </summary>
        private void BackHomeIfSent(object result)
        {
            if (result is Status)
            {
                // The callback runs off the UI thread, so navigation is sent to the dispatcher.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    NavigationService.GoBack();
                });
            }
        }

        private void SendWeiboPage_Loaded(object sender, RoutedEventArgs e)
        {
            InitialAppBar();
        }

        private void InitialAppBar()
        {
            // The bar is built only on the first Loaded; later Loaded events keep the same buttons
            // and handlers.
            if (this.ApplicationBar == null)
            {
                this.ApplicationBar = new ApplicationBar();

                // clearup default buttons and menus
                this.ApplicationBar.Buttons.Clear();
                this.ApplicationBar.MenuItems.Clear();

                // send weibo appbar
                _sendWeiboButton = new ApplicationBarIconButton(new System.Uri(ResourceConstants.SendWeiboPic, UriKind.Relative));
                _sendWeiboButton.Text = Languages.LangResource.SendWeibo;
                // Sends a text-only update.
                _sendWeiboButton.Click += (s, e) =>
                {
                    WeiboContent weiboContent = new WeiboContent()
                    {
                        Status = weiboTB.Text
                    };

                    StatusesRequest.GetRequest(StateType.Update, new StatusesRequestData()
                    {
                        WeiboContent = weiboContent
                    }, result =>
                    {
                        BackHomeIfSent(result);
                    });
                };

                // Puts "@" at the caret, to mention someone.
                _memtionButton = new ApplicationBarIconButton(new System.Uri(ResourceConstants.MemotionPic, UriKind.Relative));
                _memtionButton.Text = Languages.LangResource.Mention;
                _memtionButton.Click += (s, e) =>
                {
                    int caret = weiboTB.SelectionStart;
                    weiboTB.Text = weiboTB.Text.Insert(caret, "@");
                    weiboTB.SelectionStart = caret + 1;
                    weiboTB.Focus();
                };


                // insert pic
                _picMenuItem = new ApplicationBarMenuItem(LangResource.InsertPic);
                _picMenuItem.Click += (s, e) =>
                {
                    photoChooserTask.Show();
                };


                // Buttons show in the order they are added: send first, then the second button.
                this.ApplicationBar.Buttons.Add(_sendWeiboButton);
                this.ApplicationBar.Buttons.Add(_memtionButton);

                this.ApplicationBar.MenuItems.Add(_picMenuItem);
            }
        }
    }
}
