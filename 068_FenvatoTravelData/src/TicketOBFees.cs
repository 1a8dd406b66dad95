using System.Collections.Generic;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an Optional Services Fee that a carrier has Optional Services pertaining to payment, commission, and refunds.
    /// </summary>
    public sealed class TicketOBFees
    {
        /// <summary>
        /// Empty constructor to initialize internal collections.
        /// </summary>
        public TicketOBFees()
        {
            // OBFeeTaxes starts as an empty list, so code can add taxes without a null check.
            // Because the setter is public, a later assignment can still put null here.
            OBFeeTaxes = new List<TicketOBFeesTax>();
        }

        /// <summary>
        /// True if the carrier collects the fees offered in Optional Services.
        /// </summary>
        public bool CollectIndicator { get; set; }

        /// <summary>
        /// True if the carrier exempts a fee offered in Optional Services.
        /// </summary>
        public bool ExemptIndicator { get; set; }

        /// <summary>
        /// Contains data on the currency which was included in the fee.
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Contains the Currency Decimals value of the fee amount.
        /// </summary>
        public int NumberOfDecimals { get; set; }

        /// <summary>
        /// Contains the name of the fee.
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        /// Contains the full fee name.
        /// </summary>
        public string SubCode { get; set; }

        /// <summary>
        /// Contains the total fee amount.
        /// </summary>
        public double Amount { get; set; }

        /// <summary>
        /// This is True whenever the carrier can pay a commission on the OB fee.
        /// </summary>
        public bool CommissionIndicator { get; set; }

        /// <summary>
        /// This is True whenever the OB fee can be shared with other carriers when tickets are
        ///  involved (interlining).
        /// </summary>
        public bool InterlineIndicator { get; set; }

        /// <summary>
        /// This is True whenever the OB fee is refundable.
        /// </summary>
        public bool RefundIndicator { get; set; }

        /// <summary>
        /// Tax contained within the OB fee.
        /// </summary>
        public List<TicketOBFeesTax> OBFeeTaxes { get; set; }
    }
}
