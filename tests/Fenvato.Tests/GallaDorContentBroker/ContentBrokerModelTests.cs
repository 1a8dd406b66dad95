using System;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Data;
using Fenvato.Rail.RCH;
using Xunit;

namespace Fenvato.Tests.GallaDorContentBroker
{
    public class ContentBrokerModelTests
    {
        /// <summary>
        /// A coded value given only its code reads its text through the configured code resolver
        /// (by default the code itself); a value given explicitly is kept.
        /// </summary>
        [Fact]
        public void CodedValues_ReadTheirTextThroughTheCodeResolver()
        {
            var codes = FulfillmentCode.FromCodes("TOD PAH").ToList();

            Assert.Equal(new[] { "TOD", "PAH" }, codes.Select(c => c.Value));
            Assert.Equal("Second class", new Class("2", "Second class").Value);
            Assert.Equal("fulfillmentcode", codes[0].Type);
            Assert.Equal(new FulfillmentCode("TOD"), codes[0]);
            Assert.NotEqual<CodedValue>(new Gender("TOD"), codes[0]);
        }

        /// <summary>
        /// The session keeps the rail shop answers by key; an unknown key gives none.
        /// </summary>
        [Fact]
        public void SessionDataStore_ReturnsTheShopAnswerOfAKey_OrNone()
        {
            var store = new SessionDataStore();
            var first = new RailShopAPIResponseRailAvailRS();
            var second = new RailShopAPIResponseRailAvailRS();
            store.SetRchResponse("a", first);
            store.SetRchResponse("b", second);

            Assert.Same(first, store.GetRchResponse("a"));
            Assert.Null(store.GetRchResponse("unknown"));
        }

        /// <summary>
        /// A round trip with a single fare item, tied to its outward journey, lists that item once
        /// among the outward fares.
        /// </summary>
        [Fact]
        public void RoundTripOffer_ListsItsOnlyFareItemOnceAmongTheOutwardFares()
        {
            var outward = new Journey("J1");
            var item = new FareItem();
            item.Fare.Journey = outward;
            var offer = new RoundTripOffer("O1") { Journeys = new[] { outward }, FareItems = new[] { item } };

            Assert.Equal(new[] { item }, offer.OutwardsFareItems);
        }

        /// <summary>
        /// A passenger without a birth date and without an age counts as an adult of 35; a birth
        /// date gives the age in whole 365-day years.
        /// </summary>
        [Fact]
        public void PassengerAge_DefaultsToAnAdult_OrFollowsTheBirthDate()
        {
            var adult = new Passenger();
            var child = new Passenger();
            child.DateOfBirth.DateValue = DateTime.Now.AddDays(-(365 * 8 + 10));

            Assert.Equal(35u, adult.Age);
            Assert.Equal(8u, child.Age);
        }

        [Fact]
        public void CodeResolver_RefusesAnEmptyCodeAndAnImplementationOfAnotherInterface()
        {
            Assert.Throws<ArgumentNullException>(() => AbstractCodeResolver.Parse(""));
            Assert.Equal("AB.CD", AbstractCodeResolver.Parse(" ab.cd ").ToString());
            Assert.Throws<CodeNotFoundException>(() => CodeResolver.Instance.MustResolve(""));
            Assert.Throws<ArgumentException>(() => CodeResolver.SetImplementation(typeof(string)));
        }
    }
}
