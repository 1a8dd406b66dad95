namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of service provided.
    /// </summary>
    public enum ServiceType
    {
        /// <summary>
        /// Flight is 0 and is the default for an unset service type.
        /// </summary>
        Flight,

        Ticket,

        /// <summary>
        /// Not implemented.
        /// </summary>
        Merchandise
    }
}
