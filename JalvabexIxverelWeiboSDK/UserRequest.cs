/*
 * Fetches a user's profile or counts asynchronously and hands the parsed result, or the exception,
 * to the caller's callback. GetRequest builds the address with GetRequestUri and starts a GET. It
 * packs the callback, request, data and type into a UserUserState, which BeginGetResponse passes
 * on to ResponseCallback. ResponseCallback reads the body, parses it by the type, and calls the
 * callback with either that object or the exception raised along the way. All calls share the
 * static token.
 */
using System;
using System.Net;
using Jalvabex.Ixverel.Weibo.Tools;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// Declares no members of its own; the UserID it inherits from RequestData is the only field
    /// GetRequestUri reads.
    /// </summary>
    public class UserRequestData : RequestData
    {
    }

    /// <summary>
    /// Carries what ResponseCallback needs from GetRequest; Type decides whether the reply is
    /// parsed as a count or as a user.
    /// </summary>
    public class UserUserState : UserState
    {
        private UserRequestData requestData;

        public UserRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private UserType type;

        public UserType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class UserRequest
    {
        /// <summary>
        /// Set from Enviroment.Token when the class is first used. GetRequestUri replaces it with
        /// the saved access token only while it is null or empty, and keeps a non-empty value for
        /// all later requests.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="type">用户信息类型</param>
        /// <param name="data">请求参数，UserID为用户ID</param>
        /// <param name="callback">回调函数，得到Objects.Count、Objects.User或Exception</param>
        public static void GetRequest(UserType type, UserRequestData data, Action<object> callback)
        {
            // GetRequestUri gives an empty string for a type other than Counts or UserShow, and
            // building a Uri from it throws here, on the caller's thread, not through the
            // callback.
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            request.Method = "GET";
            // Returns at once; ResponseCallback runs later on another thread and gets the state
            // object as result.AsyncState.
            request.BeginGetResponse(
                new AsyncCallback(ResponseCallback), new UserUserState() { Callback = callback, Request = request, RequestData = data, Type = type });
        }

        private static void ResponseCallback(IAsyncResult result)
        {
            UserUserState requestState = result.AsyncState as UserUserState;
            // Set just before the callback gets a result, so the catch can tell a failure in the
            // network or parsing from one raised inside the callback.
            bool answered = false;
            try
            {
                HttpWebRequest request = requestState.Request;
                // An error status or a failed connection throws a WebException here; the catch
                // passes it to the callback.
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                using (StreamReader strmReader = new StreamReader(response.GetResponseStream()))
                {
                    //取内容
                    string responseJson = strmReader.ReadToEnd();
                    // An empty body is turned into a WebException inside the try, so the callback
                    // receives it like any other failure.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        // counts answers with an array, one entry per user asked for; one is asked for.
                        object o;
                        // A Counts reply such as [{...}] is parsed as an array and its first
                        // element is read as a JObject; a UserShow reply is one object, given to
                        // User as text.
                        if (requestState.Type == UserType.Counts)
                            o = new Objects.Count((JObject)JArray.Parse(responseJson)[0]);
                        else
                            o = new Objects.User(responseJson);

                        // With no callback the parsed object is dropped, and answered stays false.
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
                // The callback gets the Exception object itself, so callers tell success from
                // failure by the type of what they receive.
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        /// <summary>
        /// Joins a base address from Constants with a query. For example, UserShow with UserID "42"
        /// and token "t" gives USERS_SHOW + "?access_token=t&amp;uid=42", while Counts uses the
        /// parameter name uids. Neither value is escaped.
        /// </summary>
        private static string GetRequestUri(UserType queryType, UserRequestData data)
        {
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            string result = string.Empty;
            switch (queryType)
            {
                case UserType.Counts:
                    result = Constants.USERS_COUNTS + "?access_token=" + token + "&uids=" + data.UserID;
                    break;
                case UserType.UserShow:
                    result = Constants.USERS_SHOW + "?access_token=" + token + "&uid=" + data.UserID;
                    break;
            }
            return result;
        }
    }
}
