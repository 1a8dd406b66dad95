/*
 * Gathers what a reservation lookup returns: pricing solutions, air reservations, host tokens,
 * provider reservation infos and free seats, plus a payment info that only the same assembly can
 * assign. Each of the five kinds lives in a private list paired with a read-only view, and both
 * its private accessor and its public property call the common helper on that pair first. Every
 * kind has a single-item add and a batch add, which ask the validation helper whether the list may
 * grow, with a cap of 400, and return its message. Constructors take one provider reservation info
 * or a non-empty collection of them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    public class RetrieveReservationsResponse : BaseResponse
    {
        #region Private Fields

        /// <summary>
        /// Each collection keeps a writable list and a read-only view side by side; the pair is
        /// passed by reference to the helper and is not read directly anywhere else.
        /// </summary>
        private ReadOnlyCollection<AirPricingSolution> _readOnlyAirPricingSolutions;
        private List<AirPricingSolution> _underlyingAirPricingSolutions;

        private ReadOnlyCollection<AirReservation> _readOnlyAirReservations;
        private List<AirReservation> _underlyingAirReservations;

        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;

        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo> _underlyingProviderReservationInfos;

        private ReadOnlyCollection<AirFreeSeat> _readOnlyAirFreeSeats;
        private List<AirFreeSeat> _underlyingAirFreeSeats;

        #endregion

        #region Private Properties

        /// <summary>
        /// Private accessors hand the writable lists to the constructors and add methods, while
        /// public code gets only the views.
        /// </summary>
        private List<AirPricingSolution> UnderlyingAirPricingSolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingSolutions,
                    ref _readOnlyAirPricingSolutions);
                return _underlyingAirPricingSolutions;
            }
        }

        /// <summary>
        /// Like every accessor here, it calls the helper with both fields on each read, not only
        /// the first.
        /// </summary>
        private List<AirReservation> UnderlyingAirReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirReservations,
                    ref _readOnlyAirReservations);
                return _underlyingAirReservations;
            }
        }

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

        private List<AirFreeSeat> UnderlyingAirFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirFreeSeats,
                    ref _readOnlyAirFreeSeats);
                return _underlyingAirFreeSeats;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A null info throws; otherwise the single info is added without the size check.
        /// </summary>
        public RetrieveReservationsResponse(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }

        public RetrieveReservationsResponse(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // An empty batch throws before anything is stored, so construction never continues
            // with zero infos requested.
            if (providerReservationInfos.Count == 0)
            {
                throw new System.ArgumentException("Cannot create a Retrieve Reservations Response without at least " +
                    "one ProviderReservationInfo.");
            }

            // The batch goes through the checked add, which counts the whole collection against
            // the cap.
            AddProviderReservationInfo(providerReservationInfos);
        }

        /// <summary>
        /// Read-only view; callers add pricing solutions through AddPricingSolution so the cap
        /// check runs.
        /// </summary>
        public ReadOnlyCollection<AirPricingSolution> AirPricingSolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingSolutions,
                    ref _readOnlyAirPricingSolutions);
                return _readOnlyAirPricingSolutions;
            }
        }

        /// <summary>
        /// Public code reads reservations here, and writes go through AddAirReservation.
        /// </summary>
        public ReadOnlyCollection<AirReservation> AirReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirReservations,
                    ref _readOnlyAirReservations);
                return _readOnlyAirReservations;
            }
        }

        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens,
                    ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Only code in the same assembly can assign this; it stays null otherwise.
        /// </summary>
        public PaymentInfo PaymentInfo
        {
            get;
            internal set;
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

        /// <summary>
        /// Free seats are exposed read-only in the same way as the other four lists.
        /// </summary>
        public ReadOnlyCollection<AirFreeSeat> AirFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirFreeSeats,
                    ref _readOnlyAirFreeSeats);
                return _readOnlyAirFreeSeats;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A single add checks room for one item; if the helper returns text, that text goes back
        /// to the caller and the list is unchanged.
        /// </summary>
        public string AddPricingSolution(AirPricingSolution pricingSolution)
        {
            Verify.ArgumentIsNotNull("pricingSolution", pricingSolution);

            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingSolutions, string.Empty,
                "Air Pricing Solution", 1, 400);

            // A null or empty result from the helper is the only case that adds.
            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirPricingSolutions.Add(pricingSolution);
            }

            return withinMaximum;
        }

        public string AddPricingSolution(ICollection<AirPricingSolution> pricingSolutions)
        {
            Verify.ArgumentIsNotNull("pricingSolutions", pricingSolutions);

            // A batch add passes the collection's count, so AddRange stores every item or, when a
            // message comes back, none.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingSolutions, string.Empty,
                     "Air Pricing Solution", pricingSolutions.Count,
                     400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirPricingSolutions.AddRange(pricingSolutions);
            }

            return withinMaximum;
        }

        public string AddAirReservation(AirReservation airReservation)
        {
            Verify.ArgumentIsNotNull("airReservation", airReservation);

            // Air reservations use the same check, with their own label passed to the helper as
            // the third argument.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty,
                "AirReservation", 1, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirReservations.Add(airReservation);
            }

            return withinMaximum;
        }

        /// <summary>
        /// Checks the whole batch of reservations against the cap before any of them is added.
        /// </summary>
        public string AddAirReservation(ICollection<AirReservation> airReservations)
        {
            Verify.ArgumentIsNotNull("airReservations", airReservations);

            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirReservations, string.Empty,
                "AirReservation", airReservations.Count, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirReservations.AddRange(airReservations);
            }

            return withinMaximum;
        }

        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // The cap applies per list: each of the five lists is checked only against its own
            // current contents.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty,
                "HostToken", 1, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingHostTokens.Add(hostToken);
            }

            return withinMaximum;
        }

        /// <summary>
        /// Batch of host tokens: counted together, and either added together or not at all.
        /// </summary>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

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

            // Adds made after construction go into the same list the constructor filled, so the
            // constructor's items count toward the 400 cap.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty,
                "ProviderReservationInfo", 1, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }

            return withinMaximum;
        }

        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // Also used by the batch constructor; a caller may pass an empty collection here, and
            // the helper then receives a count of zero.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationInfos, string.Empty,
                "ProviderReservationInfo", providerReservationInfos.Count,
                400);

            // When a message comes back, the list keeps exactly what it held before the call.
            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);
            }

            return withinMaximum;
        }

        public string AddAirFreeSeat(AirFreeSeat airFreeSeats)
        {
            Verify.ArgumentIsNotNull("airFreeSeats", airFreeSeats);

            // Checks room for one free seat before the Add.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirFreeSeats, string.Empty,
                "AirFreeSeats", 1, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirFreeSeats.Add(airFreeSeats);
            }

            return withinMaximum;
        }

        public string AddAirFreeSeat(ICollection<AirFreeSeat> airFreeSeats)
        {
            Verify.ArgumentIsNotNull("airFreeSeats", airFreeSeats);

            // All-or-nothing batch add for free seats, as with the other lists.
            string withinMaximum = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirFreeSeats, string.Empty,
                "AirFreeSeats", airFreeSeats.Count, 400);

            if (string.IsNullOrEmpty(withinMaximum))
            {
                UnderlyingAirFreeSeats.AddRange(airFreeSeats);
            }

            return withinMaximum;
        }

        #endregion
    }
}
