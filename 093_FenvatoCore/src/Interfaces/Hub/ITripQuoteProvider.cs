/*
 * Maintains trip quote entries. Hotel rates are added asynchronously with their search parameters,
 * yielding success or an error message. Entries can be listed, optionally in lightweight form, or
 * removed in bulk, and TripQuoteChanged signals changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface ITripQuoteProvider : IProvider
    {
        event TripQuoteChangedEvent TripQuoteChanged;

        void Initialize();

        Task<IAddingToTripQuoteResult> AddToTripQuote(
            ISearchParameters searchParameters,
            IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo);

        IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false);

        void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes);
    }
}
