/*
 * Declares one asynchronous send per hotel request type. Each takes the cancellation token first
 * and the request second, and completes with the matching response type.
 */
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Sends each kind of hotel service request and returns its response.
    /// </summary>
    public interface IRequestService
    {
        /// <summary>
        /// This is the only call whose response is a base type, which
        /// IUniversalApiResponseBuilder.BaseHotelSearchRspToInfo reads.
        /// </summary>
        Task<BaseHotelSearchRsp> HotelSearchAvailabilityRequestAsync(CancellationToken cancellationToken, HotelSearchAvailabilityReq request);

        Task<HotelDetailsRsp> HotelDetailsRequestAsync(CancellationToken cancellationToken, HotelDetailsReq request);

        Task<HotelKeywordRsp> HotelKeywordRequestAsync(CancellationToken cancellationToken, HotelKeywordReq request);

        Task<HotelMediaLinksRsp> HotelMediaLinksRequestAsync(CancellationToken cancellationToken, HotelMediaLinksReq request);

        Task<HotelRulesRsp> HotelRulesRequestAsync(CancellationToken cancellationToken, HotelRulesReq request);
    }
}
