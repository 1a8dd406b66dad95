namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of application of the fee.
    /// </summary>
    public enum FeeApplicationType
    {
        /// <summary>
        /// PerOneWay is 0 and is the default for an unset application; the baggage weight members
        /// come last.
        /// </summary>
        PerOneWay,

        PerRoundTrip,
        
        PerItem,

        PerTravel,

        PerTicket,
        
        //// Baggage Application Types.

        /// <summary>
        /// Used to designate a fee for five kilogram (5 KG) increments of baggage.
        /// </summary>
        Per5KG,

        /// <summary>
        /// Used to designate a fee for one kilogram (1 KG) increments of baggage.
        /// </summary>
        Per1KG
    }
}
