/*
 * Gives pages one shared set of view models and one navigation service. Each is created on first
 * use and then kept, and both view models receive the same CurrentNavigation.
 */
using GalvaVia.Sevices;
using System.Windows;

namespace Jalvabex.Ixverel.Weibo.Client
{
    public class VMLocator
    {
        private static VMLocator _instance;
        private INavigationService _currentNavigation;
        private Client.ViewModel.PublicTimelineViewModel _publicTimelineVM;
        private Client.ViewModel.HomeViewModel _homeTimelineVM;

        public static VMLocator Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Read from the application resources under "Locator". If no such resource
                    // exists, this stays null and is looked up again on the next call.
                    _instance = Application.Current.Resources["Locator"] as VMLocator;
                }
                return _instance;
            }
        }


        public INavigationService CurrentNavigation
        {
            get
            {
                if (_currentNavigation == null)
                    _currentNavigation = new ApplicationFrameNavigationService(((Application.Current as App).RootFrame));
                return _currentNavigation;
            }
        }


        public ViewModel.PublicTimelineViewModel PublicTimelineVM
        {
            get
            {
                return _publicTimelineVM ?? (_publicTimelineVM = new Client.ViewModel.PublicTimelineViewModel(CurrentNavigation));
            }
        }

        public ViewModel.HomeViewModel HomeTimelineVM
        {
            get
            {
                return _homeTimelineVM ?? (_homeTimelineVM = new Client.ViewModel.HomeViewModel(CurrentNavigation));
            }
        }


    }




}
