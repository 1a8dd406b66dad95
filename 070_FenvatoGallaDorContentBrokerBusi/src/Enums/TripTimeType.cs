namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    /// <summary>
    /// Type of time constraint for the trip:
    /// DepartureDateTime -- Trip departure time
    /// ArrivalDateTime -- Trip arrival time
    /// </summary>
    public enum TripTimeType
    {
        /// <summary>
        /// Default value; Trip sets it explicitly too.
        /// </summary>
        DepartureDateTime,

        ArrivalDateTime
    }
}
