/*
 * Tests the content broker proxy's vendor specific data request and the flexibility names of rail
 * fare categories. The first test puts a rail search entry into CoreHelper's general storage,
 * builds the request from a parameter dictionary through ServiceParser.Instance.CreateVSDRequest,
 * and removes the entry in a finally block. The second test compares FareQuoteService's
 * flexibility descriptions with the shopping broker's enum description.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Fenvato.ContentBrokerProxy.Services;
using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Services;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Models;
using Xunit;
using EnterpriseResources = Fenvato.Smartpoint.Enterprise.Properties.NonLocalizableResources;
using ShoppingFlexibilityType = Fenvato.TravelData.ShoppingBroker.Models.Rail.FlexibilityType;

namespace Fenvato.Tests.ContentBroker
{
    /// <summary>
    /// The content broker proxy (052) builds the vendor specific data request of the booking
    /// assistant from the booking's parameters.
    /// </summary>
    public class ContentBrokerProxyTests
    {
        [Fact]
        public void Vendor_data_request_after_a_rail_search_carries_the_passengers_and_their_discount_cards()
        {
            // The enterprise plug-in keeps the rail search entry here until the next fare search.
            string railSearchKey = EnterpriseResources.RAIL_SEARCH_COMMAND_EXECUTED;
            // General storage belongs to the shared CoreHelper.Instance, so the entry is removed
            // in the finally block even when an assertion fails; otherwise later tests would see
            // it.
            CoreHelper.Instance.StoreValueInGeneralStorage(railSearchKey, "RSLONMAN10MAY");
            try
            {
                // Passenger number 2 with type CNN; the cards attached to it are expected under
                // PaxNumber 2.
                var child = new RailLoyaltyPassenger("PASSENGER 2", 2, "CNN");
                // A reference number of "#" is expected to come out as an empty or missing
                // Reference (see the discount card check).
                child.SelectedCards.DiscountCard.Add(new DiscountLoyaltyCardModel { DiscountCode = "FAM", ReferenceNumber = "#" });
                child.SelectedCards.LoyaltyCard.Add(new DiscountLoyaltyCardModel { DiscountCode = "LOY", ReferenceNumber = "123456" });
                // GrandTotal is a double: 85.5 is expected to appear as the family's TotalAmount
                // "85.5".
                var parameters = new Dictionary<string, object>
                {
                    { "Carrier", "2C" },
                    { "ContentType", "RAIL" },
                    { "PCC", "7A1B" },
                    { "GrandTotal", 85.5 },
                    { "Currency", "GBP" },
                    {
                        "Passengers", new ReadOnlyCollection<Person>(new List<Person>
                        {
                            new Person(PassengerType.Adult) { PassengerNumber = 1 },
                            new Person(PassengerType.Child) { PassengerNumber = 2, SpecificPassengerTypeCode = "CNN" }
                        })
                    },
                    { "DISCOUNTCARDS", new List<RailLoyaltyPassengerByVendor> { new RailLoyaltyPassengerByVendor { PassengerList = new List<RailLoyaltyPassenger> { child } } } }
                };

                XElement request = ServiceParser.Instance.CreateVSDRequest(parameters);

                Assert.Equal("VendorSpecificData", request.Name.LocalName);
                // No parameter names a provider; RCH is the value expected for this RAIL content
                // request.
                Assert.Equal("RCH", (string)request.Element("Provider"));
                Assert.Equal("7A1B", (string)request.Element("AuthorizationInfo").Element("PCC"));
                XElement family = Assert.Single(request.Element("FamilyAry").Elements());
                Assert.Equal("85.5", (string)family.Element("TotalAmount"));
                Assert.Equal(new[] { "1", "2" }, request.Element("Passengers").Elements().Select(p => (string)p.Element("PassengerNumber")));
                // The CNN child is expected to get Age "8" even though no parameter sets an age.
                Assert.Equal("8", (string)request.Element("Passengers").Elements().Last().Element("Age"));

                XElement cards = request.Element("DiscountCardsAry");
                XElement discount = Assert.Single(cards.Element("DiscountCardAry").Elements());
                // The ?? turns a missing element into an empty string, so the check passes whether
                // Reference is absent or empty.
                Assert.Equal(new[] { "2", "FAM", string.Empty }, new[] { "PaxNumber", "Code", "Reference" }.Select(n => (string)discount.Element(n) ?? string.Empty));
                XElement loyalty = Assert.Single(cards.Element("LoyaltyCardAry").Elements());
                Assert.Equal("123456", (string)loyalty.Element("Reference"));
                // No corporate cards were given: the array element must still be present, but with
                // no children.
                Assert.Empty(cards.Element("CorporateCardAry").Elements());
            }
            finally
            {
                CoreHelper.Instance.RemoveGeneralStorageFor(railSearchKey);
            }
        }

        /// <summary>
        /// A mixed rail family names each segment's flexibility by its fare category: 1 is
        /// exchangeable and refundable, 2 exchangeable only.
        /// </summary>
        [Fact]
        public void Flexibility_of_a_fare_category_names_the_fully_and_the_semi_flexible_fares()
        {
            // Category "1" is exchangeable and refundable, "2" exchangeable only.
            Assert.Equal("FULLY FLEX", FareQuoteService.Instance.GetFlexibilityDescription("1"));
            Assert.Equal("SEMI FLEX", FareQuoteService.Instance.GetFlexibilityDescription("2"));
            // The shopping broker's enum must name ExchangeableAndRefundable with the same text
            // that category "1" gives.
            Assert.Equal("FULLY FLEX", ShoppingFlexibilityType.ExchangeableAndRefundable.GetDescription());
        }
    }
}
