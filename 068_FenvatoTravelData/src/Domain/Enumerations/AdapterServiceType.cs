namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Adapter service types.
    /// </summary>
    public enum AdapterServiceType
    {
        /// <summary>
        /// Air book adapter service
        /// </summary>
        AirBookAPIService,

        /// <summary>
        /// Air book modify adapter service.
        /// </summary>
        AirBookModifyAPIService,

        /// <summary>
        /// Air cancel adapter service.
        /// </summary>
        AirCancelAPIService,

        /// <summary>
        /// Air loyalty account adapter service.
        /// </summary>
        AirLoyaltyAccountAPIService,

        /// <summary>
        /// Air pre-pay adapter service.
        /// </summary>
        AirPrePayAPIService,

        /// <summary>
        /// Air price adapter service.
        /// </summary>
        AirPriceAPIService,

        /// <summary>
        /// Air retrieve adapter service.
        /// </summary>
        AirRetrieveAPIService,

        /// <summary>
        /// Air seat map adapter service.
        /// </summary>
        AirSeatMapAPIService,

        /// <summary>
        /// Air shop adapter service.
        /// </summary>
        AirShopAPIService,

        /// <summary>
        /// Air shop async adapter service.
        /// </summary>
        AirShopAsyncAPIService
    }
}
