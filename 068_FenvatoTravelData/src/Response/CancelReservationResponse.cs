using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// A response object containing the response payload for
    /// a Cancel Reservation operation.
    /// </summary>
    public class CancelReservationResponse : BaseResponse
    {
        #region Fields

        /// <summary>
        /// Remarks have a private list and add methods, but this class exposes no public property
        /// for them.
        /// </summary>
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken>               _underlyingHostTokens;

        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo>               _underlyingProviderReservationInfos;

        private ReadOnlyCollection<Remark>     _readOnlyRemarks;
        private List<Remark>                   _underlyingRemarks;

        #endregion

        #region Constructors

        /// <summary>
        /// Create an Cancel Reservation Reponse containing the required <see cref="ProviderReservationInfo"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfo"/> is null.
        /// </exception>
        /// <param name="providerReservationInfo">
        /// The <see cref="ProviderReservationInfo"/> of the canceled reservation.
        /// </param>
        public CancelReservationResponse(ProviderReservationInfo providerReservationInfo)
        {
            // A null info throws before anything is added, so this constructor always leaves
            // exactly one provider reservation info.
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);
            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }

        /// <summary>
        /// Create an Cancel Reservation Reponse containing the required <see cref="ProviderReservationInfo"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfos"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The specified <paramref name="providerReservationInfos"/> may not have no Count.
        /// </exception>
        /// <param name="providerReservationInfos">
        /// The <see cref="ProviderReservationInfo"/> of the canceled reservation.
        /// </param>
        public CancelReservationResponse(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            // An empty collection is rejected here with an exception. Without this,
            // AddProviderReservationReference would accept zero items and leave the response with
            // no provider reservation info.
            if (providerReservationInfos.Count == 0)
            {
                throw new ArgumentException("Cannot create a Cancel Reservation Response without at least one ProviderReservationInfo.");
            }
            // The returned error text is discarded, so a batch that fails the limit check leaves
            // the list empty without throwing.
            AddProviderReservationReference(providerReservationInfos);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The RefundInfo of cancelled air segments.
        /// </summary>
        public RefundInfo RefundInfo { get; internal set; }

        /// <summary>
        /// The HostTokens returned from the Provider.
        /// </summary>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                // The list and its read-only view are created on first access, so this never
                // returns null, even when no tokens were added.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// The Name of the canceled reservation.
        /// </summary>
        public Name Name { get; internal set; }

        /// <summary>
        /// The ProviderReservationInfos of the canceled reservation.
        /// </summary>
        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _readOnlyProviderReservationInfos;
            }
        }

        /// <summary>
        /// Private accessors return the mutable list. The Add methods use these so that the list is
        /// created first if needed.
        /// </summary>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _underlyingProviderReservationInfos;
            }
        }

        private List<Remark> UnderlyingRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingRemarks, ref _readOnlyRemarks);
                return _underlyingRemarks;
            }
        }

        #endregion

        #region Add methods

        /// <summary>
        /// Adds the specified <see cref="HostToken"/> to this <see cref="CancelReservationResponse"/>
        ///  object after validating the HostToken.
        /// </summary>
        /// <param name="hostToken">
        /// The <see cref="HostToken"/> to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="HostToken"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="hostToken"/> is null.
        /// </exception>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // A count of 1 against the limit of 400 is checked before the token is added. The
            // error text is returned, not thrown.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingHostTokens.Add(hostToken);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="HostToken"/> objects to this 
        /// <see cref="CancelReservationResponse"/> object after 
        /// validating each HostToken object.
        /// </summary>
        /// <param name="hostTokens">
        /// The collection of HostToken objects to add to the 
        /// UnderlyingHostToken collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="HostToken"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="hostTokens" /> is null.
        /// </exception>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);
            // The batch count is checked against the current tokens and the limit of 400. Either
            // the whole batch is added or none of it.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingHostTokens.AddRange(hostTokens);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified <see cref="ProviderReservationInfo"/> to this <see cref="CancelReservationResponse"/>
        ///  object after validating the ProviderReservationInfo.
        /// </summary>
        /// <param name="providerReservationInfo">
        /// The <see cref="ProviderReservationInfo"/> to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="ProviderReservationInfo"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfo"/> is null.
        /// </exception>
        public string AddProviderReservationReference(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            // One info is checked against the limit of 400 before it is added.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="ProviderReservationInfo"/> objects to this 
        /// <see cref="CancelReservationResponse"/> object after 
        /// validating each ProviderReservationInfo object.
        /// </summary>
        /// <param name="providerReservationInfos">
        /// The collection of ProviderReservationInfo objects to add to the 
        /// UnderlyingProviderReservationInfo collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="ProviderReservationInfo"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="providerReservationInfos" /> is null.
        /// </exception>
        public string AddProviderReservationReference(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            // Used by the collection constructor. The batch count and the limit of 400 decide
            // whether all items are added or none.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", providerReservationInfos.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified <see cref="Remark"/> to this <see cref="CancelReservationResponse"/>
        ///  object after validating the Remark.
        /// </summary>
        /// <param name="remark">
        /// The <see cref="Remark"/> to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="Remark"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="remark"/> is null.
        /// </exception>
        public string AddRemark(Remark remark)
        {
            Verify.ArgumentIsNotNull("remark", remark);

            // One remark is checked against the limit of 400 before it is added.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, string.Empty, "Remark", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingRemarks.Add(remark);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="Remark"/> objects to this 
        /// <see cref="CancelReservationResponse"/> object after 
        /// validating each Remark object.
        /// </summary>
        /// <param name="remarks">
        /// The collection of Remark objects to add to the 
        /// UnderlyingRemarks collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="Remark"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="remarks" /> is null.
        /// </exception>
        public string AddRemark(ICollection<Remark> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);
            // The batch size is checked against the current remarks and the limit of 400 before
            // AddRange runs.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, string.Empty, "Remark", remarks.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingRemarks.AddRange(remarks);

            }
            return error;
        }

        #endregion
    }
}
