/*
 * Carries the outcome of a reservation change: a reprice flag, a pricing solution and a
 * reservation that only the same assembly can assign, and two capped lists of host tokens and
 * provider reservation infos. Each list is reached through a private accessor that calls the
 * common helper on its list and view fields before returning. Every add asks the validation helper
 * whether the list may grow by the given count, with a cap of 400, and returns the helper's
 * message. Constructors take either one provider reservation info or a non-empty collection of
 * them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    public class ModifyReservationResponse : BaseResponse
    {
        #region Private Fields

        /// <summary>
        /// Each collection keeps a writable list and a read-only view side by side, and the pair
        /// always goes to the helper by reference.
        /// </summary>
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo> _underlyingProviderReservationInfos;

        #endregion

        #region Private Properties

        /// <summary>
        /// Writable list used only by this class's add methods; outside code sees the same items
        /// through HostTokens.
        /// </summary>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens,
                    ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos,
                    ref _readOnlyProviderReservationInfos);
                return _underlyingProviderReservationInfos;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Single-item form: a null info throws, then the info goes straight into the list without
        /// the size check.
        /// </summary>
        public ModifyReservationResponse(bool isReprice, ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            IsReprice = isReprice;
            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }

        public ModifyReservationResponse(bool isReprice, ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // An empty collection is refused before anything is stored, so building from a batch
            // never continues with zero infos requested.
            if (providerReservationInfos.Count == 0)
            {
                throw new System.ArgumentException("Cannot create a Retrieve Reservations Response without at least " +
                    "one ProviderReservationInfo.");
            }

            IsReprice = isReprice;
            AddProviderReservationInfo(providerReservationInfos);
        }

        /// <summary>
        /// Set only from inside the assembly; it stays null until that code assigns it.
        /// </summary>
        public AirPricingSolution AirPricingSolution
        {
            get;
            internal set;
        }

        public AirReservation AirReservation
        {
            get;
            internal set;
        }

        /// <summary>
        /// Fixed by the constructor; the internal setter means outside callers can only read it.
        /// </summary>
        public bool IsReprice
        {
            get; 
            internal set;
        }

        /// <summary>
        /// Read-only view for callers; additions go through AddHostToken so the 400 cap check runs.
        /// </summary>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens,
                    ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos,
                    ref _readOnlyProviderReservationInfos);
                return _readOnlyProviderReservationInfos;
            }
        }

        #endregion

        #region Public Methods

        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // Checks room for one more token; a non-empty result is handed back to the caller and
            // the token is not stored.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty,
                "HostToken", 1, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingHostTokens.Add(hostToken);
            }

            return withinMaximum;
        }

        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

            // The whole batch is counted at once, so AddRange adds every token or none.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty,
                "HostToken", hostTokens.Count, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }

            return withinMaximum;
        }

        public string AddProviderReservationInfo(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos,
                string.Empty, "ProviderReservationInfo", 1,
                400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }

            return withinMaximum;
        }

        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // Same all-or-nothing rule as the token batch; this is also the path the collection
            // constructor takes.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos,
                string.Empty, "ProviderReservationInfo", providerReservationInfos.Count,
                    400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);
            }

            return withinMaximum;
        }

        #endregion
    }
}
