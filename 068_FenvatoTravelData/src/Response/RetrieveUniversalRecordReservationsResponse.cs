using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// This class represents the response of the Retrieve Reservations in a Universal Record for a particular passenger call.
    /// </summary>
    public class RetrieveUniversalRecordReservationsResponse : BaseResponse
    {
        #region Private Variables

        /// <summary>
        /// Each collection is kept as a pair of fields: a private list that the Add methods write
        /// to, and a read-only collection that the public getters hand out.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;
        private ReadOnlyCollection<HostReservation> _readOnlyHostReservations;
        private List<HostReservation> _underlyingHostReservations;
        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService> _underlyingOptionalServices;
        private ReadOnlyCollection<SpecialServiceRequest> _readOnlySpecialServiceRequests;
        private List<SpecialServiceRequest> _underlyingSpecialServiceRequests;

        #endregion

        #region Private Properties

        /// <summary>
        /// Every access to a list goes through the shared helper first, so the add methods never
        /// read the backing field before the helper has run on it.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                // This runs on every read, so it must stay cheap and must not replace a list that
                // already holds items.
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

        private List<HostReservation> UnderlyingHostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _underlyingHostReservations;
            }
        }

        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }

        private List<SpecialServiceRequest> UnderlyingSpecialServiceRequests
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequests, ref _readOnlySpecialServiceRequests);
                return _underlyingSpecialServiceRequests;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveUniversalRecordReservationsResponse"/> class.
        /// </summary>
        public RetrieveUniversalRecordReservationsResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveUniversalRecordReservationsResponse"/> class.
        /// </summary>
        /// <param name="locatorCode">The locator code given by the Fenvato or Worldspan system.</param>
        /// <param name="status">The status of the Universal Record.</param>
        public RetrieveUniversalRecordReservationsResponse(string locatorCode, UniversalRecordStatus status)
        {
            // A record with no locator code cannot be created through this constructor; a null or
            // empty value stops construction here.
            Verify.ArgumentIsNotNullOrEmpty("locatorCode", locatorCode);

            // LocatorCode and Status have private setters, so this constructor is the only place
            // outside the class body where they are set.
            this.LocatorCode = locatorCode;
            this.Status = status;
        }

        /// <summary>
        /// Gets a read only collection of Air Segments for the passenger.
        /// </summary>
        /// <value>A read only collection of Air Segments for the passenger.</value>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            // The public getter runs the same helper as the private one, so callers and the add
            // methods work with the same pair of fields.
            get
            {
                // Callers get the read-only view, so items can only be added through the Add
                // methods, where the limits are checked.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets a read only collection of Booking Travelers for the Universal Record.
        /// </summary>
        /// <value>A read only collection of Booking Travelers for the Universal Record.</value>
        public ReadOnlyCollection<Person> BookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// Gets an optional create date of the Universal Record.
        /// </summary>
        /// <value>An optional create date of the Universal Record.</value>
        public DateTime? CreateDate { get; internal set; }

        /// <summary>
        /// Gets a read only collection of Host Reservations for the Universal Record.
        /// </summary>
        /// <value>A read only collection of Host Reservations for the Universal Record.</value>
        public ReadOnlyCollection<HostReservation> HostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _readOnlyHostReservations;
            }
        }

        /// <summary>
        /// Gets the locator code given by the Fenvato or Worldspan system.
        /// </summary>
        /// <value>The locator code.</value>
        public string LocatorCode { get; private set; }

        /// <summary>
        /// Gets or sets the record locator.
        /// </summary>
        /// <value>The record locator.</value>
        [Obsolete("This property is now obsolete and won't be supported any longer. This will be removed in Smartpoint version 7.4")]
        public string RecordLocator { get; set; }

        /// <summary>
        /// Gets an optional message describing the reason the Universal Record is locked.
        /// </summary>
        /// <value>An optional message describing the reason the Universal Record is locked.</value>
        public string LockReason { get; internal set; }

        /// <summary>
        /// Gets a read only collection of Optional Services for the Universal Record.
        /// </summary>
        /// <value>A read only collection of Optional Services for the Universal Record.</value>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// Gets the optional Payment Method.
        /// </summary>
        /// <value>The optional Payment Method.</value>
        public PaymentMethod PaymentMethod { get; internal set; }

        /// <summary>
        /// Gets an optional locator code for the Saved Trip.
        /// </summary>
        /// <value>An optional locator code for the Saved Trip.</value>
        public string SavedTripLocatorCode { get; internal set; }

        /// <summary>
        /// Gets a read only collection of Special Service Requests for the Universal Record.
        /// </summary>
        /// <value>A read only collection of Special Service Requests for the Universal Record.</value>
        public ReadOnlyCollection<SpecialServiceRequest> SpecialServiceRequests
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequests, ref _readOnlySpecialServiceRequests);
                return _readOnlySpecialServiceRequests;
            }
        }

        /// <summary>
        /// Gets the status of the Universal Record.
        /// </summary>
        /// <value> The status of the Universal Record.</value>
        public UniversalRecordStatus Status { get; private set; }

        /// <summary>
        /// Gets the version of the UR.
        /// </summary>
        /// <value>The version of the UR.</value>
        public string Version { get; internal set; }

        /// <summary>
        /// Adds an Air Segment to the collection.
        /// </summary>
        /// <param name="airSegment">The Air Segment to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddAirSegment(AirSegment airSegment)
        {
            // A null segment fails here, before the limit check, so a null never counts toward the
            // maximum.
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // Make sure we aren't going over the allowed maximum number of Air Segments
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingAirSegments,
                string.Empty,
                "AirSegment",
                1,
                400);

            // An empty message means the limit check passed; the segment is added only then, and
            // the same message goes back to the caller.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingAirSegments.Add(airSegment);
            }

            // Callers must check this return value, because an add that breaks the limit does not
            // throw; the item is simply not stored.
            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of Air Segments to the collection.
        /// </summary>
        /// <param name="airSegments">The collection of Air Segments to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            // Only the collection reference is checked here; items inside it are not checked for
            // null.
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // Make sure we aren't going over the allowed maximum number of Air Segments
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingAirSegments,
                string.Empty,
                "AirSegment",
                airSegments.Count,
                400);

            // The whole batch is checked as one: airSegments.Count is passed as the number being
            // added, so the batch is either added in full or not at all. For example, 400 is the
            // limit passed whether one segment or fifty are being added.
            if (string.IsNullOrEmpty(validationMessage))
            {
                // AddRange keeps the order of the incoming collection, after any segments already
                // held.
                this.UnderlyingAirSegments.AddRange(airSegments);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a Booking Traveler to the collection.
        /// </summary>
        /// <param name="bookingTraveler">The Booking Traveler to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            // A null traveller fails here, before the limit check.
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            // Make sure we aren't going over the allowed maximum number of Booking Travelers
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingBookingTravelers,
                string.Empty,
                "BookingTraveler",
                1,
                400);

            // The traveller is added only when the limit check returns no message.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingBookingTravelers.Add(bookingTraveler);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of Booking Travelers to the collection.
        /// </summary>
        /// <param name="bookingTravelers">The collection of Booking Travelers to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            // Only the collection reference is checked; its items are not.
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);

            // Make sure we aren't going over the allowed maximum number of Booking Travelers
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingBookingTravelers,
                string.Empty,
                "BookingTraveler",
                bookingTravelers.Count,
                400);

            // The batch size goes into the check as one count, so a batch that would pass the
            // maximum adds none of its travellers.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingBookingTravelers.AddRange(bookingTravelers);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a Host Reservation to the collection.
        /// </summary>
        /// <param name="hostReservation">The Host Reservation to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddHostReservation(HostReservation hostReservation)
        {
            // A null host reservation fails here, before the limit check.
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // Make sure we aren't going over the allowed maximum number of Host Reservations
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingHostReservations,
                string.Empty,
                "HostReservation",
                1,
                400);

            // The reservation is added only when the limit check returns no message.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingHostReservations.Add(hostReservation);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of Host Reservations to the collection.
        /// </summary>
        /// <param name="hostReservations">The collection of Host Reservations to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddHostReservation(ICollection<HostReservation> hostReservations)
        {
            // Only the collection reference is checked; its items are not.
            Verify.ArgumentIsNotNull("hostReservations", hostReservations);

            // Make sure we aren't going over the allowed maximum number of Host Reservations
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingHostReservations,
                string.Empty,
                "HostReservation",
                hostReservations.Count,
                400);

            // Either the whole set of host reservations is added or none of it is, depending on
            // the single check above.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingHostReservations.AddRange(hostReservations);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds an Optional Service to the collection.
        /// </summary>
        /// <param name="optionalService">The Optional Service to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddOptionalService(OptionalService optionalService)
        {
            // A null optional service fails here, before the limit check.
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            // Make sure we aren't going over the allowed maximum number of Optional Services
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingOptionalServices,
                string.Empty,
                "OptionalService",
                1,
                400);

            // The service is added only when the limit check returns no message.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingOptionalServices.Add(optionalService);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of Optional Services to the collection.
        /// </summary>
        /// <param name="optionalServices">The collection of Optional Services to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            // Only the collection reference is checked here.
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            // No limit check runs on this path, so it always returns an empty string.
            this.UnderlyingOptionalServices.AddRange(optionalServices);
            return string.Empty;
        }

        /// <summary>
        /// Adds a Special Service Request to the collection.
        /// </summary>
        /// <param name="request">The Special Service Request to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSpecialServiceRequest(SpecialServiceRequest request)
        {
            // A null request fails here, before the limit check.
            Verify.ArgumentIsNotNull("request", request);

            // The label passed here is "Special Service Request", with spaces, unlike the labels
            // used for the other collections.
            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingSpecialServiceRequests,
                string.Empty,
                "Special Service Request",
                1,
                400);

            // The request is added only when the limit check returns no message.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingSpecialServiceRequests.Add(request);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds a collection of Special Service Requests to the collection.
        /// </summary>
        /// <param name="requests">The collection of Special Service Requests to be added.</param>
        /// <returns>An empty string if the item was successfully added, or an error message if something went wrong.</returns>
        public string AddSpecialServiceRequest(ICollection<SpecialServiceRequest> requests)
        {
            // Only the collection reference is checked; its items are not.
            Verify.ArgumentIsNotNull("requests", requests);

            var validationMessage = ValidationHelper.ValidateMaximumInCollection(
                this.UnderlyingSpecialServiceRequests,
                string.Empty,
                "Special Service Request",
                requests.Count,
                400);

            // The batch count is checked as one, so either all requests are added or none are.
            if (string.IsNullOrEmpty(validationMessage))
            {
                this.UnderlyingSpecialServiceRequests.AddRange(requests);
            }

            return validationMessage;
        }
    }
}
