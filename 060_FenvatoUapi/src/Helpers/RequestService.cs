/*
 * Sends five hotel requests (availability search, details, keywords, media links, rules) through
 * one shared IClientHelper. Each method only chooses the generated client, request and response
 * types and hands CallAsync a constructor lambda, so building the client and making the call are
 * left to the helper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Helpers;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;

namespace Fenvato.Uapi.Helpers
{
    [ExcludeFromCodeCoverage]
    public class RequestService : IRequestService
    {
        /// <summary>
        /// Set once in the constructor and shared by every request method; the class keeps no other
        /// state.
        /// </summary>
        private readonly IClientHelper clientHelper;

        public RequestService(IClientHelper clientHelper)
        {
            Guard.ArgumentNull(clientHelper, nameof(clientHelper));

            this.clientHelper = clientHelper;
        }

        /// <summary>
        /// Unlike the other methods, this one returns BaseHotelSearchRsp rather than a response
        /// type named after its request.
        /// </summary>
        public async Task<BaseHotelSearchRsp> HotelSearchAvailabilityRequestAsync(CancellationToken cancellationToken,
            HotelSearchAvailabilityReq request)
        {
            // The cancellation token comes first in this class's signatures but is passed last to
            // CallAsync; keep that order when adding methods.
            return await clientHelper.CallAsync<HotelSearchServicePortTypeClient, HotelSearchAvailabilityReq,
                BaseHotelSearchRsp>(
                (binding, ep) => new HotelSearchServicePortTypeClient(binding, ep),
                request, cancellationToken);
        }

        public async Task<HotelDetailsRsp> HotelDetailsRequestAsync(
            CancellationToken cancellationToken,
            HotelDetailsReq request)
        {
            // The lambda takes the binding and endpoint from the helper, so this class never
            // chooses where the request goes.
            return await clientHelper.CallAsync<HotelDetailsServicePortTypeClient,
                    HotelDetailsReq,
                    HotelDetailsRsp>(
                (binding, ep) => new HotelDetailsServicePortTypeClient(binding, ep),
                request,
                cancellationToken);
        }

        public async Task<HotelKeywordRsp> HotelKeywordRequestAsync(
            CancellationToken cancellationToken,
            HotelKeywordReq request)
        {
            return await clientHelper.CallAsync<HotelKeywordsServicePortTypeClient,
                    HotelKeywordReq,
                    HotelKeywordRsp>(
                (binding, ep) => new HotelKeywordsServicePortTypeClient(binding, ep),
                request,
                cancellationToken);
        }

        public async Task<HotelMediaLinksRsp> HotelMediaLinksRequestAsync(
            CancellationToken cancellationToken,
            HotelMediaLinksReq request)
        {
            return await clientHelper.CallAsync<HotelMediaLinksServicePortTypeClient,
                HotelMediaLinksReq,
                HotelMediaLinksRsp>(
                (binding, ep) => new HotelMediaLinksServicePortTypeClient(binding, ep),
                request,
                cancellationToken);
        }

        /// <summary>
        /// A new operation follows the same shape: its client type, request and response types, and
        /// a lambda taking binding and endpoint.
        /// </summary>
        public async Task<HotelRulesRsp> HotelRulesRequestAsync(
            CancellationToken cancellationToken,
            HotelRulesReq request)
        {
            return await clientHelper.CallAsync<HotelRulesServicePortTypeClient,
                    HotelRulesReq,
                    HotelRulesRsp>(
                (binding, ep) => new HotelRulesServicePortTypeClient(binding, ep),
                request,
                cancellationToken);
        }
    }
}
