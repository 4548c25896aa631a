/*
 * Exercises the Weibo SDK's request classes (statuses, account, friendships, users, comments,
 * trends and location) by sending a request and checking in its callback that the reply is
 * non-null and of the expected object type. Each request call takes a type selector, a
 * request-data object and a callback. Many methods chain requests: the first reply gives an ID
 * (user, status or comment), and that ID fills the data for a second request started inside the
 * first callback. The second call therefore only goes out once the first reply has arrived.
 * Several methods change the live account, since they post, repost, delete, follow, unfollow or
 * comment.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Silverlight.Testing;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;


namespace TestProject1.Tests
{
	/// <summary>
	/// Assertions in most of these methods run inside SDK callbacks, so they fire when a response
	/// arrives, after the method itself has returned. TestLocationToPois, the one marked test, is
	/// asynchronous: it waits for its reply and then asserts on it.
	/// </summary>
	[TestClass]
    public class TestClass1:SilverlightTest
    {
        /// <summary>
        /// Passes unconditionally and checks nothing about the SDK.
        /// </summary>
        public void TestMethod1()
        { 
            Assert.IsTrue(true);
        }

        public void TestGetStatus()
        {
            // Four timeline kinds are requested back to back with default request data. Nothing in
            // the method orders their replies, so the four callbacks can complete in any order.
            StatusesRequest.GetRequest(StateType.Public,new StatusesRequestData(), (result) =>
                {
                    Assert.IsNotNull(result);
                    Assert.IsInstanceOfType(result, typeof(Status));

                });
            StatusesRequest.GetRequest(StateType.Home, new StatusesRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));

            });
            StatusesRequest.GetRequest(StateType.Friends, new StatusesRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));

            });
            StatusesRequest.GetRequest(StateType.AtMe, new StatusesRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));

            });

        }

        /// <summary>
        /// Fetches the at-me timeline and then reposts the first entry in it with fixed text. This
        /// adds a repost to the account each time it runs.
        /// </summary>
        public void TestRepost()
        {
            StatusesRequest.GetRequest(StateType.AtMe, new StatusesRequestData(), (result) =>
                {
                    Assert.IsNotNull(result);
                    Assert.IsInstanceOfType(result, typeof(Status));
                    // The ID comes from the first item of the at-me timeline, so this assumes that
                    // timeline has at least one entry. The ID is turned into a string because
                    // WeiboID on the request data is a string.
                    string statusId = (result as Status).Statuses[0].Id.ToString();
                    // The repost request carries both the source status ID and the repost text,
                    // and the reply is checked as a Status like the timeline replies.
                    StatusesRequest.GetRequest(StateType.Repost, new StatusesRequestData() 
                    {
                        WeiboID=statusId,
                        WeiboContent=new WeiboContent(){
                            Status="test from unit test"
                        }
                    }, (result1) =>
                    {
                        Assert.IsNotNull(result1);
                        Assert.IsInstanceOfType(result1, typeof(Status));

                    });
                });
        }

        public void TestDelete()
        {
            // Asks for the user timeline with UserID set to an empty string. The lookups further
            // down pass a UID fetched first instead.
            StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData(){UserID=string.Empty}, (result1) =>
            {
                Assert.IsNotNull(result1);
                Assert.IsInstanceOfType(result1, typeof(Status));
                // Takes the first status in the returned timeline and deletes it, which is a real
                // deletion on the account. This needs at least one status to exist.
                string statusId = (result1 as Status).Statuses[0].Id.ToString();
                StatusesRequest.GetRequest(StateType.Delete, new StatusesRequestData()
                {
                    WeiboID = statusId
                }, (result2) =>
                {
                    Assert.IsNotNull(result2);
                    Assert.IsInstanceOfType(result2, typeof(Status));

                });
            });
        }

        public void TestPostStatus()
        {
            // Posts a plain text status through the Update selector. Only WeiboContent.Status is
            // set here, while the upload path below also fills Files and Parameters.
            WeiboContent content = new WeiboContent()
            {
                Status = "test4"
            };
            
            StatusesRequest.GetRequest(StateType.Update, new StatusesRequestData()
            {
                WeiboContent=content
            }, (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));

            });
        }

        public void TestPostStatusWithAPicture()
        {
                    // Loads test.jpg as an embedded resource of the TestProject1 assembly through
                    // a relative component URI. The image must be built into that assembly for the
                    // stream to be found.
                    StreamResourceInfo streamResourceInfo = Application.GetResourceStream(new System.Uri("/TestProject1;component/test.jpg", System.UriKind.Relative));
                    Stream stream = streamResourceInfo.Stream;

                    WeiboContent content = new WeiboContent();
                    content.Status = "test3";
                    // Files is keyed by form field name: the stream goes under "pic" with
                    // "piconeoneone" as its upload file name.
                    content.Files = new Files();
                    content.Files.Add("pic", new UploadFile("piconeoneone", stream));
                    // Explicit form parameters go alongside the file. Note that a "status"
                    // parameter is set here with different text from content.Status a few lines
                    // above.
                    content.Parameters = new List<Parameter>();
                    content.Parameters.Add(new Parameter("status", "come from unit test with a pciture1"));
                    content.Parameters.Add(new Parameter("access_token", "YOUR_ACCESS_TOKEN"));
                    // The Upload selector is used instead of Update for a post that has a picture
                    // attached. The reply is still expected to be a Status.
                    StatusesRequest.GetRequest(StateType.Upload, new StatusesRequestData(){
                     WeiboContent = content
                    }, (result) =>
                    {
                        Assert.IsNotNull(result);
                        Assert.IsInstanceOfType(result, typeof(Status));

                    });
        }

        public void TestGetUid()
        {
                // Fetches the current account's UID with default request data. The chained tests
                // below use this same call as their first step.
                AccountRequest.GetRequest(AccountType.UID, new AccountRequestData(), (result) =>
                    {
                        Assert.IsNotNull(result);
                        Assert.IsInstanceOfType(result, typeof(UID));

                    });
        }
        public void TestUserTimeline()
        {
            AccountRequest.GetRequest(AccountType.UID, new AccountRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(UID));
                // The UID from the account reply becomes the UserID for the timeline request, so
                // this timeline belongs to the account itself.
                string uid = (result as UID).Uid;
                StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData()
                {
                    UserID=uid
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Status));

                });

            });
        }

        public void TestGetFriends()
        {
            AccountRequest.GetRequest(AccountType.UID, new AccountRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(UID));
                // Same UID-first chain as the timeline test, but the UID feeds a friends-list
                // lookup whose reply should be a Friends object.
                string uid = (result as UID).Uid;
                FriendshipRequest.GetRequest(FriendShipType.FriendsList, new FriendShipRequestData()
                {
                    UserID=uid
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Friends));
                    
                });
            });
        }

        public void TestGetFollowers()
        {
            AccountRequest.GetRequest(AccountType.UID, new AccountRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(UID));
                string uid=(result as UID).Uid;
                // Followers use the same Friends reply type as the friends list and differ only in
                // the FriendShipType selector.
                FriendshipRequest.GetRequest(FriendShipType.Followers, new FriendShipRequestData()
                {
                    UserID=uid
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Friends));
                });
            });
        }

        public void TestFollowSomeOne()
        {
            // Follows a fixed user ID with the CeateAtOne selector, and the reply is expected to
            // be the followed User.
            FriendshipRequest.GetRequest(FriendShipType.CeateAtOne, new FriendShipRequestData()
            {
                UserID="1000000001"
            }, (result1) =>
            {
                Assert.IsNotNull(result1);
                Assert.IsInstanceOfType(result1, typeof(User));
            
            });
        }

        public void TestDestorySomeOne()
        {
            // Unfollows a fixed user ID with the DestoryAtOne selector. Like the follow test, the
            // reply is a User.
            FriendshipRequest.GetRequest(FriendShipType.DestoryAtOne, new FriendShipRequestData()
            {
                UserID="1000000002"
            }, (result1) =>
            {
                Assert.IsNotNull(result1);
                Assert.IsInstanceOfType(result1, typeof(User));

            });
        }

        public void TestGetUserCounts()
        {
            // Requests the counts for a fixed user ID, and the reply should be a Count object.
            UserRequest.GetRequest(UserType.Counts, new UserRequestData()
            {
                UserID = "1000000003"
            }, (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Count));

            });
        }

        public void TestGetUserShow()
        {
            // Same fixed user ID as the counts test, but the UserShow selector returns a User
            // profile.
            UserRequest.GetRequest(UserType.UserShow, new UserRequestData()
            {
                UserID = "1000000003"
            }, (reult) =>
            {
                Assert.IsNotNull(reult);
                Assert.IsInstanceOfType(reult, typeof(User));

            });
        }

        /// <summary>
        /// Three chained requests: the account UID, then that account's timeline, then a comment on
        /// the first status in it. Each step starts only inside the callback of the step before it.
        /// </summary>
        public void TestCreateAComment()
        {
            AccountRequest.GetRequest(AccountType.UID, new AccountRequestData() , (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(UID));
                string uid = (result as UID).Uid;
                StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData()
                {
                    UserID=uid
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Status));
                    string weiboId = (result1 as Status).Statuses[0].Id.ToString();
                    // Creates a comment on the account's own first status with CommentOri set to
                    // "1". The reply is checked against Status2, not Comment.
                    CommentRequest.GetRequest(CommentType.Create, new CommentRequestData()
                    {
                        WeiboID = weiboId,
                        Comment = "测试测试",
                        CommentOri="1"
                    }, (result3)=>
                        {
                            Assert.IsNotNull(result3);
                            Assert.IsInstanceOfType(result3, typeof(Status2));
                        });
                });
            });

            
        }

        public void TestCommentsAtMe()
        {
            // Lists comments that mention the account, with a Comments collection as the reply.
            CommentRequest.GetRequest(CommentType.MentionAtMe, new CommentRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Comments));
            });
        }

        public void TestCommentsByMe()
        {
            // Lists comments written by the account. TestDeleteOneComment relies on this same
            // list.
            CommentRequest.GetRequest(CommentType.CommentsByMe, new CommentRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Comments));
            });
        }

        public void TestDeleteOneComment()
        {
            CommentRequest.GetRequest(CommentType.CommentsByMe, new CommentRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Comments));
                // Takes the ID of the first comment the account wrote and deletes it, so at least
                // one such comment must exist. The delete reply should be a single Comment.
                string commentId = (result as Comments).CommentItems[0].Id.ToString();
                CommentRequest.GetRequest(CommentType.DeleteOneComment, new CommentRequestData()
                {
                    CommentID=commentId
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Comment));
                });
            });
        }

        public void TestReplaySomeOne()
        {
            // Unlike TestCreateAComment, this timeline request sets no UserID.
            StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));
                // Uses index 1, the second status, so the timeline must hold at least two entries.
                string weiboId = (result as Status).Statuses[1].Id.ToString();
                CommentRequest.GetRequest(CommentType.Show, new CommentRequestData()
                {
                    WeiboID=weiboId
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Comments));
                    // Replies to the first comment on that status, which requires the status to
                    // have at least one comment already.
                    string commentId = (result1 as Comments).CommentItems[0].Id.ToString();
                    string comment = "哟西。。加油～";
                    // A reply needs both the target comment ID and the status ID it belongs to,
                    // plus the reply text.
                    CommentRequest.GetRequest(CommentType.ReplyComment,new CommentRequestData(){
                          Comment = comment,
                          CommentID = commentId,
                          WeiboID=weiboId
                    }, (result2) =>
                    {
                        Assert.IsNotNull(result2);
                        Assert.IsInstanceOfType(result2, typeof(Comment));
                    });
                });
            });
        }

        public void TestShowComments()
        {
            StatusesRequest.GetRequest(StateType.Usertimeline, new StatusesRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Status));
                // Uses the same second-status selection as TestReplaySomeOne but only lists its
                // comments without replying.
                string weiboId = (result as Status).Statuses[1].Id.ToString();
                CommentRequest.GetRequest(CommentType.Show, new CommentRequestData()
                {
                    WeiboID=weiboId
                }, (result1) =>
                {
                    Assert.IsNotNull(result1);
                    Assert.IsInstanceOfType(result1, typeof(Comments));
                });
            });
        }



        public void TestGetTrends()
        {
            // Requests hourly, daily and weekly trends in turn. All three replies should be
            // Trends, and their callbacks are not ordered against each other.
            TrendsRequest.GetRequest(TrendsType.Hourly, new TrendsRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Trends));
            });
            TrendsRequest.GetRequest(TrendsType.Daily, new TrendsRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Trends));
            });
            TrendsRequest.GetRequest(TrendsType.Weekly, new TrendsRequestData(), (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Trends));
            });
        }

        public void TestGeoToAddress()
        {
            // Reverse-geocodes a fixed point. Longitude and latitude are passed as strings, and
            // the reply should be a Geos object.
            LocationRequest.GetRequest(LocationType.GroToAddress, new LocationRequestData()
            {
                Longitude="116.24",
                Latitude="39.55"
            }, (result) =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Geos));
            });
        }

        [TestMethod]
        [Asynchronous]
        public void TestLocationToPois()
        {
            // Stays null until the SDK callback stores the reply. The queued condition below polls
            // this captured variable.
            object result = null;
            // Searches points of interest by a fixed query key, and the reply should be a Pois
            // object.
            LocationRequest.GetRequest(LocationType.LocationToPois, new LocationRequestData()
            {
                QueryKey="理想国际大厦"
            }, (reply) =>
            {
                result = reply;
            });
            // Holds back the queued steps until the callback has stored a non-null reply. If the
            // SDK never calls back, or passes null, the assertions are never reached.
            EnqueueConditional(() => result != null);
            // Runs only after the condition above is met, so the type assertion sees the stored
            // reply and not the initial null.
            EnqueueCallback(() =>
            {
                Assert.IsNotNull(result);
                Assert.IsInstanceOfType(result, typeof(Pois));
            });
            // Marks the asynchronous test finished once the queued condition and callback have
            // run. Without it the framework would not know the test had ended.
            EnqueueTestComplete();
        }
    }
}
