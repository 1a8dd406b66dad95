using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Air;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The smart panel's legs per booking: connecting segments of a booking make one leg from the
    /// first segment's origin to the last one's destination.
    /// </summary>
    public class PanelHelperTests
    {
        [Fact]
        public void Two_connecting_segments_make_one_leg_to_the_last_destination()
        {
            var departure = new DateTime(2030, 5, 12, 10, 0, 0);
            var first = new AirSegment(new AirVendor("LH"), 400, new IataLocation("LHR"), new IataLocation("FRA"), "Y", departure, departure.AddHours(2));
            var second = new AirSegment(new AirVendor("LH"), 402, new IataLocation("FRA"), new IataLocation("JFK"), "Y", departure.AddHours(3), departure.AddHours(11), AirSegmentRequestStatus.NormalSell, first);
            var legs = new List<IAirLegModel> { Leg(first), Leg(second) };

            var leg = PanelHelper.CreateAirLegsPerPnr(legs, new ReadOnlyCollection<AirSegment>(new[] { first, second })).Single();

            Assert.Equal("LHR", leg.From);
            Assert.Equal("JFK", leg.To);
            Assert.Equal("JFK", leg.ToLocation.Code);
        }

        private static IAirLegModel Leg(AirSegment segment)
        {
            // The leg's constructor reads the terminal's connection, so the leg is made without it.
            var leg = (AirLegModel)FormatterServices.GetUninitializedObject(typeof(AirLegModel));
            leg.FromLocation = segment.Origin;
            leg.ToLocation = segment.Destination;
            leg.DepartureDate = segment.StartDateTime;
            return leg;
        }
    }
}
