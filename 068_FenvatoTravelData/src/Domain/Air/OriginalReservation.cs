/*
 * Models a reservation that is created with air segments, booking travelers and provider
 * reservation infos, and lets callers append more of each later. Each of the three lists is kept
 * as a List plus a ReadOnlyCollection. CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
 * sets these up by ref each time a getter runs. The constructors seed the lists; after
 * construction the Add methods are the only way to change them. Each Add method asks
 * ValidationHelper.ValidateMaximumInCollection for an error string before appending. The public
 * properties expose only the read-only views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Has no parameterless constructor; both constructors demand all three kinds of item.
    /// </summary>
    public class OriginalReservation
    {
        /// <summary>
        /// View returned by AirSegments; assigned only through the helper calls, by ref.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        /// <summary>
        /// Private write path used by the constructors and AddAirSegment; going through this getter
        /// lets the helper prepare the field before Add runs.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                // Receives both fields by ref so they can be assigned in place; the AirSegments
                // getter passes the same pair.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        /// <summary>
        /// Same pairing for travelers, used by the constructors and AddBookingTraveler.
        /// </summary>
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;
        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _underlyingBookingTravelers;
            }
        }

        /// <summary>
        /// Same pairing for provider reservation infos, used by the constructors and
        /// AddProviderReservationInfo.
        /// </summary>
        private ReadOnlyCollection<ProviderReservationInfo> _readOnlyProviderReservationInfos;
        private List<ProviderReservationInfo> _underlyingProviderReservationInfos;
        private List<ProviderReservationInfo> UnderlyingProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _underlyingProviderReservationInfos;
            }
        }

        /// <summary>
        /// Single-item constructor: each argument is null-checked and then appended straight to its
        /// list. It skips the count validation that the Add methods perform.
        /// </summary>
        public OriginalReservation(AirSegment airSegment, Person bookingTraveler, ProviderReservationInfo providerReservationInfo)
        {
            // All three checks come before the first Add.
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);

            UnderlyingAirSegments.Add(airSegment);
            UnderlyingBookingTravelers.Add(bookingTraveler);
            UnderlyingProviderReservationInfos.Add(providerReservationInfo);
        }
        /// <summary>
        /// Collection constructor: rejects null and empty inputs, then fills the lists through the
        /// batch Add methods, so the count check applies to each collection.
        /// </summary>
        public OriginalReservation(ICollection<AirSegment> airSegments, ICollection<Person> bookingTravelers, ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            // Count is read only after these null checks.
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);

            // REQUIRED
            if (airSegments.Count == 0 || bookingTravelers.Count == 0 || providerReservationInfos.Count == 0)
            {
                // Thrown when any one collection is empty. For example, 2 segments, 1 traveler and
                // 0 provider infos stop here before anything is added, since this test precedes
                // the three Add calls.
                throw new ArgumentException("Cannot create an Original Reservation object without at least one AirSegment, BookingTraveler and ProviderReservationInfo objects.");
            }

            // Segments, then travelers, then provider infos; each call checks only its own
            // collection's Count against the limit.
            AddAirSegment(airSegments);
            AddBookingTraveler(bookingTravelers);
            AddProviderReservationInfo(providerReservationInfos);
        }

        /// <summary>
        /// Callers read segments here and add them through AddAirSegment.
        /// </summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        public ReadOnlyCollection<Person> BookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }
        /// <summary>
        /// Read-only; new entries come through AddProviderReservationInfo.
        /// </summary>
        public ReadOnlyCollection<ProviderReservationInfo> ProviderReservationInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationInfos, ref _readOnlyProviderReservationInfos);
                return _readOnlyProviderReservationInfos;
            }
        }

        /// <summary>
        /// Passes 1 as the incoming count and 400 as the limit. Appends only if the validator
        /// returns null or empty text; otherwise returns that text and leaves the list unchanged.
        /// </summary>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            string errorText = ValidationHelper.ValidateMaximumInCollection<AirSegment>(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingAirSegments.Add(airSegment);
            }

            return errorText;
        }
        /// <summary>
        /// Batch form: one check against airSegments.Count, then AddRange adds every item or none.
        /// The items themselves are not null-checked.
        /// </summary>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            string errorText = ValidationHelper.ValidateMaximumInCollection<AirSegment>(UnderlyingAirSegments, string.Empty, "AirSegment", airSegments.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return errorText;
        }
        /// <summary>
        /// Same single-item flow as AddAirSegment, for travelers.
        /// </summary>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            string errorText = ValidationHelper.ValidateMaximumInCollection<Person>(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingBookingTravelers.Add(bookingTraveler);
            }

            return errorText;
        }
        /// <summary>
        /// Same all-or-nothing batch flow, checked with bookingTravelers.Count.
        /// </summary>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            string errorText = ValidationHelper.ValidateMaximumInCollection<Person>(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", bookingTravelers.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingBookingTravelers.AddRange(bookingTravelers);
            }

            return errorText;
        }

        /// <summary>
        /// Same single-item flow, with "ProviderReservationInfo" as the name given to the
        /// validator.
        /// </summary>
        public string AddProviderReservationInfo(ProviderReservationInfo providerReservationInfo)
        {
            Verify.ArgumentIsNotNull("providerReservationInfo", providerReservationInfo);
            string errorText = ValidationHelper.ValidateMaximumInCollection<ProviderReservationInfo>(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingProviderReservationInfos.Add(providerReservationInfo);
            }

            return errorText;
        }
        /// <summary>
        /// Same all-or-nothing batch flow, checked with providerReservationInfos.Count; an empty
        /// collection adds nothing if accepted.
        /// </summary>
        public string AddProviderReservationInfo(ICollection<ProviderReservationInfo> providerReservationInfos)
        {
            Verify.ArgumentIsNotNull("providerReservationInfos", providerReservationInfos);
            string errorText = ValidationHelper.ValidateMaximumInCollection<ProviderReservationInfo>(UnderlyingProviderReservationInfos, string.Empty, "ProviderReservationInfo", providerReservationInfos.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingProviderReservationInfos.AddRange(providerReservationInfos);
            }

            return errorText;
        }
    }
}
