/*
 * Checks members that the enterprise models compute from their data. A carrier's enabled actions
 * are read from a dictionary of numbered flags. A token's licence key comes from its claims. A
 * reported booking's rail status and host name come from its segments and GDS code.
 */
using System.Collections.Generic;
using Fenvato.Authorization.Core;
using Fenvato.Authorization.Core.Model;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The enterprise local models (131): a carrier's vendor actions, the licence key of an
    /// authorization token, a reported booking's rail and host reading.
    /// </summary>
    public class LocalModelsTests
    {
        [Fact]
        public void Carrier_actions_are_read_from_the_vendor_action_numbers()
        {
            // Every action flag is read from this one dictionary of action numbers. Only numbers
            // 1, 2 and 9 are true.
            var carrier = new NonHostCarrierModel
            {
                CarrierProperties = new Dictionary<string, bool> { { "1", true }, { "2", true }, { "3", false }, { "9", true } }
            };

            Assert.True(carrier.IsModifyEnabled());
            Assert.True(carrier.IsVoidEnabled());
            Assert.False(carrier.IsRefundEnabled());
            Assert.True(carrier.IsPurchaseCardsEnabled());
            Assert.False(carrier.IsSplitEnabled());
        }

        [Fact]
        public void The_licence_key_is_the_licence_key_claim_of_the_token()
        {
            var token = new AuthorizationToken
            {
                Claims = new List<Claim>
                {
                    new Claim { Type = ClaimType.AuthorizedProduct, Value = "RAIL" },
                    new Claim { Type = ClaimType.LicenseKey, Value = "LK-0042" }
                }
            };

            // The claim is found by its type, and the product claim alongside it is ignored.
            Assert.Equal("LK-0042", token.LicenseKey);
            // A token with no licence-key claim gives null rather than throwing.
            Assert.Null(new AuthorizationToken { Claims = new List<Claim>() }.LicenseKey);
        }

        [Fact]
        public void A_booking_is_a_rail_booking_only_when_every_segment_has_a_rail_vendor()
        {
            var booking = new ReportingBookingModel
            {
                GDSCode = 1,
                BookingSegments = new List<BookingSegmentsModel> { new BookingSegmentsModel { RailVendorCode = "2C" } }
            };
            Assert.True(booking.IsRailBooking);
            Assert.Equal("Elsavan", booking.GDSCodeValue);

            // One segment with an empty rail vendor code makes the whole booking non-rail.
            booking.BookingSegments.Add(new BookingSegmentsModel { RailVendorCode = string.Empty });
            // A GDS code with no known host gives an empty string rather than throwing.
            booking.GDSCode = 42;
            Assert.False(booking.IsRailBooking);
            Assert.Equal(string.Empty, booking.GDSCodeValue);
        }
    }
}
