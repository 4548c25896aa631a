/*
 * Tests the SDK's comment, user and friendship requests against the ApiServer that ApiStandIn
 * starts, signed in with the token ApiStandIn saved. Each test makes its own weibos, texts and
 * accounts from new Guids, so the assertions only match items that the test itself made.
 * OtherAccount makes a second user by sending a form post under a fresh token. MyUid asks the
 * server whose the saved token is, and weibos come from StatusesTests.Post.
 */
using System;
using System.Linq;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace TestProject1.Tests
{
    [TestClass]
    public class CommentsUsersFriendshipsTests
    {
        /// <summary>
        /// Asked anew on every call, and each call is a round trip to the server.
        /// </summary>
        private static string MyUid()
        {
            return ApiStandIn.Call<UID>(done => AccountRequest.GetRequest(AccountType.UID, new AccountRequestData(), done)).Uid;
        }

        /// <summary>
        /// A new account, made on its token's first use; gives its token and its uid.
        /// </summary>
        private static Tuple<string, string> OtherAccount()
        {
            // A fresh Guid is a token the server has never seen, so its first use makes a new
            // account. The reply to get_uid is parsed as JSON, and its "uid" is read as a string.
            string token = Guid.NewGuid().ToString();
            return Tuple.Create(token, (string)JObject.Parse(ApiStandIn.CallAs(token, "account/get_uid.json", ""))["uid"]);
        }

        [TestMethod]
        public void MyUidIsTheAuthorOfMyWeibos()
        {
            string text = "uid " + Guid.NewGuid();
            StatusesTests.Post(text);
            // The uid limits the user timeline to the signed-in user's own weibos, where the new
            // text must appear.
            var mine = ApiStandIn.Call<Status>(done => StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData() { UserID = MyUid() }, done));
            Assert.IsTrue(mine.Statuses.Any(s => s.Text == text));
        }

        [TestMethod]
        public void CommentListReplyThenDelete()
        {
            string weiboId = StatusesTests.Post("to comment " + Guid.NewGuid()).ToString();
            var created = ApiStandIn.Call<Status2>(done => CommentRequest.GetRequest(CommentType.Create, new CommentRequestData()
            {
                WeiboID = weiboId, Comment = "第一条评论", CommentOri = "0"
            }, done));
            var listed = ApiStandIn.Call<Comments>(done => CommentRequest.GetRequest(CommentType.Show, new CommentRequestData() { WeiboID = weiboId }, done));
            // Single also checks that the new weibo has exactly one comment, the one just made.
            Assert.AreEqual(created.Id, listed.CommentItems.Single().Id);
            // Each listed comment carries the weibo it belongs to, and that must be the one
            // commented on.
            Assert.AreEqual(weiboId, listed.CommentItems[0].Status.Id.ToString());

            var reply = ApiStandIn.Call<Comment>(done => CommentRequest.GetRequest(CommentType.ReplyComment, new CommentRequestData()
            {
                CommentID = created.Id.ToString(), WeiboID = weiboId, Comment = "回复"
            }, done));
            // Checks only the end of the text, so any text before 回复 is allowed.
            StringAssert.EndsWith(reply.Text, "回复");

            // Once the first comment is deleted, Show must list only the reply.
            ApiStandIn.Call<Comment>(done => CommentRequest.GetRequest(CommentType.DeleteOneComment, new CommentRequestData() { CommentID = created.Id.ToString() }, done));
            listed = ApiStandIn.Call<Comments>(done => CommentRequest.GetRequest(CommentType.Show, new CommentRequestData() { WeiboID = weiboId }, done));
            Assert.AreEqual(reply.Id, listed.CommentItems.Single().Id);

            // The deleted comment can no longer be replied to.
            ApiStandIn.Call<Exception>(done => CommentRequest.GetRequest(CommentType.ReplyComment, new CommentRequestData()
            {
                CommentID = created.Id.ToString(), WeiboID = weiboId, Comment = "回复"
            }, done));
        }

        [TestMethod]
        public void CommentsMentioningMeAndCommentsByMe()
        {
            string weiboId = StatusesTests.Post("mention " + Guid.NewGuid()).ToString();
            string mine = "by me " + Guid.NewGuid();
            // My own comment, with no mention in it.
            ApiStandIn.Call<Status2>(done => CommentRequest.GetRequest(CommentType.Create, new CommentRequestData() { WeiboID = weiboId, Comment = mine }, done));
            // My screen name is needed to write an @ mention in the other account's comment.
            string myName = ApiStandIn.Call<User>(done => UserRequest.GetRequest(UserType.UserShow, new UserRequestData() { UserID = MyUid() }, done)).ScreenName;
            string theirs = "@" + myName + " " + Guid.NewGuid();
            // Escaped because the text goes into a form body and holds @ and spaces.
            ApiStandIn.CallAs(OtherAccount().Item1, "comments/create.json", "id=" + weiboId + "&comment=" + Uri.EscapeDataString(theirs));

            // Each list is checked both ways, holding one comment and lacking the other, so a list
            // that returned every comment would fail.
            var byMe = ApiStandIn.Call<Comments>(done => CommentRequest.GetRequest(CommentType.CommentsByMe, new CommentRequestData(), done));
            Assert.IsTrue(byMe.CommentItems.Any(c => c.Text == mine));
            Assert.IsFalse(byMe.CommentItems.Any(c => c.Text == theirs));
            var atMe = ApiStandIn.Call<Comments>(done => CommentRequest.GetRequest(CommentType.MentionAtMe, new CommentRequestData(), done));
            Assert.IsTrue(atMe.CommentItems.Any(c => c.Text == theirs));
            Assert.IsFalse(atMe.CommentItems.Any(c => c.Text == mine));
        }

        [TestMethod]
        public void UserShowAndCountsAfterPostingAndFollowing()
        {
            // A fresh account starts from nothing. After one post and one follow by me, its counts
            // must be one weibo, one follower and no friends.
            var other = OtherAccount();
            ApiStandIn.CallAs(other.Item1, "statuses/update.json", "status=hello");
            ApiStandIn.Call<User>(done => FriendshipRequest.GetRequest(FriendShipType.CeateAtOne, new FriendShipRequestData() { UserID = other.Item2 }, done));

            var user = ApiStandIn.Call<User>(done => UserRequest.GetRequest(UserType.UserShow, new UserRequestData() { UserID = other.Item2 }, done));
            Assert.AreEqual(other.Item2, user.Id.ToString());
            var count = ApiStandIn.Call<Count>(done => UserRequest.GetRequest(UserType.Counts, new UserRequestData() { UserID = other.Item2 }, done));
            // The counts are compared as strings, since Count holds them that way.
            Assert.AreEqual("1", count.FollowersCount);
            Assert.AreEqual("0", count.FriendsCount);
            Assert.AreEqual("1", count.StatusesCount);
        }

        [TestMethod]
        public void FollowListThenUnfollow()
        {
            string uid = MyUid();
            var other = OtherAccount();
            // Following answers with the followed user, whose id must be the other account's uid.
            var followed = ApiStandIn.Call<User>(done => FriendshipRequest.GetRequest(FriendShipType.CeateAtOne, new FriendShipRequestData() { UserID = other.Item2 }, done));
            Assert.AreEqual(other.Item2, followed.Id.ToString());

            var friends = ApiStandIn.Call<Friends>(done => FriendshipRequest.GetRequest(FriendShipType.FriendsList, new FriendShipRequestData() { UserID = uid }, done));
            Assert.IsTrue(friends.Users.Any(u => u.Id == followed.Id));
            var followers = ApiStandIn.Call<Friends>(done => FriendshipRequest.GetRequest(FriendShipType.Followers, new FriendShipRequestData() { UserID = other.Item2 }, done));
            // The fresh account's only follower must be me, so Single must find exactly one.
            Assert.AreEqual(uid, followers.Users.Single().Id.ToString());

            ApiStandIn.Call<User>(done => FriendshipRequest.GetRequest(FriendShipType.DestoryAtOne, new FriendShipRequestData() { UserID = other.Item2 }, done));
            friends = ApiStandIn.Call<Friends>(done => FriendshipRequest.GetRequest(FriendShipType.FriendsList, new FriendShipRequestData() { UserID = uid }, done));
            Assert.IsFalse(friends.Users.Any(u => u.Id == followed.Id));
            // Unfollowing again, once no longer following, must reach the callback as an
            // Exception.
            ApiStandIn.Call<Exception>(done => FriendshipRequest.GetRequest(FriendShipType.DestoryAtOne, new FriendShipRequestData() { UserID = other.Item2 }, done));
        }
    }
}
