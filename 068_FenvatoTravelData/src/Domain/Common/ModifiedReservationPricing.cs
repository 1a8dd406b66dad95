#region Namespace Declarations

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
	/// Provides data used to complete the Reservation Pricing
	/// function of Rules for Dynamic Repricing. 
	/// </summary>
    public class ModifiedReservationPricing
    {
        #region Data Members
        /// <summary>
        /// Each collection keeps a private List paired with a ReadOnlyCollection over it. Callers
        /// only get the read-only view, so every change has to go through the Add methods and their
        /// cap check.
        /// </summary>
        private ReadOnlyCollection<AirPricingInfo> _readOnlyAirPricingInfos;
        private List<AirPricingInfo> _underlyingAirPricingInfos;
        private ReadOnlyCollection<FeeInfo> _readOnlyFeeInfos;
        private List<FeeInfo> _underlyingFeeInfos;
        private ReadOnlyCollection<TaxInfo> _readOnlyTaxInfos;
        private List<TaxInfo> _underlyingTaxInfos;
        #endregion

        #region Internal Lazy Loading Properties
        /// <summary>
        /// Lazy accessor that creates the list and its read-only view on first use. The Add methods
        /// use it, so they never see a null list.
        /// </summary>
        private List<AirPricingInfo> UnderlyingAirPricingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAirPricingInfos,
                                                                           ref this._readOnlyAirPricingInfos);
                return _underlyingAirPricingInfos;
            }

        }
        private List<FeeInfo> UnderlyingFeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos,
                                                                           ref this._readOnlyFeeInfos);
                return _underlyingFeeInfos;
            }
        }
        
        private List<TaxInfo> UnderlyingTaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos,
                                                                           ref this._readOnlyTaxInfos);
                return _underlyingTaxInfos;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// AddAirPricingInfo
        /// Add a AirPricingInfo to AirPricingInfos ReadOnlyCollection
        /// </summary>
        /// <param name="airPricingInfo">airPricingInfo is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddAirPricingInfo(AirPricingInfo airPricingInfo)
        {
            // Null is rejected before the cap check, so a null entry never uses up a slot and
            // never reaches the list.
            Verify.ArgumentIsNotNull("airPricingInfo", airPricingInfo);

            // The 1 is how many items are about to be added. The helper compares the current count
            // plus that number against the cap of 400 and returns a non-empty message when the cap
            // would be exceeded.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingInfos,
                                                                               string.Empty,
                                                                               "AirPricingInfo", 1, 400);

            // An empty or null message means the cap allows the add. Otherwise the list is left
            // unchanged and the message goes back to the caller; nothing is thrown.
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirPricingInfos.Add(airPricingInfo);
            }

            // Callers must check the returned string. A rejected add is reported only through this
            // value.
            return errorMessage;
        }

        /// <summary>
        /// AddAirPricingInfo
        /// Add AirPricingInfo to AirPricingInfos ReadOnlyCollection
        /// </summary>
        /// <param name="airPricingInfos">airPricingInfo is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddAirPricingInfo(ICollection<AirPricingInfo> airPricingInfos)
        {
            Verify.ArgumentIsNotNull("airPricingInfos", airPricingInfos);

            // The whole batch size is checked at once, so the add is all or nothing. For example,
            // with 398 stored, a batch of 3 is refused as a whole rather than 2 being added.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingInfos,
                                                                               string.Empty, "AirPricingInfo",
                                                                               airPricingInfos.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                // AddRange copies the entries in their current order. Later changes to the
                // caller's collection do not affect this list.
                UnderlyingAirPricingInfos.AddRange(airPricingInfos);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddFeeInfo Method
        /// Add an FeeInfo to FeeInfos ReadOnlyCollection
        /// Before add, validate if Maximum number add more than 400 number or not
        /// </summary>
        /// <param name="feeInfo">feeInfo Element</param>
        /// <returns>Possible message to word added</returns>
        public string AddFeeInfo(FeeInfo feeInfo)
        {
            // Same cap of 400 as the other collections in this class, counting one new item.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFeeInfos, string.Empty, "FeeInfo", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFeeInfos.Add(feeInfo);
            }

            return errorMessage;
        }

        /// <summary>
        /// Overloaded Method
        /// Add a list of FeeInfo to FeeInfos ReadOnlyCollection
        /// Before add, validate if Maximum number add more than 400 number or not
        /// </summary>
        /// <param name="feeInfos">FeeInfo list</param>
        /// <returns>Possible message to word added</returns>
        public string AddFeeInfo(ICollection<FeeInfo> feeInfos)
        {
            // The batch is accepted or refused as a whole against the cap of 400.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFeeInfos, string.Empty, "FeeInfo", feeInfos.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFeeInfos.AddRange(feeInfos);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddTaxInfo Method
        /// Add TaxInfo to TaxInfos ReadOnlyCollection
        /// Before add, validate if Maximum number add more than 400 number or not
        /// </summary>
        /// <param name="taxInfo">TaxInfo Element</param>
        /// <returns>Possible message to word added</returns>
        public string AddTaxInfo(TaxInfo taxInfo)
        {
            Verify.ArgumentIsNotNull("taxInfo", taxInfo);

            // The tax list has its own cap of 400, independent of the fee and air pricing lists.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTaxInfos, string.Empty, "TaxInfo", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingTaxInfos.Add(taxInfo);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddTaxInfo Method
        /// Add TaxInfo to TaxInfos ReadOnlyCollection
        /// Before add, validate if Maximum number add more than 400 number or not
        /// </summary>
        /// <param name="taxInfos">A list of TaxInfo </param>
        /// <returns>Possible message to word added</returns>
        public string AddTaxInfo(ICollection<TaxInfo> taxInfos)
        {
            Verify.ArgumentIsNotNull("taxInfos", taxInfos);
            // The batch is accepted or refused as a whole. An empty batch adds nothing and counts
            // as zero against the cap.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTaxInfos, string.Empty, "TaxInfo", taxInfos.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingTaxInfos.AddRange(taxInfos);
            }

            return errorMessage;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// AirPricingInfos
        /// The AirPricingInfos property lazy loading created
        /// </summary>
        public ReadOnlyCollection<AirPricingInfo> AirPricingInfos
        {
            // The public getter also initializes the pair, so reading before any add returns an
            // empty collection rather than null. The view reflects later adds because it wraps the
            // same list.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAirPricingInfos, ref this._readOnlyAirPricingInfos);
                return _readOnlyAirPricingInfos;
            }
        }

        /// <summary>
        /// FeeInfo
        /// The FeeInfo property lazy loading created
        /// </summary>
        public ReadOnlyCollection<FeeInfo> FeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos, ref this._readOnlyFeeInfos);
                return _readOnlyFeeInfos;
            }
        }

        /// <summary>
        /// Gets or sets ItineraryTotal
        /// </summary>
        public PriceInfo ItineraryTotal { get; internal set; }

        /// <summary>
        /// Gets or sets OptionalServicesTotal
        /// </summary>
        public OptionalServicesTotal OptionalServicesTotal { get; internal set; }

        /// <summary>
        /// TaxInfo
        /// The TaxInfo property lazy loading created
        /// </summary>
        public ReadOnlyCollection<TaxInfo> TaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos, ref this._readOnlyTaxInfos);
                return _readOnlyTaxInfos;
            }
        }
        #endregion
    }
}
