namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Available message types.
    /// </summary>
    public enum MerchandisingMessageType
    {
        /// <summary>
        /// MarketingAgent is 0 and is the default for an unset message type.
        /// </summary>
        MarketingAgent,

        MarketingConsumer,

        Strapline,

        Upsell
    }
}
