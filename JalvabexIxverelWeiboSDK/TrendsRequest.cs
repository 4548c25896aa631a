/*
 * Fetches the Weibo hot-topic list for a day, week or hour by HTTP GET and passes the parsed
 * Trends object to a callback. GetRequest builds the URL with GetRequestUri and stores the
 * callback and request in a TrendsUserState. ResponseCallback reads the body and replaces each
 * date-time stamp with the word trend, the key Trends2 looks up inside trends. It then parses the
 * body, and any failure before the callback runs goes to the callback as an Exception.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Text;
using System.IO;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// Has no members of its own, since the trend URLs need only the token.
    /// </summary>
    public class TrendsRequestData : RequestData
    {
    }

    /// <summary>
    /// The stored Type is not read by ResponseCallback, so every period's reply is parsed the same
    /// way.
    /// </summary>
    public class TrendsUserState : UserState
    {
        private TrendsRequestData requestData;

        public TrendsRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private TrendsType type;

        public TrendsType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class TrendsRequest
    {
        /// <summary>
        /// Starts as Enviroment.Token and is replaced only while empty, so once filled it is reused
        /// by every later trends request.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 获取热门话题
        /// </summary>
        /// <param name="type">热门话题类型</param>
        /// <param name="data">请求参数</param>
        /// <param name="callback">回调函数</param>
        public static void GetRequest(TrendsType type, TrendsRequestData data, Action<object> callback)
        {
            // For a type GetRequestUri does not handle, the empty string makes new Uri throw here,
            // on the caller's thread.
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            request.Method = "GET";
            // Returns at once; the callback runs later on the thread that completes the response.
            request.BeginGetResponse(
                new AsyncCallback(ResponseCallback), new TrendsUserState() { Callback = callback, Request = request, RequestData = data, Type = type });
        }

        private static AsyncCallback callback;

        private static void RequestStreamCallback(IAsyncResult asyncResult)
        {
            FriendShipUserState state = (FriendShipUserState)asyncResult.AsyncState;
            HttpWebRequest request = state.Request;

            //=====请求参数设置=======================================================

            Stream body = request.EndGetRequestStream(asyncResult);

            string postParams = string.Empty;

            postParams += "access_token=" + token + "&uid=" + state.RequestData.UserID;

            byte[] paramItemBytes = Encoding.UTF8.GetBytes(postParams);
            body.Write(paramItemBytes, 0, paramItemBytes.Length);
            body.Flush();
            body.Close();

            //================================================================
            request.BeginGetResponse(
               new AsyncCallback((result) => ResponseCallback(result)), state);
        }

        private static void PrepareFileData(StatusesUserState state, HttpWebRequest request, Stream body)
        {

        }

        private static void ResponseCallback(IAsyncResult result)
        {
            TrendsUserState requestState = result.AsyncState as TrendsUserState;
            bool answered = false;
            try
            {
                HttpWebRequest request = requestState.Request;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                Stream stream = response.GetResponseStream();

                using (StreamReader strmReader = new StreamReader(stream))
                {
                    //取内容
                    string responseJson = strmReader.ReadToEnd();
                    // An empty body is handed to the callback as a WebException.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        // Matches four digits, a dash, one or two digits, a dash, one or two
                        // digits, whitespace and then hour:minute, and replaces every match in the
                        // body with trend.
                        responseJson = System.Text.RegularExpressions.Regex.Replace(responseJson, @"\d{4}-\d{1,2}-\d{1,2}\s\d{1,2}:\d{1,2}", "trend");
                        var o = new Objects.Trends(responseJson);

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
                // The callback receives either a Trends object or an Exception, including a JSON
                // parse failure or an empty body, so callers must check the argument's type.
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        /// <summary>
        /// Each period maps to its own Constants endpoint with only access_token appended, and data
        /// is not read.
        /// </summary>
        private static string GetRequestUri(TrendsType queryType, TrendsRequestData data)
        {
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            string result = string.Empty;
            switch (queryType)
            {
                case TrendsType.Daily:
                    result = Constants.DAILY_TRENDS + "?access_token=" + token;
                    break;
                case TrendsType.Hourly:
                    result = Constants.HOURLY_TRENDS + "?access_token=" + token;
                    break;
                case TrendsType.Weekly:
                    result = Constants.WEEKLY_TRENDS + "?access_token=" + token;
                    break;
            }
            return result;
        }

    }
}
