/*
 * Asynchronous rate client: two batch calls return rates keyed by hotel, and a third loads more
 * rates for one hotel from given rate references.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Clients
{
    public interface IHadsClient
    {
        /// <summary>
        /// Keys match by the implementing type's Equals and GetHashCode, since IHotelIdentifier
        /// declares neither.
        /// </summary>
        Task<Dictionary<IHotelIdentifier, RateList>> GetHotelRatesFastAsync(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token);
        Task<Dictionary<IHotelIdentifier, RateList>> GetHotelRatesAsync(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token);
        Task<RateList> GetMoreHotelRatesAsync(IHotelIdentifier hotelIdentifier, List<RateReference> rateReferences, ISearchParameters searchParameters, CancellationToken token);
    }
}
