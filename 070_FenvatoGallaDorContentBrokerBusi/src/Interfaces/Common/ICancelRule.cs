namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    public interface ICancelRule
    {
        /// <summary>
        /// RCH 2.11.4.4.1 Literal descriptions of the cancel rule (optional)
        /// </summary>
        object Item { get; set; }

        /// <summary>
        /// RCH 2.11.4.2 Time limit until cancellation can take effect (has to be in future)
        /// </summary>
        string CancelByDate { get; set; }

        /// <summary>
        /// RCH 2.11.4.5 Exact cancellation cost (if any)
        /// </summary>
        decimal Amount { get; set; }

        /// <summary>
        /// Tells whether Amount was given, so a real zero can be told apart from a missing value.
        /// </summary>
        bool AmountSpecified { get; set; }
        
        /// <summary>
        /// RCH 2.11.4.8 If TRUE indicates the there is a negative cost, provided in the Amount element. 
        /// If false, or not present the amount is considered positive.
        /// </summary>
        bool NegativeIndicator { get; set; }

        /// <summary>
        /// RCH 2.11.4.7 Percentage of cancellation cost (if any)
        /// </summary>
        decimal Percent { get; set; }

        /// <summary>
        /// Tells whether Percent was given.
        /// </summary>
        bool PercentSpecified { get; set; }

        /// <summary>
        /// RCH 2.11.4.6 Type of cancel rule (Conditional, NonRefundable, NoShow, Penalty or Refundable)
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// Tells whether Type was given.
        /// </summary>
        bool TypeSpecified { get; set; }

        /// <summary>
        /// RCH 2.11.4.9 ISO Currency
        /// </summary>
        string CurrencyCode { get; set; }

        /// <summary>
        /// Number of decimal places for the amounts.
        /// </summary>
        int DecimalPlaces { get; set; }
    }
}
