namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Types of ancillary.
    /// </summary>
    public enum AncillaryType
    {
        /// <summary>
        /// Seat is 0, so an unset ancillary type reads as Seat.
        /// </summary>
        Seat,

        Other
    }
}
