namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Represents source of the optional service.
    /// </summary>
    public enum OptionalServiceSourceType
    {
        /// <summary>
        /// Multi-Connector Environment.
        /// </summary>
        MCE,

        /// <summary>
        /// Automated communication and communication.
        /// </summary>
        ACH,

        /// <summary>
        /// The airline (an optional service the carrier itself offers).
        /// </summary>
        AIR
    }
}
