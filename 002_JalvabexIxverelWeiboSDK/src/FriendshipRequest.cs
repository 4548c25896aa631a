using System;
using System.Net;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Text;
using System.IO;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    public class FriendShipRequestData : RequestData
    {
    }

    public class FriendShipUserState : UserState
    {
        private FriendShipRequestData tDta;

        public FriendShipRequestData RequestData
        {
            get { return tDta; }
            set { tDta = value; }
        }

        private FriendShipType tType;

        public FriendShipType Type
        {
            get { return tType; }
            set { tType = value; }
        }
    }
}
