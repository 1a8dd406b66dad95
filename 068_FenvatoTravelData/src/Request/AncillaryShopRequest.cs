using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// An ancillary service shopping request for an existing booking. A host reservation is always
    /// required; passengers, air segments and optional services are optional additions.
    /// </summary>
    public class AncillaryShopRequest : BaseRequest
    {
        #region Private Field Members

        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService> _underlyingOptionalServices;
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;

        #endregion

        #region Underlying Property Members
        /// <summary>
        /// The private Underlying properties set up the list and its read-only view on first use,
        /// in the same way as the public getters.
        /// </summary>
        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }

        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _underlyingBookingTravelers;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Create an ancillary shopping request based only on host reservation information.
        /// </summary>
        /// <param name="hostReservation">Reservation information which contains a locator code with or without a host code</param>
        public AncillaryShopRequest(HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);
            HostReservation = hostReservation;
        }

        /// <summary>
        /// Create an ancillary shopping request based on host reservation and passenger information.
        /// </summary>
        /// <param name="hostReservation">Reservation information which contains a locator code with or without a host code</param>
        /// <param name="passengers">A list of passengers to pass along with a host reservation</param>
        public AncillaryShopRequest(HostReservation hostReservation, ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);
            Verify.ArgumentIsNotNull("passengers", passengers);
            HostReservation = hostReservation;
            // The validation string is discarded, so a constructor given more than 400 passengers
            // creates a request with none of them added instead of throwing.
            AddPassenger(passengers);
        }

        /// <summary>
        /// Create an ancillary shopping request based on host reservation and air segment information.
        /// </summary>
        /// <param name="hostReservation">Reservation information which contains a locator code with or without a host code</param>
        /// <param name="airSegments">A list of air segments to pass along with a host reservation</param>
        public AncillaryShopRequest(HostReservation hostReservation, ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            HostReservation = hostReservation;
            // As with passengers, too many segments leave the list empty with no error raised.
            AddAirSegment(airSegments);
        }

        /// <summary>
        /// Create an ancillary shopping request which contains reservation, passenger and air segment information.
        /// </summary>
        /// <param name="hostReservation">Reservation information which contains a locator code with or without a host code</param>
        /// <param name="passengers">A list of passengers to pass along with a host reservation</param>
        /// <param name="airSegments">A list of air segments to pass along with a host reservation</param>
        public AncillaryShopRequest(HostReservation hostReservation, ICollection<Person> passengers, ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);
            Verify.ArgumentIsNotNull("passengers", passengers);
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            HostReservation = hostReservation;
            // Passengers are added before segments, and each is validated on its own against its
            // own limit of 400.
            AddPassenger(passengers);
            AddAirSegment(airSegments);
        }

        #endregion

        #region Class Properties
        /// <summary>
        /// A list of the air segments associated with a request
        /// </summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// The locator code to use when making a shopping request
        /// </summary>
        public HostReservation HostReservation { get; private set; }

        /// <summary>
        /// Information about request modifiers that should be used when making an ancillary shopping request
        /// </summary>
        public OptionalServiceModifier OptionalServiceModifier { get; internal set; }

        /// <summary>
        /// A list of the passengers associated with a booking
        /// </summary>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// A list of the optional services to use when making an ancillary purchase request
        /// </summary>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Adds an air segment to the request
        /// </summary>
        /// <param name="airSegment">The air segment to add to the request</param>
        /// <returns>String</returns>
        public string AddAirSegment(AirSegment airSegment)
        {
            // Unlike the other single-item Add methods, there is no null check here, so a null
            // segment can be added.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingAirSegments.Add(airSegment);
            }
            return result;
        }

        /// <summary>
        /// Adds a number of air segments to the request
        /// </summary>
        /// <param name="airSegments">A list of air segments to add to the request</param>
        /// <returns>String</returns>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", airSegments.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingAirSegments.AddRange(airSegments);
            }
            return result;
        }

        /// <summary>
        /// Adds a passenger to the request
        /// </summary>
        /// <param name="passenger">The passenger to add to the request</param>
        /// <returns>String</returns>
        public string AddPassenger(Person passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", 1, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingBookingTravelers.Add(passenger);
            }
            return result;
        }

        /// <summary>
        /// Adds a number of passengers to the request
        /// </summary>
        /// <param name="passengers">A list of passengers to add to the request</param>
        /// <returns>String</returns>
        public string AddPassenger(ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);
            // The whole batch is checked against the 400 limit before anything is added, so the
            // add is all or nothing.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", passengers.Count, 400);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingBookingTravelers.AddRange(passengers);
            }
            return result;
        }

        /// <summary>
        /// Adds an optional service to the request
        /// </summary>
        /// <param name="optionalService">The optional service to add to the request</param>
        /// <returns>String</returns>
        public string AddOptionalService(OptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);
            // Optional services have no limit and no validation, so the returned string is always
            // empty.
            UnderlyingOptionalServices.Add(optionalService);
            return string.Empty;
        }

        /// <summary>
        /// Adds a number of optional services to the request
        /// </summary>
        /// <param name="optionalServices">A list of optional services to add to the request</param>
        /// <returns>String</returns>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            UnderlyingOptionalServices.AddRange(optionalServices);
            return string.Empty;
        }

        #endregion
    }
}
