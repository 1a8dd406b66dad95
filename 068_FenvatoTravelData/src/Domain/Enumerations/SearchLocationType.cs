namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of the search location.
    /// </summary>
    public enum SearchLocationType
    {
        /// <summary>
        /// Airport is 0, so an unset search location type reads as Airport.
        /// </summary>
        Airport,
        
        City,
        
        CityOrAirport,
        
        Rail
    }
}
