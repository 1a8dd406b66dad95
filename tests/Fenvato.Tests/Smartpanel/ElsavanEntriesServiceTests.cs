using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpanel.Core.Services;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpanel.Models.Air;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The smart panel's Elsavan entries: an availability entry marks with "#" the airport whose
    /// nearby airports the search is to take in as well.
    /// </summary>
    public class ElsavanEntriesServiceTests
    {
        [Fact]
        public void An_origin_expanded_to_all_airports_is_marked_in_the_availability_entry()
        {
            // The leg's constructor reads the terminal's connection, so the leg is made without it.
            var leg = (AirLegModel)FormatterServices.GetUninitializedObject(typeof(AirLegModel));
            leg.AirAvailabilityModifiers = new AirAvailabilityModifiersModel();
            leg.SelectedTimeOfDayValue = "ANY";
            leg.From = "LHR";
            leg.To = "JFK";
            leg.DepartureDate = new DateTime(2030, 5, 12);
            leg.ExpandToAllAirportFromOrigin = "Y";

            var entry = new ElsavanEntriesService(null).CreateAirAvailabilityEntry(leg, new List<IBasePassengerModel>());

            Assert.StartsWith("A12MAYLHR#JFK", entry);
        }
    }
}
