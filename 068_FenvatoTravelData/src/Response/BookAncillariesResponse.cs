using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// A Booking Response Object containing a Booking Response Payload.
    /// </summary>
    public class BookAncillariesResponse : BaseResponse
    {
        #region Fields

        /// <summary>
        /// Each collection is kept as a private list plus a read-only view of it. Callers only ever
        /// get the view, and items are added only through the Add methods below.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment>               _underlyingAirSegments;

        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person>               _underlyingBookingTravelers;

        private ReadOnlyCollection<HostReservation> _readOnlyHostReservations;
        private List<HostReservation>               _underlyingHostReservations;

        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService>               _underlyingOptionalServices;

        private ReadOnlyCollection<AirFreeSeat> _readOnlyAirFreeSeats;
        private List<AirFreeSeat>               _underlyingFreeSeats;

        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;
        private List<PaymentMethod>               _underlyingPaymentMethods;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an Response with <see cref="OptionalService"/> objects that have been booked.
        /// </summary>
        /// <exception cref="ArgumentNullException">The specified <paramref name="optionalService" /> is null.</exception>
        /// <param name="optionalService">
        /// The OptionalService that has been booked.
        /// </param>
        public BookAncillariesResponse(OptionalService optionalService)
        {
            // A null service throws here, before anything is added. This means a response built by
            // this constructor always holds at least one optional service.
            Verify.ArgumentIsNotNull("optionalService", optionalService);
            UnderlyingOptionalServices.Add(optionalService);
        }

        /// <summary>
        /// Creates an Response with <see cref="OptionalService"/> objects that 
        /// have been booked and optionally <see cref="AirFreeSeat"/> objects.
        /// </summary>
        /// <param name="optionalServices">
        /// The OptionalServices that have been booked.
        /// </param>
        /// <param name="freeSeats">
        /// The AirFreeSeats that have been booked.
        /// </param>
        public BookAncillariesResponse(ICollection<OptionalService> optionalServices, ICollection<AirFreeSeat> freeSeats)
        {
            // Starts empty so that passing null for both collections builds an empty response
            // without throwing.
            var error = string.Empty;
            // A null collection is skipped rather than rejected. An empty, non-null collection
            // reaches AddOptionalService, which returns an error for it.
            if(optionalServices != null)
            {
                error = AddOptionalService(optionalServices);
            }
            // Free seats are added whether or not the optional-service step returned an error, and
            // the result of this call is stored in error.
            if (freeSeats != null)
            {
                error = AddFreeSeat(freeSeats);
            }
            // An error turns into an ArgumentException here, after both add steps have run. Any
            // items already added stay in the object being constructed.
            if (!string.IsNullOrEmpty(error))
            {
                throw new ArgumentException(error);
            }
        }

        /// <summary>
        /// Creates an empty <see cref="BookAncillariesResponse"/>.
        /// </summary>
        public BookAncillariesResponse() { }

        #endregion

        #region Properties

        /// <summary>
        /// AirSegment information for each OptionalService.
        /// </summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                // The public and private accessors call the same initializer, so whichever one is
                // used first creates the list and its read-only view together.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Booking Traveler information.
        /// </summary>
        public ReadOnlyCollection<Person> BookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// EmailRequest information to send a confirmation email of the OptionalServices or AirFreeSeats that were booked.
        /// </summary>
        public EmailRequest ConfirmationEmail { get; internal set; }

        /// <summary>
        /// Host reservation information for each OptionalService.
        /// </summary>
        public ReadOnlyCollection<HostReservation> HostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _readOnlyHostReservations;
            }
        }

        /// <summary>
        /// A list of OptionalServices that have been booked, such as Ancillaries.
        /// </summary>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// PaymentMethod information for each OptionalService.
        /// </summary>
        public ReadOnlyCollection<PaymentMethod> PaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _readOnlyPaymentMethods;
            }
        }

        /// <summary>
        /// Booking Reservation Locator Code.
        /// </summary>
        public string UniversalRecordLocatorCode { get; internal set; }

        /// <summary>
        /// The AirFreeSeat the passenger has pre-reserved.
        /// </summary>
        public ReadOnlyCollection<AirFreeSeat> AirFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingFreeSeats, ref _readOnlyAirFreeSeats);
                return _readOnlyAirFreeSeats;
            }
        }

        /// <summary>
        /// This is the only route for adding segments. The lists are private and the public view is
        /// read-only.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _underlyingBookingTravelers;
            }
        }

        private List<HostReservation> UnderlyingHostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _underlyingHostReservations;
            }
        }

        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }

        private List<AirFreeSeat> UnderlyingAirFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingFreeSeats, ref _readOnlyAirFreeSeats);
                return _underlyingFreeSeats;
            }
        }

        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection
                    (ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _underlyingPaymentMethods;
            }
        }

        #endregion

        #region Add Methods

        /// <summary>
        /// Adds the specified AirSegment to this <see cref="BookAncillariesResponse"/>
        ///  object after validating the AirSegment.
        /// </summary>
        /// <param name="airSegment">
        /// The AirSegment to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="AirSegment"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="airSegment"/> is null.
        /// </exception>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // The count passed is the number of items this call would add, which is 1, checked
            // against the limit of 400. The segment is added only when no error text comes back.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingAirSegments.Add(airSegment);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of AirSegment objects to this 
        /// <see cref="BookAncillariesResponse"/> object after 
        /// validating each AirSegment object.
        /// </summary>
        /// <param name="airSegments">
        /// The collection of AirSegment objects to add to the 
        /// UnderlyingAirSegments collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="AirSegment"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="airSegments" /> is null.
        /// </exception>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            // Unlike the other collection overloads, this check receives the incoming collection
            // itself, not UnderlyingAirSegments, with its own Count and the limit of 400.
            var error = ValidationHelper.ValidateMaximumInCollection(airSegments, string.Empty, "AirSegment", airSegments.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    // AddRange runs only after the check passes, so a rejected batch adds none of
                    // its items.
                    UnderlyingAirSegments.AddRange(airSegments);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified Person to this <see cref="BookAncillariesResponse"/>
        ///  object after validating the Person.
        /// </summary>
        /// <param name="bookingTraveler">
        /// The Booking Traveler to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="Person"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="bookingTraveler"/> is null.
        /// </exception>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            // One traveler is checked against the limit of 400. On an error nothing is added and
            // the text is returned for the caller to handle; nothing is thrown.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "Booking Traveler", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingBookingTravelers.Add(bookingTraveler);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of Booking Traveler ( Person ) objects to this 
        /// <see cref="BookAncillariesResponse"/> object after 
        /// validating each Person object.
        /// </summary>
        /// <param name="bookingTravelers">
        /// The collection of Booking Traveler ( Person ) objects to add to the 
        /// UnderlyingBookingTravelers collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="Person"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="bookingTravelers" /> is null.
        /// </exception>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            // The whole batch size is passed at once. For example, adding 3 travelers passes 3
            // with the limit of 400, and either all 3 are added or none are.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "Booking Traveler", bookingTravelers.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    // The null check covers only the collection, not its elements, so null entries
                    // inside it are added as they are.
                    UnderlyingBookingTravelers.AddRange(bookingTravelers);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified HostReservation to this <see cref="BookAncillariesResponse"/>
        ///  object after validating the HostReservation.
        /// </summary>
        /// <param name="hostReservation">
        /// The HostReservation to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="HostReservation"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="hostReservation"/> is null.
        /// </exception>
        public string AddHostReservation(HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // The same single-item limit check is used for every collection in these responses: a
            // count of 1 against 400.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostReservations, string.Empty, "HostReservation", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingHostReservations.Add(hostReservation);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of HostReservation objects to this 
        /// <see cref="BookAncillariesResponse"/> object after 
        /// validating each HostReservation object.
        /// </summary>
        /// <param name="hostReservations">
        /// The collection of HostReservation objects to add to the 
        /// UnderlyingHostReservations collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="HostReservation"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="hostReservations" /> is null.
        /// </exception>
        public string AddHostReservation(ICollection<HostReservation> hostReservations)
        {
            Verify.ArgumentIsNotNull("hostReservations", hostReservations);
            // The batch count is checked against the current host reservations and the limit of
            // 400 before anything is added.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostReservations, string.Empty, "HostReservation", hostReservations.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingHostReservations.AddRange(hostReservations);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified OptionalService to this <see cref="BookAncillariesResponse"/> object 
        /// after validating the OptionalService.
        /// </summary>
        /// <param name="optionalService">
        /// The OptionalService to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="OptionalService"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="optionalService"/> is null.
        /// </exception>
        public string AddOptionalService(OptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            // One service is checked against the limit of 400 before it is added.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptionalServices, string.Empty, "OptionalService", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingOptionalServices.Add(optionalService);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of OptionalService objects to this 
        /// <see cref="BookAncillariesResponse"/> object after checking that the collection is not empty.
        /// </summary>
        /// <param name="optionalServices">
        /// The collection of OptionalService objects to add to the 
        /// UnderlyingOptionalService collection.
        /// </param>
        /// <returns>
        /// If the collection is empty, nothing will be added to the
        /// underlying collection and the validation error will be returned.
        /// Otherwise an empty string is returned.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="optionalServices" /> is null.
        /// </exception>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            // The batch overload checks only that the collection is not empty. It does not pass
            // the count to the 400 limit check used elsewhere.
            var error = ValidateOptionalServices(optionalServices);

            if (string.IsNullOrEmpty(error))
            {
                    // An empty collection gets this far only when no error was returned, so
                    // zero-item batches never reach AddRange.
                    UnderlyingOptionalServices.AddRange(optionalServices);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified PaymentMethod to this <see cref="BookAncillariesResponse"/>
        ///  object after validating the PaymentMethod.
        /// </summary>
        /// <param name="paymentMethod">
        /// The PaymentMethod to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="PaymentMethod"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="paymentMethod"/> is null.
        /// </exception>
        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("paymentMethod", paymentMethod);

            // One payment method is checked against the limit of 400. The method returns the error
            // text and does not throw.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingPaymentMethods.Add(paymentMethod);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of PaymentMethod objects to this 
        /// <see cref="BookAncillariesResponse"/> object after 
        /// validating each PaymentMethod object.
        /// </summary>
        /// <param name="paymentMethods">
        /// The collection of PaymentMethod objects to add to the 
        /// UnderlyingPaymentMethods collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="PaymentMethod"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="paymentMethods" /> is null.
        /// </exception>
        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("paymentMethods", paymentMethods);
            // The batch size is passed as the count, so the whole batch is either added or
            // rejected together.
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", paymentMethods.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                    UnderlyingPaymentMethods.AddRange(paymentMethods);

            }
            return error;
        }

        /// <summary>
        /// Adds the specified <see cref="AirFreeSeat"/> to this <see cref="BookAncillariesResponse"/>
        ///  object after validating the AirFreeSeat.
        /// </summary>
        /// <param name="freeSeat">
        /// The AirFreeSeat to add to the underlying collection.
        /// </param>
        /// <returns>
        /// If there are any issues, the <see cref="AirFreeSeat"/> will not
        /// be added to the underlying collection and the validation error
        /// will be returned. If there are no errors, the returned
        /// string is null or empty.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="freeSeat"/> is null.
        /// </exception>
        public string AddFreeSeat(AirFreeSeat freeSeat)
        {
            Verify.ArgumentIsNotNull("freeSeat", freeSeat);
            // One seat is checked against the limit of 400 before it is added.
            var error = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingAirFreeSeats, string.Empty, "AirFreeSeat", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingAirFreeSeats.Add(freeSeat);
            }
            return error;
        }

        /// <summary>
        /// Adds the specified collection of <see cref="AirFreeSeat"/> objects to this
        /// <see cref="BookAncillariesResponse"/> object.
        /// </summary>
        /// <param name="freeSeats">
        /// The collection of the AirFreeSeat to add to the underlying collection.
        /// </param>
        /// <returns>
        /// Always an empty string.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The specified <paramref name="freeSeats"/> is null.
        /// </exception>
        public string AddFreeSeat(ICollection<AirFreeSeat> freeSeats)
        {
            // This overload has no limit or emptiness check. Any non-null collection is appended
            // in full, and an empty one adds nothing.
            Verify.ArgumentIsNotNull("freeSeats", freeSeats);
            UnderlyingAirFreeSeats.AddRange(freeSeats);
            return string.Empty;
        }

        #endregion

        #region Validate Methods

        /// <summary>
        /// Used only by the optional-service batch overload. It returns empty text for one or more
        /// items and a message for zero.
        /// </summary>
        private static string ValidateOptionalServices(ICollection<OptionalService> optionalServices)
        {
            if (optionalServices.Count == 0)
            {
                return "Cannot create an BookAncillariesResponse with an empty collection of OptionalService objects.";
            }
            return string.Empty;
        }

        #endregion
    }
}
