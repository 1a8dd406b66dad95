namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// FeeApplicationType 
    /// </summary>
    public enum FeeApplicationType
    {
        /// <summary>
        /// The per one way.
        /// </summary>
        PerOneWay,
        /// <summary>
        /// The per round trip.
        /// </summary>
        PerRoundTrip,
        /// <summary>
        /// The per item.
        /// </summary>
        PerItem,
        /// <summary>
        /// The per travel.
        /// </summary>
        PerTravel,
        /// <summary>
        /// The per ticket.
        /// </summary>
        PerTicket,
        /// <summary>
        /// The per 5KG.
        /// </summary>
        Per5KG,
        /// <summary>
        /// The per 1KG.
        /// </summary>
        Per1KG
    }
}
