/*
 * Declares builders that turn air legs and passengers into command strings, one method for each
 * kind of entry. CreateRequestedEntry takes a CrypticEntryType to pick the kind. Air availability
 * is built from a single leg, and low-fare shopping takes a flag telling whether the itinerary is
 * already booked.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Core.Interfaces
{
    public interface IApolloEntriesService
    {
        string CreateRequestedEntry(CrypticEntryType typeRequested, IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateAirAvailabilityEntry(IAirLegModel airLeg, IList<IBasePassengerModel> passengers);
        string CreateLowFareShopEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers, bool isBookedItinerary);
        string CreateLowFareShopWithItineraryEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateQuoteAndStoreEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateBestBuyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateQuoteOnlyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
    }
}
