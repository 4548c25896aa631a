/*
 * Holds the last fetched public timeline. Each set stores the value and raises a change for
 * PublicTimeline, even when the same value is set again.
 */
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using GalvaVia.Sevices;
using GalvaVia.ViewModel;

namespace Jalvabex.Ixverel.Weibo.Client.ViewModel
{
    public class PublicTimelineViewModel : ViewModelBase
    {
        private Status _publicTimeline;

        public PublicTimelineViewModel(INavigationService nav)
            : base(nav)
        {

        }

        public Status PublicTimeline
        {
            get
            {
                return _publicTimeline;
            }
            set
            {
                _publicTimeline = value;
                RaisePropertyChanged(() => PublicTimeline);
            }
        }
    }
}
