/*
 * Collects the inputs for cancelling a reservation: a cancel type, a name, host tokens and
 * provider reservation infos, plus refund info that only code in the same assembly can set. Host
 * tokens and provider reservation infos each use a private list paired with a ReadOnlyCollection;
 * both fields are set up through CommonHelper.InitializeUnderlyingListAndReadOnlyCollection by
 * whichever property is read first. The constructors require at least one token and one provider
 * reservation info. Later additions go through Add methods that append only when
 * ValidationHelper.ValidateMaximumInCollection returns a null or empty message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    public class CancelReservationRequest : BaseRequest
    {
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo> _underlyingProviderReservationInfos;

        /// <summary>
        /// Private list that the constructors and Add methods append to; the public HostTokens
        /// property returns the read-only view over the same field pair.
        /// </summary>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostTokens, ref this._readOnlyHostTokens);
                return this._underlyingHostTokens;
            }
        }

        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingProviderReservationInfos, ref this._readOnlyProviderReservationInfos);
                return this._underlyingProviderReservationInfos;
            }
        }

        /// <summary>
        /// Single-item constructor. After the null checks it appends the token and the reservation
        /// info straight to their lists, skipping the 400 limit, then stores the name and the
        /// cancel type. cancelType gets no null check.
        /// </summary>
        public CancelReservationRequest(CancelType cancelType, HostToken hostToken, Name name, ProviderReservationInfo providerReservationInfo)
        {

            Verify.ArgumentIsNotNull("hostToken", hostToken);
            Verify.ArgumentIsNotNull("name", name);
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            this.UnderlyingHostTokens.Add(hostToken);
            this.UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            this.Name = name;
            this.CancelType = cancelType;
        }

        /// <summary>
        /// Collection constructor. Empty collections throw ArgumentException before anything is
        /// stored; otherwise both collections are appended through the batch Add methods, which
        /// apply the 400 limit.
        /// </summary>
        public CancelReservationRequest(CancelType cancelType, ICollection<HostToken> hostTokens, Name name, ICollection<ProviderReservationInfo> providerReservationInfos)
        {

            Verify.ArgumentIsNotNull("hostTokens", hostTokens);
            Verify.ArgumentIsNotNull("name", name);
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            if (hostTokens.Count == 0 || providerReservationInfos.Count == 0)
            {
                throw new ArgumentException("Cannot create a Cancel Reservation Request without at least one HostToken and ProviderReservationInfo.");
            }

            this.AddHostToken(hostTokens);
            this.AddProviderReservationInfo(providerReservationInfos);
            this.Name = name;
            this.CancelType = cancelType;
        }

        /// <summary>
        /// Not set by either constructor; it can only be assigned from inside this assembly, so it
        /// stays null until such code sets it.
        /// </summary>
        public RefundInfo RefundInfo { get; internal set; }
        public CancelType CancelType { get; private set; }
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostTokens, ref this._readOnlyHostTokens);
                return this._readOnlyHostTokens;
            }
        }

        public Name Name { get; private set; }

        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingProviderReservationInfos, ref this._readOnlyProviderReservationInfos);
                return this._readOnlyProviderReservationInfos;
            }
        }

        /// <summary>
        /// Adds the host token.
        /// </summary>
        /// <param name="hostToken">The host token.</param>
        /// <returns> Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the hostToken argument is null</exception>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // Passes the current list, a count of 1 and the limit 400. The token is appended only
            // when the returned message is null or empty, and that message is returned to the
            // caller.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingHostTokens.Add(hostToken);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the host token.
        /// </summary>
        /// <param name="hostTokens">The host tokens.</param>
        /// <returns> Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the hostTokens argument is null</exception>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

            // Validates the batch size against the stored tokens and adds them in one AddRange, so
            // either all are added or none.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingHostTokens.AddRange(hostTokens);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the provider reservation information.
        /// </summary>
        /// <param name="providerReservationInfo">The provider reservation information.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the providerReservationInfo argument is null</exception>
        public string AddProviderReservationInfo(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            // Same single-item pattern for provider reservation infos, with the limit 400.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the provider reservation information.
        /// </summary>
        /// <param name="providerReservationInfos">The provider reservation informations.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the providerReservationInfos argument is null</exception>
        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // Batch of provider reservation infos, checked once and appended together only when no
            // message is returned.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", providerReservationInfos.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);
            }

            return validationResult;
        }
    }
}
