using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An optional service provided by airlines for a range of fees and services for a variety of located Priceable Items.
    /// </summary>
    /// <remarks>
    /// This class was added as part of a possible Smartpoint initiative to tie in with Universal API.  Now that Shared Services is implemented, this class is deprecated.  Please use the Shared Services version instead; 'TravelData.Domian.Services.OptionalService'.
    /// </remarks>
    [System.Obsolete("This class was added as part of a possible Smartpoint initiative to tie in with Universal API.  Now that Shared Services is implemented, this class is deprecated.  Please use the Shared Services version instead; 'TravelData.Domian.Services.OptionalService'.")]
    public sealed class OptionalService
    {
        /// <summary>
        /// Internal, so only this assembly creates instances.
        /// </summary>
        internal OptionalService() {}

        /// <summary>
        /// Gets the type of optional service.
        /// </summary>
        public OptionalServiceType ServiceType { get; internal set; }
        /// <summary>
        /// Gets the secondary service type.
        /// </summary>
        public string SecondaryServiceType { get; internal set; }
        /// <summary>
        /// Gets the supplier code for the service.
        /// </summary>
        public string SupplierCode { get; internal set; }
        /// <summary>
        /// Gets the status  of the service.
        /// </summary>
        public OptionalServiceStatus Status { get; internal set; }
        /// <summary>
        /// Gets the description for the optional service.
        /// </summary>
        public string Description { get; internal set; }
        /// <summary>
        /// Gets a collection of AirSegment objects that are associated with the service.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Segments { get; internal set; }
        /// <summary>
        /// Gets the base amount.
        /// </summary>
        public double BaseAmount { get; internal set; }
        /// <summary>
        /// Gets the currency of the base amount.
        /// </summary>
        public string BaseAmountCurrency { get; internal set; }
        /// <summary>
        /// Gets the total amount which includes the base amount and taxes.  
        /// </summary>
        public double TotalAmount { get; internal set; }
        /// <summary>
        /// Gets the currency of the total amount.
        /// </summary>
        public string TotalAmountCurrency { get; internal set; }
        /// <summary>
        /// Gets the equivalent amount quoted in terms of the currency set in SetPricingModifiersCommand.
        /// </summary>
        public double? EquivalentAmount { get; internal set; }
        /// <summary>
        /// Gets the currency of the equivalent amount.
        /// </summary>
        public string EquivalentAmountCurrency { get; internal set; }
        /// <summary>
        /// Gets the value of the taxes which is computed as TotalAmount - BaseAmount.
        /// </summary>
        public double TaxAmount
        {
            // Subtracts the equivalent amount when one is present, and the base amount otherwise.
            // For example, Total 120 and Base 100 give 20, but with Equivalent 90 the result is
            // 30. Currencies are not checked here.
            get
            {
                var amount = this.BaseAmount;

                // A zero EquivalentAmount still counts as present and replaces BaseAmount.
                if (this.EquivalentAmount.HasValue)
                    amount = (double)this.EquivalentAmount;
            
                return this.TotalAmount - amount;
            }
        }
        /// <summary>
        /// Gets the currency of the taxes which is computed as TotalAmountCurrency.
        /// </summary>
        public string TaxCurrency
        {
            // Always follows TotalAmountCurrency and has no value of its own.
            get {return this.TotalAmountCurrency;}
        }
        /// <summary>
        /// Gets the collection of taxes for the optional service.
        /// </summary>
        public ReadOnlyCollection<AirTax> Taxes { get; internal set; }

        /// <summary>
        /// Gets the vendor of the ancillary service.
        /// </summary>
        internal string ProviderCode { get; set; }

        #region ToString
        /// <summary>
        /// Converts the value of this instance to a <see cref="System.String"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Description))
                return this.Description;

            // Falls back to the type name when there is no description.
            return base.ToString();
        }
        #endregion ToString
    }
}
