/*
 * Contract that combines building and sending a request. Callers pass domain inputs and a
 * cancellation token and receive the unparsed RestSharp response task.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces
{
    public interface IHcpApiRequestService
    {
        Task<IRestResponse> GetHotelDetails(ICollection<IHotelIdentifier> hotelIdentifiers,
            CancellationToken cancellationToken);

        Task<IRestResponse> SearchHotelsByCoordinateAsync(ISearchParameters searchParameters, CancellationToken cancellationToken);
    }
}
