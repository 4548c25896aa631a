/*
 * The base state for an asynchronous request: the request whose EndGetResponse the response
 * handler must call, and the callback that receives the result or the exception.
 */
using System;
using System.Net;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 异步请求的状态基类：请求本身和回调函数
    /// </summary>
    public class UserState
    {
        private Action<object> callback;

        public Action<object> Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        private HttpWebRequest request;

        public HttpWebRequest Request
        {
            get { return request; }
            set { request = value; }
        }
    }
}
