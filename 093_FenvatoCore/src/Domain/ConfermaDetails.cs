using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    public class ConfermaDetails : IConfermaDetails
    {
        public ConfermaType ConfermaType { get; set; }

        /// <summary>
        /// City Ledger Number
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// Hotel Email
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Traveler Email address
        /// </summary>
        public string TravelerEmailAddress { get; set; }

        /// <summary>
        /// Payment Type: -1 = Payment Not Required, 1 = Payment Required
        /// </summary>
        public string PaymentType { get; set; }

        /// <summary>
        /// Pricing Type: 0 = Actual Rate, 1 = Break Even Rate, 2 = Capped Rate
        /// </summary>
        public string PricingType { get; set; }

        /// <summary>
        /// Total Rate Amount
        /// </summary>
        public string TotalRateAmount { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Decimal Position for Total Rate Amount
        /// </summary>
        public int DecimalPosition { get; set; }

        /// <summary>
        /// RateAmount
        /// </summary>
        public string RateAmount { get; set; }

        public string HotelFaxNumber { get; set; }

        /// <summary>
        /// PaymentLimitAmount: Payment Limit Amount is the maximum allowable charge for ALL guests for ALL rooms.
        /// If the charges exceed the limit and no alternative payment guarantee is provided, the property will bill to the City Ledger and NOT collect payment at check-out.
        /// </summary>
        public decimal PaymentLimitAmount { get; set; }

        /// <summary>
        /// Null unless the caller sets it; there is no constructor to initialise it.
        /// </summary>
        public List<string> PaymentInstructions { get; set; }

        /// <summary>
        /// Payment Instructions: Free Form Text
        /// Hotelier wants to describe accepted forms of payment in addition to Airplus numberGuests
        /// For Example: "getting a different payment method
        /// </summary>
        public string PaymentInstructionFreeFormText { get; set; }

        /// <summary>
        /// SmartPoint Only
        /// </summary>
        public string DeploymentId { get; set; }

        public bool IsSendFaxActive { get; set; }

        public bool ManualInput { get; set; }
    }
}
