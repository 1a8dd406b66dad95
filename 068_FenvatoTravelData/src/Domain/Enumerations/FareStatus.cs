namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Status returned when an air price is requested.
    /// </summary>
    public enum FareStatus
    {
        /// <summary>
        /// ReadyToTicket is 0, so an unset status reads as ReadyToTicket.
        /// </summary>
        ReadyToTicket,

        UnableToTicket,
        
        Reprice,
        
        Ticketed,
        
        Unable
    }
}
