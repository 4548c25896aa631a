/*
 * Sends location queries to the Weibo API by HTTP GET and hands the parsed reply to a caller's
 * callback. GetRequest builds the URL through GetRequestUri, which adds the access token, and
 * starts an asynchronous request that carries a LocationUserState holding the callback, the
 * request, the data and the query type. ResponseCallback later ends the request, reads the body
 * and, going by the stored type, wraps it in Geos or Pois. A failure before the callback runs
 * reaches the callback as an Exception.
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
    /// Query values for a location request: GroToAddress uses Longitude and Latitude, and
    /// LocationToPois uses QueryKey.
    /// </summary>
    public class LocationRequestData : RequestData
    {
        /// <summary>
        /// 经度
        /// </summary>
        private string longitude;
        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        private string latitude;
        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        /// <summary>
        /// Backs QueryKey, which is sent as the q parameter.
        /// </summary>
        private string keyword;
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string QueryKey
        {
            get { return keyword; }
            set { keyword = value; }
        }

    }

    /// <summary>
    /// Carries what ResponseCallback needs across the asynchronous call; its Type decides which
    /// result class the body is parsed into.
    /// </summary>
    public class LocationUserState : UserState
    {
        private LocationRequestData requestData;

        public LocationRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private LocationType type;

        public LocationType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class LocationRequest
    {
        /// <summary>
        /// Starts as Enviroment.Token. GetRequestUri replaces it only while it is empty, so once it
        /// is filled every later request of this class reuses the same value.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 获取位置服务信息
        /// </summary>
        /// <param name="type">位置服务类型</param>
        /// <param name="data">请求参数</param>
        /// <param name="callback">回调函数</param>
        public static void GetRequest(LocationType type, LocationRequestData data, Action<object> callback)
        {
            // GetRequestUri returns an empty string for a type it does not handle, and new Uri
            // then throws here, on the caller's thread, before anything is sent.
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            request.Method = "GET";
            // Returns at once. The callback runs later on whatever thread completes the response,
            // so UI code has to switch threads itself.
            request.BeginGetResponse(
                new AsyncCallback(ResponseCallback), new LocationUserState() { Callback = callback, Request = request, RequestData = data, Type = type });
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

        /// <summary>
        /// Ends the request and reads the whole body as text. EndGetResponse throws a WebException
        /// for an HTTP error status, and the catch hands that exception to the callback.
        /// </summary>
        private static void ResponseCallback(IAsyncResult result)
        {
            LocationUserState requestState = result.AsyncState as LocationUserState;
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
                        // A type other than these two leaves the body unused, and the callback is
                        // not called.
                        if (requestState.Type == LocationType.GroToAddress)
                        {
                            // Parsing happens in the Geos constructor, so malformed JSON throws
                            // before answered is set and reaches the callback as an exception.
                            var o = new Objects.Geos(responseJson);

                            if (null != requestState.Callback)
                            {
                                answered = true;
                                requestState.Callback(o);
                            }
                        }
                        else if (requestState.Type == LocationType.LocationToPois)
                        {
                            var o = new Objects.Pois(responseJson);

                            if (null != requestState.Callback)
                            {
                                answered = true;
                                requestState.Callback(o);
                            }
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
                // With no callback, the exception is discarded.
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        /// <summary>
        /// Example: GroToAddress with Longitude 116.3 and Latitude 39.9 gives
        /// Constants.GEO_TO_ADDRESS followed by
        /// ?access_token=&lt;token&gt;&amp;coordinate=116.3,39.9, with longitude first.
        /// </summary>
        private static string GetRequestUri(LocationType queryType, LocationRequestData data)
        {
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            string result = string.Empty;
            switch (queryType)
            {
                case LocationType.GroToAddress:
                    result = Constants.GEO_TO_ADDRESS + "?access_token=" + token + "&coordinate=" + data.Longitude + "," + data.Latitude;
                    break;
                case LocationType.LocationToPois:
                    result = Constants.LOCATION_TO_POIS + "?access_token=" + token + "&q=" + data.QueryKey;
                    break;
            }
            return result;
        }

    }
}
