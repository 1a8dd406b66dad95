/*
 * Single entry point for the two hotel API calls. Each method asks the request builder for a JSON
 * body and passes it to the communicator along with the caller's cancellation token. The raw
 * response task comes back unchanged, and response mapping is left to the caller.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Services
{
    public class HcpApiRequestService : IHcpApiRequestService
    {
        private readonly IHcpApiCommunicator communicator;
        private readonly ILoggingService loggingService;
        private readonly IHcpApiRequestBuilder requestBuilder;

        public HcpApiRequestService(ILoggingService loggingService, IHcpApiCommunicator communicator,
            IHcpApiRequestBuilder requestBuilder)
        {
            this.loggingService = loggingService;
            this.communicator = communicator;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// This method is not async, so an exception while building the body is thrown straight to
        /// the caller instead of coming back as a faulted task.
        /// </summary>
        public Task<IRestResponse> SearchHotelsByCoordinateAsync(ISearchParameters searchParameters, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();

            string body = requestBuilder.GetSearchHotelsByCoordinateRequest(searchParameters);
            return communicator.SendSearchHotelsByCoordinateRequestAsync(body, cancellationToken);
        }

        /// <summary>
        /// Same flow as the geo search. The builder produces the body, and the communicator's task
        /// is returned as is.
        /// </summary>
        public Task<IRestResponse> GetHotelDetails(ICollection<IHotelIdentifier> hotelIdentifiers, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();

            string body = requestBuilder.GetHotelDetailsRequest(hotelIdentifiers);
            return communicator.SendHotelDetailsRequestAsync(body, cancellationToken);
        }
    }
}
