namespace Fenvato.TravelData.Domain.Common
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Helpers;

    /// <summary>
    /// GrandFeeTotal 
    /// </summary>
    [Serializable]
    public class GrandFeeTotal
    {
        /// <summary>
        /// SubTotal
        /// </summary>
        /// <value>SubTotal</value>
        public double SubTotal { get; internal set; }

        /// <summary>
        /// Total
        /// </summary>
        /// <value>Total</value>
        public double Total { get; internal set; }

        /// <summary>
        /// FeeTotal
        /// </summary>
        /// <value>FeeTotal</value>
        public double FeeTotal { get; internal set; }

        /// <summary>
        /// Gets the currency code.
        /// </summary>
        /// <value>The currency code.</value>
        public string CurrencyCode { get; internal set; }

        /// <summary>
        /// The carrier responsible for the fee. 
        /// </summary>
        /// <value>CarrierCode</value>
        public string CarrierCode { get; internal set; }

        /// <summary>
        /// The decimal points to which the systems rounds off the original fare.  
        /// </summary>
        /// <value>DecimalPlaces</value>
        public int DecimalPlaces { get; internal set; }

        ///// <summary>
        ///// Ticketing fee amount is included in this total.
        ///// </summary>
        ///// <value>
        ///// True indicates included. This is the key to using this
        ///// value to calculate totals.If IselectedPaymentMethodSurchargeIndicator is set and
        ///// excludeTicketingFeesIndicator is set, then that payment method will be selected.
        ///// </value>
        public bool ExcludeTicketingFeesIndicator { get; internal set; }

        ///// <summary>
        ///// Form of Payment amount is included in this total.
        ///// </summary>
        ///// <value>
        ///// True Indicates included. This is the key to using this
        ///// value to calculate totals.If IselectedPaymentMethodSurchargeIndicator is set and
        ///// excludeFOPFeesIndicator is set, then that payment method will be selected.
        ///// </value>
        public bool ExcludeFOPFeesIndicator { get; internal set; }
    }
}
