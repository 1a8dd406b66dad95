/*
 * Contract for sending prebuilt JSON bodies to the hotel API. Each method returns the raw
 * RestSharp response task without parsing it.
 */
using RestSharp;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces
{
    public interface IHcpApiCommunicator
    {
        Task<IRestResponse> SendHotelDetailsRequestAsync(string requestBody, CancellationToken cancellationToken);
        Task<IRestResponse> SendSearchHotelsByCoordinateRequestAsync(string requestBody,
            CancellationToken cancellationToken);
    }
}
