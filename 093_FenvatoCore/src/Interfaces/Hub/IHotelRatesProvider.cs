/*
 * Loads rates asynchronously into dictionaries of HotelInfo keyed by hotel identifier, either for
 * a batch of hotels under one set of search parameters or, through GetMoreHotelRates, for a single
 * hotel together with a list of RateReference entries. A progress event accompanies loading, and
 * each call accepts a CancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelRatesProvider : IProvider
    {
        event ProgressChangedEvent RateLoadProgressChanged;

        Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRatesFast(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters,
            CancellationToken token);

        Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRates(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters,
            CancellationToken token);

        Task<IDictionary<IHotelIdentifier, HotelInfo>> GetMoreHotelRates(
            IHotelIdentifier hotelIdentifier,
            ISearchParameters searchParameters,
            List<RateReference> rateReferences,
            CancellationToken token);
    }
}
