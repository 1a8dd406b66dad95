using Fenvato.AdvertisementClient.AdDataService;

namespace Fenvato.AdvertisementClient
{
    /// <summary>
    /// What one ad service call gave back: the ads and the call's error code, error text and
    /// tracking id.
    /// </summary>
    public class AdvertisementServiceResponseWrapper
    {
        public AdvertisementServiceResponseWrapper(AdServiceRsp response, string errorCode, string errorResponse, string trackingId)
        {
            Response = response;
            ErrorCode = errorCode;
            ErrorResponse = errorResponse;
            TrackingId = trackingId;
        }

        public AdServiceRsp Response { get; }

        public string ErrorCode { get; }

        public string ErrorResponse { get; }

        public string TrackingId { get; }
    }
}
