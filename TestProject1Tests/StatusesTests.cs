/*
 * Tests StatusesRequest against the ApiServer that ApiStandIn starts: posting, uploading a
 * picture, reposting, deleting, and error replies. Post and Timeline are helpers that the comment
 * and trends tests use too. Post ignores the update's reply and finds the new weibo's id by its
 * text on the user timeline, so callers pass text made unique with a Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Jalvabex.Ixverel.Weibo.Tools;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1.Tests
{
    [TestClass]
    public class StatusesTests
    {
        public static long Post(string text)
        {
            ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(StateType.Update, new StatusesRequestData()
            {
                WeiboContent = new WeiboContent() { Status = text }
            }, done));
            // First picks the first weibo with a matching text, so a repeated text would give
            // whichever match comes first.
            return Timeline(StateType.Usertimeline).First(s => s.Text == text).Id;
        }

        public static Status2[] Timeline(StateType type)
        {
            // Passes no request data, only the type.
            return ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(type, null, done)).Statuses;
        }

        [TestMethod]
        public void PostedWeiboAppearsInPublicAndFriendsTimelines()
        {
            string text = "timeline " + Guid.NewGuid();
            long id = Post(text);
            // Single requires the weibo to appear exactly once in the public timeline and exactly
            // once in the friends timeline.
            Assert.AreEqual(text, Timeline(StateType.Public).Single(s => s.Id == id).Text);
            Assert.AreEqual(text, Timeline(StateType.Friends).Single(s => s.Id == id).Text);
        }

        [TestMethod]
        public void WeiboWithAPictureReachesTheStandInWithTheFile()
        {
            string text = "picture " + Guid.NewGuid();
            // A fixed byte array; comparing it byte for byte with what the server stored checks
            // that the file arrived unchanged.
            byte[] picture = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0xFF, 0x2D, 0x2D };
            var content = new WeiboContent()
            {
                Status = text,
                Files = new Files() { { "pic", new UploadFile("pic.png", new MemoryStream(picture)) } },
                Parameters = new List<Parameter>()
                {
                    new Parameter("status", text),
                    new Parameter("access_token", ISHelper.LoadSetting<string>(Constants.User_Access_Token_SR, string.Empty))
                }
            };
            ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(StateType.Upload, new StatusesRequestData() { WeiboContent = content }, done));

            long id = Timeline(StateType.Usertimeline).First(s => s.Text == text).Id;
            // Server.Pictures maps a weibo id to the bytes the server received for it.
            CollectionAssert.AreEqual(picture, ApiStandIn.Server.Pictures[id]);
        }

        [TestMethod]
        public void RepostThenDelete()
        {
            long original = Post("to repost " + Guid.NewGuid());
            string text = "repost " + Guid.NewGuid();
            ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(StateType.Repost, new StatusesRequestData()
            {
                WeiboID = original.ToString(),
                WeiboContent = new WeiboContent() { Status = text }
            }, done));
            long repost = Timeline(StateType.Usertimeline).First(s => s.Text == text).Id;

            // Deleting the repost must leave the original weibo in place.
            ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(StateType.Delete, new StatusesRequestData() { WeiboID = repost.ToString() }, done));

            long[] left = Timeline(StateType.Usertimeline).Select(s => s.Id).ToArray();
            CollectionAssert.DoesNotContain(left, repost);
            CollectionAssert.Contains(left, original);
        }

        [TestMethod]
        public void AnErrorReplyReachesTheCallbackAsAnException()
        {
            // An empty status is answered with 400 Bad Request. The callback receives a
            // WebException, whose Response carries that status.
            var error = ApiStandIn.Call<WebException>(done => StatusesRequest.GetRequest(StateType.Update, new StatusesRequestData()
            {
                WeiboContent = new WeiboContent() { Status = "" }
            }, done));
            Assert.AreEqual(HttpStatusCode.BadRequest, ((HttpWebResponse)error.Response).StatusCode);

            // Deleting id 1 must also come back as a WebException.
            ApiStandIn.Call<WebException>(done => StatusesRequest.GetRequest(StateType.Delete, new StatusesRequestData() { WeiboID = "1" }, done));
        }
    }
}
