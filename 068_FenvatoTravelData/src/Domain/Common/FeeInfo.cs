using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents the all the data pertaining to a Fee
    /// </summary>
    public class FeeInfo : System.ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeeInfo" /> class.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="code">The code.</param>
        /// <param name="key">The key.</param>
        public FeeInfo(Amount amount, string code, string key)
        {
            // Amount and code are required; other fee details are set later through internal
            // setters.
            Verify.ArgumentIsNotNull("amount", amount);
            Verify.ArgumentIsNotNullOrEmpty("code", code);

            // The key goes through the shared key helper, which may supply or normalise the value
            // rather than storing the argument unchanged.
            Key = KeyGenerationHelper.ValidateKey(key);

            Amount = amount;
            Code = code;
        }

        #region - fields -

        private ReadOnlyCollection<string> _readOnlyTaxInfoReferences;
        private List<string> _underlyingTaxInfoReferences;
        
        /// <summary>
        /// Lazily paired with the public read-only view through the shared helper, so both refer to
        /// the same list.
        /// </summary>
        private List<string> UnderlyingTaxInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxInfoReferences,
                                                                           ref _readOnlyTaxInfoReferences);
                return _underlyingTaxInfoReferences;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the base amount.
        /// </summary>
        /// <value>The base amount.</value>
        public Amount BaseAmount { get; internal set; }
        
        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public Amount Amount { get; private set; }
        
        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        /// <value>The tax amount.</value>
        public Amount TaxAmount { get; internal set; }
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; internal set; }
        
        /// <summary>
        /// Gets or sets the sub code.
        /// </summary>
        /// <value>The sub code.</value>
        public string SubCode { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; private set; }

        /// <summary>
        /// Gets or sets the fee token.
        /// </summary>
        /// <value>The fee token.</value>
        public string FeeToken { get; internal set; }

        /// <summary>
        /// Gets or sets the payment reference.
        /// </summary>
        /// <value>The payment reference.</value>
        public string PaymentReference { get; internal set; }
        
        /// <summary>
        /// Gets or sets the passenger type code.
        /// </summary>
        /// <value>The passenger type code.</value>
        public string PassengerTypeCode { get; internal set; }
        
        /// <summary>
        /// Gets or sets the provider code.
        /// </summary>
        /// <value>The provider code.</value>
        public string ProviderCode { get; internal set; }
        
        /// <summary>
        /// Gets or sets the supplier code.
        /// </summary>
        /// <value>The supplier code.</value>
        public string SupplierCode { get; internal set; }

        /// <summary>
        /// Gets the tax info references.
        /// </summary>
        /// <value>The tax info references.</value>
        public ReadOnlyCollection<string> TaxInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxInfoReferences,
                                                                           ref _readOnlyTaxInfoReferences);
                return _readOnlyTaxInfoReferences;
            }
        }

        /// <summary>
        /// Adds the tax info reference.
        /// </summary>
        /// <param name="taxInfoReference">The tax info reference.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">taxInfoReference</exception>
        /// <exception cref="System.ArgumentException">Tax Info has already reached its maximum limit of 400.</exception>
        public string AddTaxInfoReferences(string taxInfoReference)
        {
            // Unlike the tax exemption codes, references are not format-checked; only null, empty
            // and the 400 limit apply.
            Verify.ArgumentIsNotNullOrEmpty("taxInfoReference", taxInfoReference);

            var retVal = UnderlyingTaxInfoReferences.ValidateMaximumInCollection("Tax Info", "Reference",  1, 400);
            if (string.IsNullOrEmpty(retVal))
            {
                UnderlyingTaxInfoReferences.Add(taxInfoReference);
            }

            return retVal;
        }

        /// <summary>
        /// Adds the tax info references.
        /// </summary>
        /// <param name="taxInfoReferences">The tax info references.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        public string AddTaxInfoReferences(ICollection<string> taxInfoReferences)
        {
            // Items inside the collection are not checked, so null or empty references in a batch
            // are added as given.
            Verify.ArgumentIsNotNull("taxInfoReferences", taxInfoReferences);

            // The batch size is checked together with the current count, so a batch that would
            // exceed 400 adds nothing.
            var retVal = UnderlyingTaxInfoReferences.ValidateMaximumInCollection("Tax Info", "Reference",  taxInfoReferences.Count, 400);
            if (string.IsNullOrEmpty(retVal))
            {
                UnderlyingTaxInfoReferences.AddRange(taxInfoReferences);
            } 

            return retVal;
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // MemberwiseClone copies every field; the private reference list is then given its own
            // copy so the clone does not share it with the original.
            var clone = (FeeInfo) MemberwiseClone();
            if (_underlyingTaxInfoReferences != null)
            {
                clone._underlyingTaxInfoReferences = new List<string>(_underlyingTaxInfoReferences);
                clone._readOnlyTaxInfoReferences = clone._underlyingTaxInfoReferences.AsReadOnly();
            }
            // CopyTo replaces only Amount and BaseAmount with their own clones; TaxAmount and the
            // strings stay shared with the original.
            CopyTo(clone);
            return clone;
        }
        
        /// <summary>
        /// Applies the amount copies to an existing instance, so it can also be called on a clone
        /// made elsewhere.
        /// </summary>
        public void CopyTo(FeeInfo clone)
        {
            //amounts are not shallow copies
            clone.Amount = this.Amount != null ? this.Amount.Clone() as Amount : null;
            clone.BaseAmount = BaseAmount != null ? BaseAmount.Clone() as Amount : null;
        }
        #endregion
    }
}
