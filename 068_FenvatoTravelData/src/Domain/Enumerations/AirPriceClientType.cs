namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Client type for an air price request.
    /// </summary>
    /// <remarks>
    /// Used in the AirPrice* classes to determine whether or not the BookingCode field should be populated.
    /// </remarks>
    public enum AirPriceClientType
    {
        /// <summary>
        /// None is 0, so an unset client type defaults to None.
        /// </summary>
        None,
        FareFamilyDisplay,
        FareQuote,
        Ancillary
    }
}
