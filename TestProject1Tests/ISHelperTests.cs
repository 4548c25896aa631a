/*
 * Round-trips one setting through ISHelper under a key used only here. A missing key gives the
 * default, a saved string loads back, a stored value of another type gives the default, and
 * removal makes the key missing again.
 */
using Jalvabex.Ixverel.Weibo.Tools;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1.Tests
{
    [TestClass]
    public class ISHelperTests
    {
        [TestMethod]
        public void SaveLoadAndRemove()
        {
            Assert.AreEqual("none", ISHelper.LoadSetting("ISHelperTests.key", "none"));
            ISHelper.SaveSetting("ISHelperTests.key", "value");
            Assert.AreEqual("value", ISHelper.LoadSetting("ISHelperTests.key", "none"));
            // A stored value of another type gives the default.
            Assert.AreEqual(7, ISHelper.LoadSetting("ISHelperTests.key", 7));
            ISHelper.RemoveSetting("ISHelperTests.key");
            Assert.AreEqual("none", ISHelper.LoadSetting("ISHelperTests.key", "none"));
        }
    }
}
