/*
 * Fetches a user's friend or follower list, or follows or unfollows a user. The list types go out
 * as GETs with the token and uid in the query. CeateAtOne and DestoryAtOne are form POSTs, and
 * RequestStreamCallback writes their body before asking for the response. ResponseCallback parses
 * the reply as Friends for the lists and as User otherwise, then passes that object, or the
 * exception, to the callback.
 */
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
        private FriendShipRequestData requestData;

        public FriendShipRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private FriendShipType type;

        public FriendShipType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class FriendshipRequest
    {
        /// <summary>
        /// Filled from the saved setting by GetRequestUri the first time it is found empty, then
        /// reused by every friendship request.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 获取关注、粉丝列表，关注或取消关注一个用户
        /// </summary>
        /// <param name="type">好友请求类型</param>
        /// <param name="data">请求参数，UserID为用户ID</param>
        /// <param name="callback">回调函数，得到Objects.Friends、Objects.User或Exception</param>
        public static void GetRequest(FriendShipType type, FriendShipRequestData data, Action<object> callback)
        {
            // GetRequestUri reads data.UserID for the list types, so a null data throws a
            // NullReferenceException here, on the caller's thread.
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            FriendShipUserState state = new FriendShipUserState() { Callback = callback, Request = request, RequestData = data, Type = type };
            // Only these two types post. Every other type is sent as a GET.
            if (type == FriendShipType.CeateAtOne || type == FriendShipType.DestoryAtOne)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.BeginGetRequestStream(new AsyncCallback(RequestStreamCallback), state);
            }
            else
            {
                request.Method = "GET";
                request.BeginGetResponse(new AsyncCallback(ResponseCallback), state);
            }
        }

        private static void RequestStreamCallback(IAsyncResult asyncResult)
        {
            FriendShipUserState state = (FriendShipUserState)asyncResult.AsyncState;
            HttpWebRequest request = state.Request;
            try
            {
                //=====请求参数设置=======================================================

                Stream body = request.EndGetRequestStream(asyncResult);

                string postParams = string.Empty;

                // Example: token T and UserID 42 give access_token=T&uid=42. A null RequestData
                // throws here instead, and that exception reaches the callback.
                postParams += "access_token=" + token + "&uid=" + state.RequestData.UserID;

                byte[] paramItemBytes = Encoding.UTF8.GetBytes(postParams);
                body.Write(paramItemBytes, 0, paramItemBytes.Length);
                body.Flush();
                body.Close();

                //================================================================
                request.BeginGetResponse(
                   new AsyncCallback((result) => ResponseCallback(result)), state);
            }
            catch (Exception ex)
            {
                // Errors before the response is requested go straight to the callback, and
                // ResponseCallback never runs for this request.
                if (null != state.Callback)
                    state.Callback(ex);
            }
        }

        private static void ResponseCallback(IAsyncResult result)
        {
            FriendShipUserState requestState = result.AsyncState as FriendShipUserState;
            // Lets the catch tell a request or parse failure from an exception thrown by the
            // callback after it was handed a result.
            bool answered = false;
            try
            {
                HttpWebRequest request = requestState.Request;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                using (StreamReader strmReader = new StreamReader(response.GetResponseStream()))
                {
                    //取内容
                    string responseJson = strmReader.ReadToEnd();
                    // An empty body is turned into a WebException so it reaches the callback like
                    // any other failure.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        // The lists come back as Friends, a follow or an unfollow as the User.
                        object o;
                        if (requestState.Type == FriendShipType.FriendsList || requestState.Type == FriendShipType.Followers)
                            o = new Objects.Friends(responseJson);
                        else
                            o = new Objects.User(responseJson);

                        if (null != requestState.Callback)
                        {
                            answered = true;
                            requestState.Callback(o);
                        }
                    }
                    else
                        throw new WebException("The server sent an empty reply.");
                }
            }
            catch (Exception ex)
            {
                // An exception that the callback itself throws is thrown on, not handed back to it.
                if (answered)
                    throw;
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        private static string GetRequestUri(FriendShipType queryType, FriendShipRequestData data)
        {
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            string result = string.Empty;
            switch (queryType)
            {
                case FriendShipType.FriendsList:
                    // Example: UserID 42 gives API_ADDRESS followed by
                    // friendships/friends.json?access_token=T&uid=42.
                    result = Constants.FRIENDSHIPS_FRIENDS + "?access_token=" + token + "&uid=" + data.UserID;
                    break;
                case FriendShipType.Followers:
                    result = Constants.FRIENDSHIPS_FOLLOWERS + "?access_token=" + token + "&uid=" + data.UserID;
                    break;
                case FriendShipType.CeateAtOne:
                    // The POST types get the bare URL, and the token and uid travel in the body.
                    // An unknown type leaves an empty string, and new Uri then throws in
                    // GetRequest.
                    result = Constants.FRIENDSHIPS_CREATE;
                    break;
                case FriendShipType.DestoryAtOne:
                    result = Constants.FRIENDSHIPS_DESTROY;
                    break;
            }
            return result;
        }
    }
}
