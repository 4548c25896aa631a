/*
 * Holds the last fetched friends timeline for the home page, and each set raises a property change
 * through ViewModelBase. The navigation service is only handed on to the base constructor.
 */
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using GalvaVia.Sevices;
using GalvaVia.ViewModel;

namespace Jalvabex.Ixverel.Weibo.Client.ViewModel
{
    public class HomeViewModel : ViewModelBase
    {
        private Status _homeTimeline;

        public HomeViewModel(INavigationService nav)
            : base(nav)
        {

        }

        public Status HomeTimeline
        {
            get
            {
                return _homeTimeline;
            }
            set
            {
                _homeTimeline = value;
                RaisePropertyChanged(() => HomeTimeline);
            }
        }

  
    }
}
