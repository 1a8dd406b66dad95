/*
 * Declares the Elsavan counterpart of the Apollo entry builders with matching signatures. Callers
 * that get either service from ICrypticfactory can therefore build the same kinds of entry.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Core.Interfaces
{
    /// <summary>
    /// Same set of entry builders as the Apollo service, producing commands for Elsavan instead.
    /// </summary>
    public interface IElsavanEntriesService
    {
        /// <summary>
        /// The CrypticEntryType argument picks which kind of entry is built from the legs and
        /// passengers.
        /// </summary>
        string CreateRequestedEntry(CrypticEntryType typeRequested, IList<IAirLegModel> airLegs,
                                           IList<IBasePassengerModel> passengers);

        /// <summary>
        /// Unlike the other builders, which take the whole list of legs, this one takes a single
        /// leg.
        /// </summary>
        string CreateAirAvailabilityEntry(IAirLegModel airLeg, IList<IBasePassengerModel> passengers);
        string CreateLowFareShopEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers,
                                             bool isBookedItinerary);

        string CreateLowFareShopWithItineraryEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateQuoteOnlyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateQuoteAndStoreEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
        string CreateBestBuyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);
    }
}
