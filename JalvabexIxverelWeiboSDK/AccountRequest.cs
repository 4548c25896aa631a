/*
 * Asks the account API for the signed-in user's ID with one asynchronous GET. GetRequest builds
 * the URL through GetRequestUri and starts the request, passing an AccountUserState that carries
 * the callback, request, data and type. ResponseCallback then parses the reply into Objects.UID
 * and gives it to the callback, or gives the callback the exception instead.
 */
using System;
using System.Net;
using Jalvabex.Ixverel.Weibo.Tools;
using System.IO;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    public class AccountRequestData : RequestData
    {
    }

    public class AccountUserState : UserState
    {
        private AccountRequestData requestData;

        public AccountRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private AccountType type;

        public AccountType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class AccountRequest
    {
        /// <summary>
        /// Starts as Enviroment.Token. If it is empty when a URL is built, GetRequestUri loads it
        /// from the saved setting and keeps it for all later requests of this class.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 获取账号信息
        /// </summary>
        /// <param name="type">账号信息类型</param>
        /// <param name="data">请求参数</param>
        /// <param name="callback">回调函数，得到Objects.UID或Exception</param>
        public static void GetRequest(AccountType type, AccountRequestData data, Action<object> callback)
        {
            // Only AccountType.UID yields a URL. For any other type GetRequestUri returns an empty
            // string, and new Uri throws here on the caller's thread, before any callback runs.
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            request.Method = "GET";
            request.BeginGetResponse(
                new AsyncCallback(ResponseCallback), new AccountUserState() { Callback = callback, Request = request, RequestData = data, Type = type });
        }

        private static void ResponseCallback(IAsyncResult result)
        {
            AccountUserState requestState = result.AsyncState as AccountUserState;
            bool answered = false;
            try
            {
                HttpWebRequest request = requestState.Request;
                // A failed request throws a WebException here, which the catch passes to the
                // callback.
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                using (StreamReader strmReader = new StreamReader(response.GetResponseStream()))
                {
                    //取内容
                    string responseJson = strmReader.ReadToEnd();
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        var o = new Objects.UID(responseJson);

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
                // With no callback, the error is dropped.
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        private static string GetRequestUri(AccountType queryType, AccountRequestData data)
        {
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            string result = string.Empty;
            switch (queryType)
            {
                case AccountType.UID:
                    // Example: with token T the URL is API_ADDRESS followed by
                    // account/get_uid.json?access_token=T.
                    result = Constants.ACCOUNT_GET_UID + "?access_token=" + token;
                    break;
            }
            return result;
        }
    }
}
