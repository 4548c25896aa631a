/*
 * Tests trends and location requests against the ApiServer that ApiStandIn starts, checking an
 * hourly topic count, reverse geocoding and a keyword place search.
 */
using System;
using System.Linq;
using Jalvabex.Ixverel.Weibo.SDK;
using Jalvabex.Ixverel.Weibo.SDK.Objects;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1.Tests
{
    [TestClass]
    public class TrendsAndLocationTests
    {
        [TestMethod]
        public void HourlyTrendsCountAPostedTopic()
        {
            // The "N" format gives 32 hex digits with no hyphens, so the topic is a single word
            // between the # marks.
            string topic = "topic" + Guid.NewGuid().ToString("N");
            StatusesTests.Post("first #" + topic + "#");
            StatusesTests.Post("second #" + topic + "# again");

            var trends = ApiStandIn.Call<Trends>(done => TrendsRequest.GetRequest(TrendsType.Hourly, new TrendsRequestData(), done));
            // The two posts above give an Amount of "2", compared as a string; the topic is new,
            // so no other weibo is counted.
            Assert.AreEqual("2", trends.Trends2Item.Trend.Single(t => t.Name == topic).Amount);
        }

        [TestMethod]
        public void GeoToAddressGivesTheNearestPlace()
        {
            var geos = ApiStandIn.Call<Geos>(done => LocationRequest.GetRequest(LocationType.GroToAddress, new LocationRequestData()
            {
                Longitude = "121.5",
                Latitude = "31.2"
            }, done));
            // For these coordinates, the first place returned must be in 上海市.
            Assert.AreEqual("上海市", geos.GeoItems[0].CityName);
        }

        [TestMethod]
        public void PoiSearchFindsAPlaceByKeyword()
        {
            // The keyword is escaped before it is set, and the request is given the encoded text.
            var pois = ApiStandIn.Call<Pois>(done => LocationRequest.GetRequest(LocationType.LocationToPois, new LocationRequestData()
            {
                QueryKey = Uri.EscapeDataString("广州")
            }, done));
            // Exactly one place must match 广州, and it must be 广州塔.
            Assert.AreEqual(1, pois.TotalNumber);
            Assert.AreEqual("广州塔", pois.PoiItems[0].Name);
        }
    }
}
