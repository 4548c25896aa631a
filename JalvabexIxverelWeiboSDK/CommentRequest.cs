/*
 * Sends comment calls to the comments API. Create, reply and delete go out as form POSTs, while
 * mentions, comments by me and show are GETs that carry everything in the query string. GetRequest
 * picks the method from the type. POSTs pass through RequestStreamCallback, which writes the form
 * body and then asks for the response, so both paths end in ResponseCallback. ResponseCallback
 * turns the JSON into the class that matches the type and passes it, or any exception, to the
 * caller's callback.
 */
using System;
using System.Net;
using Jalvabex.Ixverel.Weibo.Tools;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    public class CommentRequestData : RequestData
    {
        private string weiboID;
        /// <summary>
        /// 评论的微博ID
        /// </summary>
        public string WeiboID
        {
            get { return weiboID; }
            set { weiboID = value; }
        }

        private string comment;
        /// <summary>
        /// 评论内容
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        private string commentOri;
        /// <summary>
        /// 评论转发微博时，是否评论给原微博，0：否、1：是
        /// </summary>
        public string CommentOri
        {
            get { return commentOri; }
            set { commentOri = value; }
        }

        private string commentID;
        /// <summary>
        /// 回复或删除的评论ID
        /// </summary>
        public string CommentID
        {
            get { return commentID; }
            set { commentID = value; }
        }
    }

    public class CommentUserState : UserState
    {
        private CommentRequestData requestData;

        public CommentRequestData RequestData
        {
            get { return requestData; }
            set { requestData = value; }
        }

        private CommentType type;

        public CommentType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    public class CommentRequest
    {
        /// <summary>
        /// Shared by all comment requests. It is filled from the saved setting by GetRequestUri the
        /// first time it is found empty.
        /// </summary>
        private static string token = Enviroment.Token;

        /// <summary>
        /// 发布、回复、删除或获取评论
        /// </summary>
        /// <param name="type">评论请求类型</param>
        /// <param name="data">请求参数</param>
        /// <param name="callback">回调函数，得到Objects.Status2、Objects.Comment、Objects.Comments或Exception</param>
        public static void GetRequest(CommentType type, CommentRequestData data, Action<object> callback)
        {
            HttpWebRequest request = WebRequest.Create(
                new Uri(GetRequestUri(type, data))) as HttpWebRequest;
            CommentUserState state = new CommentUserState() { Callback = callback, Request = request, RequestData = data, Type = type };
            // This split must match GetRequestUri. The three POST types get a bare URL, so their
            // token has to come from the body that RequestStreamCallback writes.
            switch (type)
            {
                case CommentType.Create:
                case CommentType.ReplyComment:
                case CommentType.DeleteOneComment:
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // The state object travels through both callbacks, and its Type decides both
                    // the form fields and the result class.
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
            CommentUserState state = (CommentUserState)asyncResult.AsyncState;
            HttpWebRequest request = state.Request;
            try
            {
                //=====请求参数设置=======================================================

                Stream body = request.EndGetRequestStream(asyncResult);

                CommentRequestData data = state.RequestData;
                // Example: ReplyComment with CommentID 7, WeiboID 5 and Comment "hi" gives
                // access_token=T&cid=7&id=5&comment=hi. DeleteOneComment gives
                // access_token=T&cid=7. Create with CommentOri 1 gives
                // access_token=T&id=5&comment=hi&comment_ori=1.
                string postParams = "access_token=" + token;
                if (state.Type != CommentType.Create)
                    postParams += "&cid=" + data.CommentID;
                if (state.Type != CommentType.DeleteOneComment)
                    postParams += "&id=" + data.WeiboID + "&comment=" + Uri.EscapeDataString(data.Comment ?? string.Empty);
                if (state.Type == CommentType.Create && !string.IsNullOrEmpty(data.CommentOri))
                    postParams += "&comment_ori=" + data.CommentOri;

                byte[] paramItemBytes = Encoding.UTF8.GetBytes(postParams);
                body.Write(paramItemBytes, 0, paramItemBytes.Length);
                body.Flush();
                // Closing the stream ends the body, and only after that is the response requested.
                body.Close();

                //================================================================
                request.BeginGetResponse(
                   new AsyncCallback((result) => ResponseCallback(result)), state);
            }
            catch (Exception ex)
            {
                // Failures while getting or writing the request stream, or while starting the
                // response, reach the callback as the Exception. ResponseCallback doesn't run for
                // such a request.
                if (null != state.Callback)
                    state.Callback(ex);
            }
        }

        private static void ResponseCallback(IAsyncResult result)
        {
            CommentUserState requestState = result.AsyncState as CommentUserState;
            // Set just before the successful callback runs, so the catch below can tell a failure
            // of the request or the parse from one thrown by the callback.
            bool answered = false;
            try
            {
                HttpWebRequest request = requestState.Request;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                using (StreamReader strmReader = new StreamReader(response.GetResponseStream()))
                {
                    //取内容
                    string responseJson = strmReader.ReadToEnd();
                    // An empty body becomes a WebException, so the caller sees it through the same
                    // Exception path as a network failure.
                    if (!string.IsNullOrEmpty(responseJson))
                    {
                        // Create hands back a Status2, reply and delete the Comment, the lists Comments.
                        object o;
                        switch (requestState.Type)
                        {
                            case CommentType.Create:
                                // Status2 has only a JObject constructor, so the text is parsed
                                // here first.
                                o = new Objects.Status2(JObject.Parse(responseJson));
                                break;
                            case CommentType.ReplyComment:
                            case CommentType.DeleteOneComment:
                                o = new Objects.Comment(responseJson);
                                break;
                            default:
                                o = new Objects.Comments(responseJson);
                                break;
                        }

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

        private static string GetRequestUri(CommentType queryType, CommentRequestData data)
        {
            // Loads the token lazily, for the same reason as in the other request classes: the
            // static field may still be empty when the class was first used before login.
            if (string.IsNullOrEmpty(token))
                token = ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty);
            // A type not listed below leaves this empty string, and new Uri in GetRequest then
            // throws.
            string result = string.Empty;
            switch (queryType)
            {
                case CommentType.Create:
                    result = Constants.COMMENTS_CREATE;
                    break;
                case CommentType.ReplyComment:
                    result = Constants.COMMENTS_REPLY;
                    break;
                case CommentType.DeleteOneComment:
                    result = Constants.COMMENTS_DESTROY;
                    break;
                case CommentType.MentionAtMe:
                    result = Constants.COMMENTS_MENTIONS + "?access_token=" + token;
                    break;
                case CommentType.CommentsByMe:
                    result = Constants.COMMENTS_BY_ME + "?access_token=" + token;
                    break;
                case CommentType.Show:
                    // Show needs WeiboID. A null ID still yields the URL, with an empty id=
                    // parameter.
                    result = Constants.COMMENTS_SHOW + "?access_token=" + token + "&id=" + data.WeiboID;
                    break;
            }
            return result;
        }
    }
}
