using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents Price Information
    /// </summary>
    public class PriceInfo : ICloneable
    {
        #region Declaration
        /// <summary>
        /// Each collection is stored twice: a mutable list used only inside the class and a
        /// read-only wrapper handed out to callers. Both are created lazily by CommonHelper on
        /// first access.
        /// </summary>
        private ReadOnlyCollection<Amount> _readOnlyApproximateFees;
        private List<Amount> _underlyingApproximateFees;
        private ReadOnlyCollection<Amount> _readOnlyApproximateTaxes;
        private List<Amount> _underlyingApproximateTaxes;
        private ReadOnlyCollection<Amount> _readOnlyFees;
        private List<Amount> _underlyingFees;
        private ReadOnlyCollection<Amount> _readOnlyTaxes;
        private List<Amount> _underlyingTaxes;
        #endregion Declaration

        #region Property
        /// <summary>
        /// Every access goes through the helper first, so the list exists before it is used and the
        /// read-only wrapper is built over that same list.
        /// </summary>
        private List<Amount> UnderlyingApproximateFees
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApproximateFees, ref _readOnlyApproximateFees);
                return _underlyingApproximateFees;
            }
        }

        private List<Amount> UnderlyingApproximateTaxes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApproximateTaxes, ref _readOnlyApproximateTaxes);
                return _underlyingApproximateTaxes;
            }
        }

        private List<Amount> UnderlyingFees
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFees, ref _readOnlyFees);
                return _underlyingFees;
            }
        }

        /// <summary>
        /// Gets and sets the underlying Taxes for set operations
        /// </summary>
        public List<Amount> UnderlyingTaxes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxes, ref _readOnlyTaxes);
                return _underlyingTaxes;
            }
            set
            {
                _underlyingTaxes = value;
            }
        }

        #region Air Specific
        /// <summary>
        /// Gets the approximate base price.
        /// </summary>
        /// <value>
        /// The approximate base price.
        /// </value>
        public Amount ApproximateBasePrice { get; internal set; }

        /// <summary>
        /// Gets the approximate fees.
        /// </summary>
        /// <value>
        /// The approximate fees.
        /// </value>
        public ReadOnlyCollection<Amount> ApproximateFees
        {
            // Callers see additions made later through AddApproximateFee, because the wrapper is a
            // view over the underlying list.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApproximateFees, ref _readOnlyApproximateFees);
                return _readOnlyApproximateFees;
            }
        }

        /// <summary>
        /// Gets the approximate taxes.
        /// </summary>
        /// <value>
        /// The approximate taxes.
        /// </value>
        public ReadOnlyCollection<Amount> ApproximateTaxes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApproximateTaxes, ref _readOnlyApproximateTaxes);
                return _readOnlyApproximateTaxes;
            }
        }
        /// <summary>
        /// Gets the approximate total price.
        /// </summary>
        /// <value>
        /// The approximate total price.
        /// </value>
        public Amount ApproximateTotalPrice { get; internal set; }

        /// <summary>
        /// Gets the base price.
        /// </summary>
        /// <value>
        /// The base price.
        /// </value>
        public Amount BasePrice { get; internal set; }
       
        /// <summary>
        /// Gets the unit Price
        /// </summary>
        /// <value>
        /// The unit price.
        /// </value>
        public Amount UnitPrice { get; internal set; }

        /// <summary>
        /// Gets the equivalent base price.
        /// </summary>
        /// <value>
        /// The equivalent base price.
        /// </value>
        public Amount EquivalentBasePrice { get; internal set; }
        /// <summary>
        /// Gets the fees.
        /// </summary>
        /// <value>
        /// The fees.
        /// </value>
        public ReadOnlyCollection<Amount> Fees
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFees, ref _readOnlyFees);
                return _readOnlyFees;
            }
        }
        /// <summary>
        /// Gets the filed base price.
        /// </summary>
        /// <value>
        /// The filed base price.
        /// </value>
        public Amount FiledBasePrice { get; internal set; }
        /// <summary>
        /// Gets the filed total price.
        /// </summary>
        /// <value>
        /// The filed total price.
        /// </value>
        public Amount FiledTotalPrice { get; internal set; }
        /// <summary>
        /// Gets the mileage.
        /// </summary>
        /// <value>
        /// The mileage.
        /// </value>
        public int Mileage { get; internal set; }
        /// <summary>
        /// Gets the services.
        /// </summary>
        /// <value>
        /// The services.
        /// </value>
        public Amount Services { get; internal set; }
        #endregion Air Specific

        /// <summary>
        /// Gets the taxes.
        /// </summary>
        /// <value>
        /// The taxes.
        /// </value>
        public ReadOnlyCollection<Amount> Taxes
        {
            get 
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxes, ref _readOnlyTaxes);
                return _readOnlyTaxes;
            }
        }

        /// <summary>
        /// Gets the total price.
        /// </summary>
        /// <value>
        /// The total price.
        /// </value>
        public Amount TotalPrice { get; internal set; }
        #endregion Property

        #region Method

        /// <summary>
        /// Adds the approximate fee.
        /// </summary>
        /// <param name="approximateFee">The approximate fee.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddApproximateFee(Amount approximateFee)
        {
            Verify.ArgumentIsNotNull("approximateFee", approximateFee);
            // The check is made before adding one element against a cap of 400. When the helper
            // returns a non-empty message, nothing is added and that message goes back to the
            // caller instead of an exception.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingApproximateFees, "Approximate Fee", "Amount", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingApproximateFees.Add(approximateFee);
            }
            return returnMessage;
        }
        
        /// <summary>
        /// Adds a collection of approximate fees.
        /// </summary>
        /// <param name="approximateFees">The approximate fees.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddApproximateFee(ICollection<Amount> approximateFees)
        {
            Verify.ArgumentIsNotNull("approximateFees", approximateFees);
            // The whole incoming count is checked at once, so a batch that would exceed 400 is
            // rejected entirely rather than partly added.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingApproximateFees, "Approximate Fee", "Amount", approximateFees.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingApproximateFees.AddRange(approximateFees);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds the approximate tax.
        /// </summary>
        /// <param name="approximateTax">The approximate tax.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddApproximateTax(Amount approximateTax)
        {
            // The parameter name reported here is "approximateFee", even though the method takes a
            // tax.
            Verify.ArgumentIsNotNull("approximateFee", approximateTax);
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingApproximateTaxes, "Approximate Tax", "Amount", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingApproximateTaxes.Add(approximateTax);
            }
            return returnMessage;
        }
        
        /// <summary>
        /// Adds a collection of approximate taxes.
        /// </summary>
        /// <param name="approximateTaxes">The approximate taxes.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddApproximateTax(ICollection<Amount> approximateTaxes)
        {
            Verify.ArgumentIsNotNull("approximateFees", approximateTaxes);
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingApproximateTaxes, "Approximate Tax", "Amount", approximateTaxes.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingApproximateTaxes.AddRange(approximateTaxes);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds the fee.
        /// </summary>
        /// <param name="fee">The fee.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddFee(Amount fee)
        {
            Verify.ArgumentIsNotNull("fee",fee);
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingFees, "Fee", "Amount", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingFees.Add(fee);
            }
            return returnMessage;
        }
        
        /// <summary>
        /// Adds the fee.
        /// </summary>
        /// <param name="fees">The fees.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddFee(ICollection<Amount> fees)
        {
            Verify.ArgumentIsNotNull("fees", fees);
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingFees, "Fee", "Amount", fees.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingFees.AddRange(fees);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds the tax.
        /// </summary>
        /// <param name="tax">The tax.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTax(Amount tax)
        {
            // Unlike the other Add methods, no null check is made on the argument first.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingTaxes, "Tax", "Amount", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTaxes.Add(tax);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of taxes.
        /// </summary>
        /// <param name="taxes">The taxes.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTax(ICollection<Amount> taxes)
        {
            // taxes.Count is read before anything else, so a null collection fails at that point.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amount>(this.UnderlyingTaxes, "Tax", "Amount", taxes.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTaxes.AddRange(taxes);
            }
            return returnMessage;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, including references to the lists and read-only
            // wrappers. CopyTo then replaces the lists and amounts with deep copies.
            PriceInfo clone = (PriceInfo)this.MemberwiseClone();
            this.CopyTo(clone);

            return clone;
        }

        /// <summary>
        /// Copy member data to the clone object.
        /// </summary>
        ///<param name="clone">The object to be cloned.</param>
        public void CopyTo(PriceInfo clone)
        {
            clone.ApproximateBasePrice = this.ApproximateBasePrice != null ? this.ApproximateBasePrice.Clone() as Amount : null;
            // Reading the Underlying properties creates empty lists on the source if needed, so
            // these null checks never take the null branch. Each element is cloned, so later edits
            // to one instance do not reach the other.
            clone._underlyingApproximateFees = this.UnderlyingApproximateFees != null ? new List<Amount>(this.UnderlyingApproximateFees.Select(x => x.Clone() as Amount)) : null;
            clone._underlyingApproximateTaxes = this.UnderlyingApproximateTaxes != null ? new List<Amount>(this.UnderlyingApproximateTaxes.Select(x => x.Clone() as Amount)) : null;
            clone._underlyingFees = this.UnderlyingFees != null ? new List<Amount>(this.UnderlyingFees.Select(x => x.Clone() as Amount)) : null;
            clone._underlyingTaxes = this.UnderlyingTaxes != null ? new List<Amount>(this.UnderlyingTaxes.Select(x => x.Clone() as Amount)) : null;

            clone.ApproximateTotalPrice = this.ApproximateTotalPrice != null ? this.ApproximateTotalPrice.Clone() as Amount : null;
            clone.BasePrice = this.BasePrice != null ? this.BasePrice.Clone() as Amount : null;
            clone.EquivalentBasePrice = this.EquivalentBasePrice != null ? this.EquivalentBasePrice.Clone() as Amount : null;
            clone.FiledBasePrice = this.FiledBasePrice != null ? this.FiledBasePrice.Clone() as Amount : null;
            clone.FiledTotalPrice = this.FiledTotalPrice != null ? this.FiledTotalPrice.Clone() as Amount : null;
            // Mileage is an int value, so a plain assignment already gives an independent copy.
            clone.Mileage = this.Mileage;
            clone.Services = this.Services != null ? this.Services.Clone() as Amount : null;
            clone.TotalPrice = this.TotalPrice != null ? this.TotalPrice.Clone() as Amount : null;
            clone.UnitPrice = this.UnitPrice != null ? this.UnitPrice.Clone() as Amount : null;
        }

        #endregion Method
    }
}
