using System.Collections.ObjectModel;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Interface for searching fares of an itinerary.
    /// </summary>
    public interface IItineraryFaresSearch
    {
        /// <summary>
        /// Gets the best price for a booked itinerary.
        /// </summary>
        /// <param name="searchCriteria">Value of the airfare search criteria.</param>
        /// <param name="segments">Value of the booked air segments.</param>
        /// <param name="preferredClass">Value of the preferred class of service.</param>
        /// <returns>The airfare quote.</returns>
        AirfareQuote GetBestPriceForBookedItinerary(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass);

        /// <summary>
        /// Gets a fare quote based on an itinerary.
        /// </summary>
        /// <param name="searchCriteria">Value of the airfare search criteria.</param>
        /// <param name="segments">Value of the air segments of the itinerary.</param>
        /// <param name="preferredClass">Value of the preferred class of service.</param>
        /// <returns>The airfare quote.</returns>
        AirfareQuote GetFareQuoteBasedOnItinerary(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass);
    }
}
