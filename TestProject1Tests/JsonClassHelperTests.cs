using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1.Tests
{
    [TestClass]
    public class JsonClassHelperTests
    {
        /// <summary>
        /// A reply need not hold every key: an update's reply is one weibo, with no "statuses".
        /// </summary>
        [TestMethod]
        public void MissingValuesReadAsNullOrZero()
        {
            var comment = new Comment("{\"id\":5,\"text\":null}");
            Assert.AreEqual(5, comment.Id);
            Assert.IsNull(comment.Text);
            Assert.IsNull(comment.User);
            Assert.IsNull(new Status("{\"id\":7,\"text\":\"one weibo\"}").Statuses);
            Assert.AreEqual(0, new Comments("{}").TotalNumber);
        }
    }
}
