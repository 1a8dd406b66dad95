/*
 * Loads details for a batch of hotels asynchronously for one set of search parameters and exposes
 * DetailsLoadProgressChangedEvent for load progress. It also fetches one hotel's media list
 * separately, and both calls take a CancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.HotelDetails;
using Fenvato.Core.Events;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelDetailsProvider : IProvider
    {
        event ProgressChangedEvent DetailsLoadProgressChangedEvent;

        Task<HotelDetailsResult> GetHotelDetails(
            IEnumerable<IHotelIdentifier> hotelIdentifiers,
            ISearchParameters searchParameters,
            CancellationToken token);

        Task<List<MediaInfo>> GetImages(IHotelIdentifier hotel, CancellationToken token);
    }
}
