/*
 * Turns a hotel details response into a HotelDetailsInfo. The injected response builder supplies
 * the hotel and its rates, while the next-page reference and trace id are copied straight from the
 * response. A null response still yields an object, with null NextReference and TraceId.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;

namespace Fenvato.Uapi.Helpers
{
    public class HotelDetailsMapper : IHotelDetailsMapper
    {
        private readonly IUniversalApiResponseBuilder responseBuilder;

        public HotelDetailsMapper(IUniversalApiResponseBuilder responseBuilder)
        {
            this.responseBuilder = responseBuilder;
        }

        public HotelDetailsInfo ResponseToHotelDetails(HotelDetailsRsp response, ISearchParameters searchParameters)
        {
            HotelInfo             hotelInfo             = responseBuilder.HotelDetailsRspToInfo(response, searchParameters);
            NextResultReferenceInfo nextReferenceInfo = NextResultReferenceToInfo(response?.NextResultReference);

            return new HotelDetailsInfo { HotelInfo = hotelInfo, NextReference = nextReferenceInfo, TraceId = response?.TraceId };
        }

        /// <summary>
        /// Returns null when the response carries no next-page reference, which later means no
        /// token for further rates is attached to the page.
        /// </summary>
        private static NextResultReferenceInfo NextResultReferenceToInfo(NextResultReference nextResultReference)
        {
            if (nextResultReference != null)
            {
                return new NextResultReferenceInfo { ProviderCode = nextResultReference.ProviderCode, Value = nextResultReference.Value };
            }
            return null;
        }
    }
}
