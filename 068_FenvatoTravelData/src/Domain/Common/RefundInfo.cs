#region Namespace Declarations

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Refund details: cancelled payments and free-text remarks, each list capped at 400 entries.
    /// </summary>
    public class RefundInfo
    {
        #region Data Members
        private ReadOnlyCollection<CancelPaymentInfo> _readOnlyCancelPaymentInfos;
        private List<CancelPaymentInfo> _underlyingCancelPaymentInfos;
        private ReadOnlyCollection<string> _readOnlyRemarks;
        private List<string> _underlyingRemarks;
        #endregion

        #region Internal Lazy Loading Properties
        /// <summary>
        /// Lazy accessor, so AddCancelPaymentInfo always has a list to work with.
        /// </summary>
        private List<CancelPaymentInfo> UnderlyingCancelPaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingCancelPaymentInfos, ref this._readOnlyCancelPaymentInfos);
                return _underlyingCancelPaymentInfos;
            }
        }
        /// <summary>
        /// Remarks use the same lazy list and view pairing.
        /// </summary>
        private List<string> UnderlyingRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingRemarks, ref this._readOnlyRemarks);
                return _underlyingRemarks;
            }
        }
        #endregion

        #region Public Lazy Loading Properties
        /// <summary>
        /// CancelPaymentInfos
        /// The CancelPaymentInfos property lazy loading created
        /// </summary>
        public ReadOnlyCollection<CancelPaymentInfo> CancelPaymentInfos
        {
            get
            {
                // Reading before any add returns an empty collection, not null.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingCancelPaymentInfos, ref this._readOnlyCancelPaymentInfos);
                return _readOnlyCancelPaymentInfos;
            }
        }
        /// <summary>
        /// Remarks
        /// The Remarks property lazy loading created
        /// </summary>
        public ReadOnlyCollection<string> Remarks
        {
            get 
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingRemarks, ref this._readOnlyRemarks);
                return _readOnlyRemarks; 
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// AddCancelPaymentInfo
        /// Add a CancelPaymentInfo to CancelPaymentInfos ReadOnlyCollection
        /// </summary>
        /// <param name="cancelPaymentInfo">cancelPaymentInfo is to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddCancelPaymentInfo(CancelPaymentInfo cancelPaymentInfo)
        {
            // Null is rejected before the cap check.
            Verify.ArgumentIsNotNull("cancelPaymentInfo", cancelPaymentInfo);
            // Counts one pending item against the cap of 400. The list is unchanged when a message
            // is returned.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCancelPaymentInfos, string.Empty, "CancelPaymentInfo", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingCancelPaymentInfos.Add(cancelPaymentInfo);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddCancelPaymentInfo
        /// Add a CancelPaymentInfo list to CancelPaymentInfos ReadOnlyCollection
        /// </summary>
        /// <param name="cancelPaymentInfos">cancelPaymentInfos is to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddCancelPaymentInfo(ICollection<CancelPaymentInfo> cancelPaymentInfos)
        {
            Verify.ArgumentIsNotNull("cancelPaymentInfos", cancelPaymentInfos);
            // The batch is all or nothing. For example, 399 stored plus a batch of 2 is refused
            // entirely.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCancelPaymentInfos, string.Empty, "CancelPaymentInfo", cancelPaymentInfos.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingCancelPaymentInfos.AddRange(cancelPaymentInfos);
            }
            return errorMessage;
        }

        /// <summary>
        /// AddRemark
        /// Add a Remark to Remarks ReadOnlyCollection
        /// </summary>
        /// <param name="remark">Remark is to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddRemark(string remark)
        {
            // Unlike the other string lists, an empty remark is also rejected here, not only null.
            Verify.ArgumentIsNotNullOrEmpty("remark", remark);
            // "Refund Remark" is passed as the element label, presumably for use in the returned
            // message.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, "Refund Remark", "string", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingRemarks.Add(remark);
            }
            return errorMessage;
        }

        /// <summary>
        /// AddRemark
        /// Add a Remark list to Remarks ReadOnlyCollection
        /// </summary>
        /// <param name="remarks">remarks are to be added</param>
        /// <returns>Possible message to word added</returns>
        public string AddRemark(ICollection<string> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);
            // Only the collection itself is checked for null. The individual strings in the batch
            // are not checked before AddRange.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, "Refund Remark", "string", remarks.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingRemarks.AddRange(remarks);
            }
            return errorMessage;
        } 
        #endregion
    }
}
