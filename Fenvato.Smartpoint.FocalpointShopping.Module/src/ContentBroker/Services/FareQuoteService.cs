namespace Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Services
{
    using Fenvato.Smartpanel.Enumerations;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Texts of the content broker's fare quotes as the shopping screens show them.
    /// </summary>
    public class FareQuoteService
    {
        private static readonly FareQuoteService FareQuoteServiceInstance = new FareQuoteService();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static FareQuoteService Instance => FareQuoteServiceInstance;

        /// <summary>
        /// The flexibility of a fare component's fare category, the code the rail search sends as
        /// "N.FLE": 1 exchangeable and refundable, 2 exchangeable, 3 neither; the description of
        /// that <see cref="FlexibilityType"/>. Any other category gives an empty string.
        /// </summary>
        public string GetFlexibilityDescription(string fareCategory)
        {
            switch (fareCategory?.Trim())
            {
                case "1":
                    return FlexibilityType.ExchangeableAndRefundable.ToDescription();
                case "2":
                    return FlexibilityType.Exchangeable.ToDescription();
                case "3":
                    return FlexibilityType.NotExchangeableAndNotRefundable.ToDescription();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The description of a segment's class of service (its localized enumeration text); a
        /// segment without one gives an empty string.
        /// </summary>
        public string GetClassOfServiceDescription(ClassOfService? classOfService)
        {
            return classOfService.HasValue ? classOfService.Value.ToDescription() : string.Empty;
        }
    }
}
