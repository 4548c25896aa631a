/*
 * Reads timelines and posts, reposts, deletes or uploads weibos through the statuses API.
 * GetRequest uses GET for the timelines and POST for the rest: multipart for Upload, form fields
 * for the others. POSTs pass through RequestStreamCallback, which writes either the form fields
 * or, via PrepareFileData, the multipart body. Every path ends in ResponseCallback, which parses
 * the reply as a Status and gives it, or the exception, to the callback. GetRequestUri puts the
 * token in the query only for the GET types, and loads it from saved settings the first time it is
 * empty.
 */
using System;
using System.Net;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Text;
using System.IO;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    public class StatusesRequestData : RequestData
    {
        private WeiboContent weiboContent;
        /// <summary>
        /// 发送的微博内容
        /// </summary>
        public WeiboContent WeiboContent
        {
            get { return weiboContent; }
            set { weiboContent = value; }
        }

        private string weiboID;
        /// <summary>
        /// 转发或删除的微博ID
        /// </summary>
        public string WeiboID
        {
            get { return weiboID; }
            set { weiboID = value; }
        }
    }

    public class StatusesUserState : UserState
    {
        private StatusesRequestData requestData;

        public StatusesRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private StateType type;

        public StateType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class StatusesRequest
    {
        /// <summary>
        /// Shared by all statuses requests. It is loaded once from the saved setting by
        /// GetRequestUri when found empty.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// Goes into the Content-Type header in GetRequest. PrepareFileData reads the boundary back
        /// out of that header, so the body and the header always use the same value.
        /// </summary>
        private const string Boundary = "----IxverelWeiboBoundary";

        /// <summary>
        /// 获取或发送微博
        /// </summary>
        /// <param name="type">微博请求类型</param>
        /// <param name="data">请求参数，读取时间线时可为null</param>
        /// <param name="callback">回调函数，得到Objects.Status或Exception</param>
        public static void GetRequest(StateType type, StatusesRequestData data, Action<object> callback)
        {
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            // Both callbacks receive this state, and its Type picks the body format, while
            // RequestData supplies the IDs, the text and the files.
            StatusesUserState state = new StatusesUserState() { Callback = callback, Request = request, RequestData = data, Type = type };
            switch (type)
            {
                case StateType.Update:
                case StateType.Repost:
                case StateType.Delete:
                case StateType.Upload:
                    request.Method = "POST";
                    // Example: Upload sends the content type multipart/form-data;
                    // boundary=----IxverelWeiboBoundary.
                    request.ContentType = type == StateType.Upload
                        ? "multipart/form-data; boundary=" + Boundary
                        : "application/x-www-form-urlencoded";
                    request.BeginGetRequestStream(new AsyncCallback(RequestStreamCallback), state);
                    break;
                default:
                    request.Method = "GET";
                    request.BeginGetResponse(new AsyncCallback(ResponseCallback), state);
                    break;
            }
        }

        private static void RequestStreamCallback(IAsyncResult asyncResult)
        {
            StatusesUserState state = (StatusesUserState)asyncResult.AsyncState;
            HttpWebRequest request = state.Request;
            try
            {
                //=====请求参数设置=======================================================

                Stream body = request.EndGetRequestStream(asyncResult);

                // Upload writes multipart parts. The other POST types write a single URL-encoded
                // form line.
                if (state.Type == StateType.Upload)
                {
                    PrepareFileData(state, request, body);
                }
                else
                {
                    // Example: Repost with WeiboID 5 and status "hi there" gives
                    // access_token=T&id=5&status=hi%20there. Update gives
                    // access_token=T&status=hi%20there. Delete gives access_token=T&id=5.
                    string postParams = "access_token=" + token;
                    // The POST types need data. A null one throws a NullReferenceException below,
                    // and the catch hands it to the callback.
                    StatusesRequestData data = state.RequestData;
                    if (state.Type != StateType.Update)
                        postParams += "&id=" + Uri.EscapeDataString(data.WeiboID ?? string.Empty);
                    // Without WeiboContent, no status field is sent, so a Repost then carries only
                    // the token and the ID.
                    if (state.Type != StateType.Delete && data.WeiboContent != null)
                        postParams += "&status=" + Uri.EscapeDataString(data.WeiboContent.Status ?? string.Empty);

                    byte[] paramItemBytes = Encoding.UTF8.GetBytes(postParams);
                    body.Write(paramItemBytes, 0, paramItemBytes.Length);
                }
                // Runs for both branches. The response is only requested once the body is closed.
                body.Flush();
                body.Close();

                //================================================================
                request.BeginGetResponse(
                   new AsyncCallback((result) => ResponseCallback(result)), state);
            }
            catch (Exception ex)
            {
                // Errors while writing the body, including a null WeiboContent on Upload, reach
                // the callback here. ResponseCallback doesn't run for such a request.
                if (null != state.Callback)
                    state.Callback(ex);
            }
        }

        /// <summary>
        /// Writes the multipart body: each Parameter as a form field, then each file as a file part.
        /// </summary>
        private static void PrepareFileData(StatusesUserState state, HttpWebRequest request, Stream body)
        {
            // Example: from multipart/form-data; boundary=----IxverelWeiboBoundary the text after
            // boundary= is ----IxverelWeiboBoundary, and the leading -- makes the part delimiter
            // ------IxverelWeiboBoundary.
            string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + "boundary=".Length);
            WeiboContent content = state.RequestData.WeiboContent;
            if (content.Parameters != null)
            {
                foreach (Parameter parameter in content.Parameters)
                {
                    // Each field is the delimiter, a CRLF, the Content-Disposition header, a blank
                    // line, the value and a closing CRLF. Names and values are written as given,
                    // UTF-8 encoded.
                    WriteText(body, boundary + "\r\nContent-Disposition: form-data; name=\"" + parameter.Name + "\"\r\n\r\n"
                        + parameter.Value + "\r\n");
                }
            }
            if (content.Files != null)
            {
                // Each entry's Key becomes the form field name and its Value supplies the file
                // name and the data stream.
                foreach (var file in content.Files)
                {
                    WriteText(body, boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Key + "\"; filename=\""
                        + file.Value.FileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    byte[] buffer = new byte[4096];
                    int read;
                    // Copies the file stream from its current position to its end, 4096 bytes at a
                    // time. This method neither rewinds nor closes the stream.
                    while ((read = file.Value.Stream.Read(buffer, 0, buffer.Length)) > 0)
                        body.Write(buffer, 0, read);
                    // The CRLF ends the file part before the next delimiter.
                    WriteText(body, "\r\n");
                }
            }
            // The closing delimiter ends with an extra --. With no parameters and no files, the
            // body is only this line.
            WriteText(body, boundary + "--\r\n");
        }

        private static void WriteText(Stream body, string text)
        {
            // Encoding.UTF8.GetBytes writes no byte order mark, so each piece of text joins the
            // body with nothing in front of it.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            body.Write(bytes, 0, bytes.Length);
        }

        private static void ResponseCallback(IAsyncResult result)
        {
            StatusesUserState requestState = result.AsyncState as StatusesUserState;
            // Marks that the callback already got a result, so the catch can rethrow an exception
            // that the callback itself threw.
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
                    // An empty reply becomes a WebException and reaches the callback the same way
                    // as a network failure.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        // Every type is parsed as Status, including the POST types, whatever the
                        // request was.
                        var o = new Objects.Status(responseJson);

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
                // The callback receives either a Status or an Exception, so callers must check the
                // argument's type.
                if (null != requestState.Callback)
                    requestState.Callback(ex);
            }
        }

        private static string GetRequestUri(StateType queryType, StatusesRequestData data)
        {
            // Loads the token lazily here, because it is read before the request starts and the
            // GET types carry it in the query.
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            // A type not listed leaves this empty string, and new Uri then throws in GetRequest,
            // on the caller's thread.
            string result = string.Empty;
            switch (queryType)
            {
                case StateType.Public:
                    result = Constants.PUBLIC_TIMELINE + "?access_token=" + token;
                    break;
                case StateType.Friends:
                    result = Constants.FRIENDS_TIMELINE + "?access_token=" + token;
                    break;
                case StateType.Home:
                    result = Constants.HOME_TIMELINE + "?access_token=" + token;
                    break;
                case StateType.Usertimeline:
                    // Without a user id the reply is the signed-in user's own timeline.
                    result = Constants.USER_TIMELINE + "?access_token=" + token;
                    // Data may be null here. Both null data and an empty UserID leave out uid,
                    // while UserID 42 appends &uid=42.
                    if (data != null && !string.IsNullOrEmpty(data.UserID))
                        result += "&uid=" + data.UserID;
                    break;
                case StateType.AtMe:
                    result = Constants.MENTIONS + "?access_token=" + token;
                    break;
                // The POST targets stay bare. For Update, Repost and Delete the token goes into
                // the form body, and for Upload the body holds only what WeiboContent's Parameters
                // and Files contain.
                case StateType.Update:
                    result = Constants.UPDATE;
                    break;
                case StateType.Upload:
                    result = Constants.UPLOAD;
                    break;
                case StateType.Repost:
                    result = Constants.REPOST;
                    break;
                case StateType.Delete:
                    result = Constants.DESTROY;
                    break;
            }
            return result;
        }

    }
}
