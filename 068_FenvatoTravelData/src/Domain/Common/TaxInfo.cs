using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents Tax information.
    /// </summary>
    public class TaxInfo : ICloneable
    {
        #region Declaration

        string _category;
        string _carrierDefinedCategory;
        
        // This category code will also be used when the carrier is using a custom category
        private const string _categoryCodeWhenCarrierUsingCustomCategory = "DU";

        private ReadOnlyCollection<TaxDetailInfo> _readOnlyTaxDetails;
        private List<TaxDetailInfo> _underlyingTaxDetails;

        #endregion Declaration

        #region Property

        /// <summary>
        /// Gets the underlying tax details for set operations
        /// </summary>
        private List<TaxDetailInfo> UnderlyingTaxDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxDetails, ref _readOnlyTaxDetails);
                return _underlyingTaxDetails;
            }
        }
        #endregion Property

        /// <summary>
        /// Initializes a new instance of the <see cref="TaxInfo"/> class.
        /// </summary>
        ///<param name="amount"></param>
        public TaxInfo(Amount amount)
        {
            Verify.ArgumentIsNotNull("amount", amount);
            this.Amount = amount;
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public Amount Amount { get; set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string CategoryCode
        {
            get { return _category; }
            internal set
            {
                // Setting null or empty also clears CarrierDefinedCategory. The second part of the
                // condition is always true when the first is, so any empty value triggers the
                // clear.
                _category = value;
                // when no category is available the carrier defined category should be cleared
                if (string.IsNullOrEmpty(value) && 
                    string.Compare(value, _categoryCodeWhenCarrierUsingCustomCategory) != 0)
                {
                    _carrierDefinedCategory = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the carrier defined category.
        /// </summary>
        /// <value>
        /// The carrier defined category.
        /// </value>
        public string CarrierDefinedCategory
        {
            get { return _carrierDefinedCategory; }
            internal set
            {
                // A non-empty value overwrites CategoryCode with "DU". If CategoryCode is assigned
                // afterwards, the later value wins.
                _carrierDefinedCategory = value;
                // if this is not an empty value the custom category code is used
                if (!string.IsNullOrEmpty(value))
                {
                    _category = _categoryCodeWhenCarrierUsingCustomCategory;
                }
            }
        }

        /// <summary>
        /// Gets the coupon reference.
        /// </summary>
        /// <value>
        /// The coupon reference.
        /// </value>
        public string CouponReference { get; internal set; }

        /// <summary>
        /// Gets the flight details reference.
        /// </summary>
        /// <value>
        /// The flight details reference.
        /// </value>
        public string FlightDetailsReference { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the provider code.
        /// </summary>
        /// <value>
        /// The provider code.
        /// </value>
        public string ProviderCode { get; internal set; }

        /// <summary>
        /// Gets the segment reference.
        /// </summary>
        /// <value>
        /// The segment reference.
        /// </value>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// Gets the supplier code.
        /// </summary>
        /// <value>
        /// The supplier code.
        /// </value>
        public string SupplierCode { get; internal set; }
        
        /// <summary>
        /// Gets the tax details.
        /// </summary>
        /// <value>
        /// The tax details.
        /// </value>
        public ReadOnlyCollection<TaxDetailInfo> TaxDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxDetails, ref _readOnlyTaxDetails);
                return _readOnlyTaxDetails;
            }
        }

        /// <summary>
        /// Gets whether contextual text for tax exemption is present.
        /// </summary>
        /// <value>
        /// If contextual text for tax exemption is present.
        /// </value>
        public bool? TaxExempted { get; internal set; }

        /// <summary>
        /// Adds the tax detail.
        /// </summary>
        /// <param name="taxDetail">The tax detail.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTaxDetail(TaxDetailInfo taxDetail)
        {
            Verify.ArgumentIsNotNull("taxDetail", taxDetail);
            // The same cap of 400 applies as for the other collections. The message is returned
            // rather than thrown, and nothing is added when the check fails.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<TaxDetailInfo>(this.UnderlyingTaxDetails, String.Empty, "TaxDetailInfo", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTaxDetails.Add(taxDetail);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of tax details.
        /// </summary>
        /// <param name="taxDetails">The tax details.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTaxDetail(ICollection<TaxDetailInfo> taxDetails)
        {
            Verify.ArgumentIsNotNull("taxDetails", taxDetails);
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<TaxDetailInfo>(this.UnderlyingTaxDetails, String.Empty, "TaxDetailInfo", taxDetails.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTaxDetails.AddRange(taxDetails);
            }
            return returnMessage;
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            TaxInfo clone = (TaxInfo)this.MemberwiseClone();
            this.CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Copy member data to the clone object.
        /// </summary>
        ///<param name="clone">The object to be cloned.</param>
        public void CopyTo(TaxInfo clone)
        {
            // Each tax detail is cloned through its own CopyTo, so the copies get their own Amount
            // and locations.
            clone._underlyingTaxDetails = this.UnderlyingTaxDetails != null ? new List<TaxDetailInfo>(this.UnderlyingTaxDetails.Select(x => x.Clone() as TaxDetailInfo)) : null;
            clone._readOnlyTaxDetails = clone._underlyingTaxDetails != null ? new ReadOnlyCollection<TaxDetailInfo>(clone._underlyingTaxDetails) : null;
            clone.Amount = this.Amount != null ? this.Amount.Clone() as Amount : null;
        }

        #endregion Icloneable
    }
}
