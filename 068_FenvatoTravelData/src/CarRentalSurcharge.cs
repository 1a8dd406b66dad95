namespace Fenvato.TravelData
{
    /// <summary>
    /// A CarRentalSurchargedetails object
    /// </summary>
    public sealed class CarRentalSurcharge
    {
        /// <summary>
        /// Only code inside this library creates surcharges, and it fills the internal setters.
        /// </summary>
        internal CarRentalSurcharge()
        {
        }

        /// <summary>
        /// Gets the code of the car rental surcharge.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets the description of the car rental surcharge.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the currency type of the surcharge.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public Currency Currency { get; internal set; }

        /// <summary>
        /// Gets the value as a string of the surcharge amount.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; internal set; }

        /// <summary>
        /// Gets a value indicating the status of the line of the response, is it a tax line.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tax line; otherwise, <c>false</c>.
        /// </value>
        public bool IsTaxLine { get; internal set; }

        /// <summary>
        /// Gets a value indicating the status of the line of the response, is not a tax line.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a surcharge line; otherwise, <c>false</c>.
        /// </value>
        public bool IsSurchargeLine { get; internal set; }

        /// <summary>
        /// Gets a value indicating the status of the line of the response, is a vendor coverage line.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a vendor coverage line; otherwise, <c>false</c>.
        /// </value>
        public bool IsVendorCoverageLine { get; internal set; }

        /// <summary>
        /// Gets a value indicating the charge type for this surcharge.
        /// </summary>
        /// <value>
        /// The type of the charge.
        /// </value>
        public CarRentalChargeType ChargeType { get; internal set; }

        /// <summary>
        /// Gets a value indicating the surcharge is included in the rate.
        /// </summary>
        /// <value>
        /// The price is included.
        /// </value>
        public CarRentalSurchargeIncludedType SurchargeIncludedIn { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether or not taxes apply to this surcharge. 
        /// </summary>
        /// <value>
        ///   <c>true</c> if [taxes apply]; otherwise, <c>false</c>.
        /// </value>
        public bool TaxesApply { get; internal set; }

        /// <summary>
        /// Gets the excess amount currency.
        /// </summary>
        /// <value>
        /// The excess amount currency.
        /// </value>
        public Currency ExcessAmountCurrency { get; internal set; }

        /// <summary>
        /// Gets the excess amount value.
        /// </summary>
        /// <value>
        /// The excess amount value.
        /// </value>
        public string ExcessAmountValue { get; internal set; }

    }
}
