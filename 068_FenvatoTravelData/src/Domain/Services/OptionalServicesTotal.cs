/*
 * Holds the total for a set of optional services: a price record plus lists of fee and tax
 * details. Both lists sit behind read-only views and grow only through Add methods. Each Add
 * method asks ValidationHelper whether the addition fits a limit of 400, adds only when the
 * returned message is null or empty, and returns that message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Services
{
    public class OptionalServicesTotal
    {
        #region Public Properties

        /// <summary>
        /// Passes both fee fields by ref to the helper before returning the read-only view.
        /// </summary>
        public ReadOnlyCollection<FeeInfo> FeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref this._underlyingFeeInfos,
                    ref this._readOnlyFeeInfos);
                return this._readOnlyFeeInfos;
            }
        }

        /// <summary>
        /// Price details, settable only inside the assembly and null until assigned.
        /// </summary>
        public PriceInfo PriceInfo { get; internal set; }

        public ReadOnlyCollection<TaxInfo> TaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref this._underlyingTaxInfos,
                    ref this._readOnlyTaxInfos);
                return this._readOnlyTaxInfos;
            }
        }

        #endregion

        #region Private Properties

        private List<FeeInfo> UnderlyingFeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref this._underlyingFeeInfos,
                    ref this._readOnlyFeeInfos);
                return this._underlyingFeeInfos;
            }
        }

        private List<TaxInfo> UnderlyingTaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos,
                    ref this._readOnlyTaxInfos);
                return this._underlyingTaxInfos;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asks the helper whether one more fee fits under 400 and appends it only when the
        /// returned message is null or empty. The message goes back to the caller either way.
        /// </summary>
        public string AddFeeInfo(FeeInfo feeInfo)
        {
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingFeeInfos,
                string.Empty,
                "feeInfo",
                1,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFeeInfos.Add(feeInfo);
            }
            return errorMessage;
        }

        /// <summary>
        /// Batch form: the collection's Count goes to the helper as the number being added, so
        /// AddRange adds the batch as a whole or not at all.
        /// </summary>
        public string AddFeeInfo(ICollection<FeeInfo> feeInfos)
        {
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingFeeInfos,
                string.Empty,
                "feeInfo",
                feeInfos.Count,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingFeeInfos.AddRange(feeInfos);
            }
            return errorMessage;
        }

        /// <summary>
        /// A null tax record throws through Verify. Otherwise the limit check for one more record
        /// decides whether it is appended, and its message is returned.
        /// </summary>
        public string AddTaxInfo(TaxInfo taxInfo)
        {
            Verify.ArgumentIsNotNull("taxInfo", taxInfo);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingTaxInfos,
                string.Empty,
                "TaxInfo",
                1,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingTaxInfos.Add(taxInfo);
            }
            return errorMessage;
        }

        /// <summary>
        /// A null collection throws, but an empty one passes. The batch size goes to the helper
        /// against 400, and AddRange adds every record or none.
        /// </summary>
        public string AddTaxInfo(ICollection<TaxInfo> taxInfos)
        {
            Verify.ArgumentIsNotNull("taxInfos", taxInfos);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingTaxInfos,
                string.Empty,
                "TaxInfo",
                taxInfos.Count,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingTaxInfos.AddRange(taxInfos);
            }
            return errorMessage;
        }

        #endregion

        #region Attributes
        /// <summary>
        /// List/view pairs behind FeeInfos and TaxInfos. The private getters hand the lists to the
        /// Add methods.
        /// </summary>
        private ReadOnlyCollection<FeeInfo> _readOnlyFeeInfos;
        private List<FeeInfo> _underlyingFeeInfos;
        private ReadOnlyCollection<TaxInfo> _readOnlyTaxInfos;
        private List<TaxInfo> _underlyingTaxInfos;

        #endregion
    }
}
