namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Option to control the policy of returned fares in an airfare search.
    /// </summary>
    /// <remarks>
    /// Reference implementations: 1Go Branded.
    /// </remarks>
    public enum FareIndicatorType
    {
        /// <summary>
        /// AgencyPrivateFaresOnly is 0, so an unset indicator reads as that rather than AllFares.
        /// </summary>
        AgencyPrivateFaresOnly,

        AirlinePrivateFaresOnly,

        NetFaresOnly,

        PrivateFaresOnly,

        PublicAndPrivateFares,

        PublicFaresOnly,

        AllFares
    }
}
