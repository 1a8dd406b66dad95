/*
 * Asynchronous hotel content client: one call loads details for the given identifiers, and the
 * other searches by coordinate using the search parameters.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Clients
{
    public interface IHcpApiClient
    {
        Task<List<HotelInfo>> GetHotelDetails(List<IHotelIdentifier> hotelIdentifiers, CancellationToken cancellationToken);
        Task<List<HotelInfo>> SearchByCoordinate(ISearchParameters searchParameters, CancellationToken cancellationToken);
    }
}
