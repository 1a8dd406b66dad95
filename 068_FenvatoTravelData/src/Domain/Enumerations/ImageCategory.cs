namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Available image types.
    /// </summary>
    public enum ImageCategory
    {
        /// <summary>
        /// Agent is 0, so an unset category reads as Agent.
        /// </summary>
        Agent,

        Carrier,

        Consumer,

        Marketing,

        Upsell
    }
}
