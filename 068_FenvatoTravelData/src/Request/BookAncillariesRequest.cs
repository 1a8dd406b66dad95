/*
 * Collects everything an ancillary booking needs: book actions, travelers and host reservations,
 * plus optional air segments, host tokens, payments, payment methods, special service requests and
 * a confirmation email. Each kind of item is kept in a private list paired with a
 * ReadOnlyCollection view, and both fields start null. The public and private property for a kind
 * both call CommonHelper.InitializeUnderlyingListAndReadOnlyCollection with the two fields by ref
 * before returning one of them, so it does not matter which is read first. The Add methods ask
 * ValidationHelper.ValidateMaximumInCollection for a message, append only when that message is
 * null or empty, and return it rather than throwing. The collection constructors chain those Add
 * methods and turn the first non-empty message into an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData.Domain.Book;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Request for booking ancillaries, built on BaseRequest. Its lists are exposed only as
    /// ReadOnlyCollection properties, so outside code grows them through the Add methods, which
    /// apply the limits for each kind.
    /// </summary>
    public class BookAncillariesRequest : BaseRequest
    {
        /// <summary>
        /// Limit given to the validator for book actions; every other kind in this class uses 400.
        /// Example: with two actions already stored, adding two more asks the validator whether a
        /// count of 2 fits against 3.
        /// </summary>
        private const int MaxBookingActions = 3;
        /// <summary>
        /// Each kind has two fields: the list this class appends to, and the read-only view handed
        /// out publicly. In this class both are only assigned by the helper called from the
        /// matching properties, so read them through a property and not directly.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<AncillaryBookAction> _readOnlyAncillaryBookActions;
        private List<AncillaryBookAction> _underlyingAncillaryBookActions;
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;
        private ReadOnlyCollection<HostReservation> _readOnlyHostReservations;
        private List<HostReservation> _underlyingHostReservations;
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<PaymentInfo> _readOnlyPaymentInfos;
        private List<PaymentInfo> _underlyingPaymentInfos;
        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;
        private List<PaymentMethod> _underlyingPaymentMethods;
        private ReadOnlyCollection<SpecialServiceRequest> _readOnlySpecialServiceRequests;
        private List<SpecialServiceRequest> _underlyingSpecialServiceRequests;

        /// <summary>
        /// Constructor for one action, one traveler and one reservation. After the null checks it
        /// appends straight to the private lists, so no limit check runs; a single item per list is
        /// below both 3 and 400.
        /// </summary>
        public BookAncillariesRequest(AncillaryBookAction bookAction
            , Person bookingTraveler
            , HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("bookAction", bookAction);
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // The Underlying property runs the helper before returning the list, which is why Add
            // can be called here without creating the list first.
            this.UnderlyingBookingActions.Add(bookAction);
            this.UnderlyingBookingTravelers.Add(bookingTraveler);
            this.UnderlyingHostReservations.Add(hostReservation);
        }

        /// <summary>
        /// Builds a request from collections of actions and travelers plus one host reservation.
        /// Empty collections are rejected before anything is stored. Actions, then travelers, then
        /// the reservation are added in that order, and each step runs only if the one before
        /// returned no message.
        /// </summary>
        public BookAncillariesRequest(ICollection<AncillaryBookAction> bookActions
            , ICollection<Person> bookingTravelers
            , HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("bookActions", bookActions);
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // Only the two collections need a count check here; the single reservation is covered
            // by the null check above, even though the message names all three.
            if (bookActions.Count == 0
                || bookingTravelers.Count == 0)
            {
                throw new ArgumentException("Cannot create a request to Book Ancillaries without at least one AncillaryBookAction, BookingTraveler and HostReservation.");
            }

            // Goes through the limited batch path, so the MaxBookingActions limit applies here.
            // Example: passing 4 actions asks the validator about 4 against 3, and any message it
            // returns is thrown below.
            string validationResult = this.AddAncillaryBookAction(bookActions);

            if (string.IsNullOrEmpty(validationResult))
            {
                validationResult = this.AddBookingTraveler(bookingTravelers);

                if (string.IsNullOrEmpty(validationResult))
                {
                    // The one reservation is appended directly, without a limit check, into a list
                    // that nothing else has filled yet.
                    this.UnderlyingHostReservations.Add(hostReservation);
                }
            }

            // A non-empty message from either Add call ends construction with an exception, so the
            // caller never gets back a half-filled request.
            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }
        }

        /// <summary>
        /// Same flow as the constructor above, except that host reservations also arrive as a
        /// collection. That collection must be non-empty too, and it is added through
        /// AddHostReservation with the 400 limit.
        /// </summary>
        public BookAncillariesRequest(ICollection<AncillaryBookAction> bookActions
            , ICollection<Person> bookingTravelers
            , ICollection<HostReservation> hostReservations)
        {
            Verify.ArgumentIsNotNull("bookActions", bookActions);
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            Verify.ArgumentIsNotNull("hostReservations", hostReservations);

            if (bookActions.Count == 0
                || bookingTravelers.Count == 0
                || hostReservations.Count == 0)
            {
                throw new ArgumentException("Cannot create a request to Book Ancillaries without at least one AncillaryBookAction, BookingTraveler and HostReservation.");
            }

            string validationResult = this.AddAncillaryBookAction(bookActions);

            if (string.IsNullOrEmpty(validationResult))
            {
                validationResult = this.AddBookingTraveler(bookingTravelers);

                if (string.IsNullOrEmpty(validationResult))
                {
                    // Reservations are added last, and only after both the actions and the
                    // travelers were accepted.
                    this.AddHostReservation(hostReservations);
                }
            }

            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }
        }

        /// <summary>
        /// Gets the air segments.
        /// </summary>
        /// <value>
        /// The air segments.
        /// </value>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            // Calls the helper before returning so the view is never handed out unset.
            // UnderlyingAirSegments makes the same call on the same field pair, so either property
            // can be the first to touch these fields.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAirSegments, ref this._readOnlyAirSegments);
                return this._readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets the ancillary booking actions.
        /// </summary>
        /// <value>
        /// The ancillary booking actions.
        /// </value>
        public ReadOnlyCollection<AncillaryBookAction> AncillaryBookActions
        {
            // Read-only view of the actions added by the constructors or AddAncillaryBookAction;
            // its size is bounded by MaxBookingActions only for items that went through the Add
            // methods.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAncillaryBookActions, ref this._readOnlyAncillaryBookActions);
                return this._readOnlyAncillaryBookActions;
            }
        }

        /// <summary>
        /// Gets the booking travelers.
        /// </summary>
        /// <value>
        /// The booking travelers.
        /// </value>
        public ReadOnlyCollection<Person> BookingTravelers
        {
            // Read-only view of the travelers. A constructor always supplies at least one, and
            // more can be added with AddBookingTraveler.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingTravelers, ref this._readOnlyBookingTravelers);
                return this._readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// Assigned only by AddEmailAddress; stays null until that method is called.
        /// </summary>
        public EmailRequest ConfirmationEmail { get; private set; }
        /// <summary>
        /// Gets the host reservations.
        /// </summary>
        /// <value>
        /// The host reservations.
        /// </value>
        public ReadOnlyCollection<HostReservation> HostReservations
        {
            // Read-only view of the host reservations. Every constructor stores at least one.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostReservations, ref this._readOnlyHostReservations);
                return this._readOnlyHostReservations;
            }
        }

        /// <summary>
        /// Gets the host tokens.
        /// </summary>
        /// <value>
        /// The host tokens.
        /// </value>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            // No constructor fills this list, so it stays empty until AddHostToken is called.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostTokens, ref this._readOnlyHostTokens);
                return this._readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Read-only view of the payment entries, filled only through AddPayment.
        /// </summary>
        public ReadOnlyCollection<PaymentInfo>  Payments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentInfos, ref this._readOnlyPaymentInfos);
                return this._readOnlyPaymentInfos;
            }
        }

        /// <summary>
        /// Despite the singular name, this returns the whole collection of payment methods added by
        /// AddPaymentMethod.
        /// </summary>
        public ReadOnlyCollection<PaymentMethod> PaymentMethod
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentMethods, ref this._readOnlyPaymentMethods);
                return this._readOnlyPaymentMethods;
            }
        }
        /// <summary>
        /// Gets the special service requests.
        /// </summary>
        /// <value>
        /// The special service requests.
        /// </value>
        public ReadOnlyCollection<SpecialServiceRequest> SpecialServiceRequests
        {
            // Read-only view of the special service requests, filled only through
            // AddSpecialServiceRequest.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingSpecialServiceRequests, ref this._readOnlySpecialServiceRequests);
                return this._readOnlySpecialServiceRequests;
            }
        }

        /// <summary>
        /// Gets the underlying air segments.
        /// </summary>
        /// <value>
        /// The underlying air segments.
        /// </value>
        private List<AirSegment> UnderlyingAirSegments
        {
            // Private list that the Add methods append to; outside code only sees it through
            // AirSegments.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AirSegment>(ref this._underlyingAirSegments, ref this._readOnlyAirSegments);
                return this._underlyingAirSegments;
            }
        }

        /// <summary>
        /// Gets the underlying booking actions.
        /// </summary>
        /// <value>
        /// The underlying booking actions.
        /// </value>
        private List<AncillaryBookAction> UnderlyingBookingActions
        {
            // The list behind AncillaryBookActions. The single-item constructor writes to it
            // directly, and everything else goes through AddAncillaryBookAction.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAncillaryBookActions, ref this._readOnlyAncillaryBookActions);
                return this._underlyingAncillaryBookActions;
            }
        }

        /// <summary>
        /// Gets the underlying booking travelers.
        /// </summary>
        /// <value>
        /// The underlying booking travelers.
        /// </value>
        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingTravelers, ref this._readOnlyBookingTravelers);
                return this._underlyingBookingTravelers;
            }
        }

        /// <summary>
        /// Gets the underlying host reservations.
        /// </summary>
        /// <value>
        /// The underlying host reservations.
        /// </value>
        private List<HostReservation> UnderlyingHostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostReservations, ref this._readOnlyHostReservations);
                return this._underlyingHostReservations;
            }
        }

        /// <summary>
        /// Gets the underlying host tokens.
        /// </summary>
        /// <value>
        /// The underlying host tokens.
        /// </value>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingHostTokens, ref this._readOnlyHostTokens);
                return this._underlyingHostTokens;
            }
        }

        private List<PaymentInfo> UnderlyingPaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentInfos, ref this._readOnlyPaymentInfos);
                return this._underlyingPaymentInfos;
            }
        }

        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentMethods, ref this._readOnlyPaymentMethods);
                return this._underlyingPaymentMethods;
            }
        }

        /// <summary>
        /// Gets the underlying special service requests.
        /// </summary>
        /// <value>
        /// The underlying special service requests.
        /// </value>
        private List<SpecialServiceRequest> UnderlyingSpecialServiceRequests
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingSpecialServiceRequests, ref this._readOnlySpecialServiceRequests);
                return this._underlyingSpecialServiceRequests;
            }
        }

        /// <summary>
        /// Adds the air segment.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the airSegment argument is null</exception>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // Passes the current list, a count of 1 and the limit 400. The segment is appended
            // only when the returned message is null or empty, and the message is returned either
            // way so the caller decides what to do with it.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingAirSegments.Add(airSegment);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the air segment.
        /// </summary>
        /// <param name="airSegments">The air segments.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the airSegments argument is null</exception>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // Asks the validator once for the whole batch and appends with a single AddRange, so
            // either every segment is added or none is.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(airSegments, string.Empty, "AirSegment", airSegments.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingAirSegments.AddRange(airSegments);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the booking action.
        /// </summary>
        /// <param name="ancillaryBookAction">The booking action.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the ancillaryBookAction argument is null</exception>
        public string AddAncillaryBookAction(AncillaryBookAction ancillaryBookAction)
        {
            Verify.ArgumentIsNotNull("ancillaryBookAction", ancillaryBookAction);

            // Uses MaxBookingActions in place of 400. Example: with three actions stored, this
            // asks about 1 more against 3, and the action is appended only if no message comes
            // back.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingActions, string.Empty, "AncillaryBookAction", 1, MaxBookingActions);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingBookingActions.Add(ancillaryBookAction);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the booking action.
        /// </summary>
        /// <param name="ancillaryBookActions">The ancillary booking actions.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the ancillaryBookActions argument is null</exception>
        public string AddAncillaryBookAction(ICollection<AncillaryBookAction> ancillaryBookActions)
        {
            Verify.ArgumentIsNotNull("ancillaryBookAction", ancillaryBookActions);

            // Validates the whole batch against the stored list and adds it in one AddRange on
            // success, so a batch is never partly added. The collection constructors call this
            // overload first.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingActions, string.Empty, "AncillaryBookAction", ancillaryBookActions.Count, MaxBookingActions);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingBookingActions.AddRange(ancillaryBookActions);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the booking traveler.
        /// </summary>
        /// <param name="bookingTraveler">The booking traveler.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the bookingTraveler argument is null</exception>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            // Same single-item pattern as the other Add methods, with the traveler limit of 400.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingTravelers, string.Empty, "Booking Traveler", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingBookingTravelers.Add(bookingTraveler);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the booking traveler.
        /// </summary>
        /// <param name="bookingTravelers">The booking travelers.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the bookingTravelers argument is null</exception>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);

            // Checks the batch size against the stored travelers and appends all of them or none;
            // the collection constructors call this overload second.
            string validationResult = ValidationHelper.ValidateMaximumInCollection<Person>(this.UnderlyingBookingTravelers, string.Empty, "Booking Traveler", bookingTravelers.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingBookingTravelers.AddRange(bookingTravelers);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the host reservation.
        /// </summary>
        /// <param name="hostReservation">The host reservation.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the hostReservation argument is null</exception>
        public string AddHostReservation(HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // Single reservation, checked against the 400 limit before it is appended.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostReservations, string.Empty, "HostReservation", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingHostReservations.Add(hostReservation);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the host reservation.
        /// </summary>
        /// <param name="hostReservations">The host reservations.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the hostReservations argument is null</exception>
        public string AddHostReservation(ICollection<HostReservation> hostReservations)
        {
            Verify.ArgumentIsNotNull("hostReservations", hostReservations);

            // Batch reservations, validated as a whole and appended in one AddRange; the
            // three-collection constructor uses this overload.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostReservations, string.Empty, "HostReservation", hostReservations.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingHostReservations.AddRange(hostReservations);
            }

            return validationResult;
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

            // Host tokens can only enter through this method and its batch overload, each checked
            // against 400.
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

            // Appends all the tokens or none, depending on the single validator result.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingHostTokens.AddRange(hostTokens);
            }

            return validationResult;
        }

        public string AddPayment(PaymentInfo payment)
        {
            Verify.ArgumentIsNotNull("payment", payment);

            // Payment entries follow the same rule: one validator call, append on an empty
            // message, return the message.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPaymentInfos, string.Empty, "PaymentInfo", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingPaymentInfos.Add(payment);
            }

            return validationResult;
        }

        public string AddPayment(ICollection<PaymentInfo> payments)
        {
            Verify.ArgumentIsNotNull("payments", payments);

            // Batch of payments, checked as a whole against 400 and appended together.
            string validationResult = ValidationHelper.ValidateMaximumInCollection<PaymentInfo>(this.UnderlyingPaymentInfos, string.Empty, "PaymentInfo", payments.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingPaymentInfos.AddRange(payments);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the special service request.
        /// </summary>
        /// <param name="request">The special service request.</param>
        /// <returns>Message regarding the validation</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the request argument is null</exception>
        public string AddSpecialServiceRequest(SpecialServiceRequest request)
        {
            Verify.ArgumentIsNotNull("request", request);

            // Single special service request, checked against the 400 limit.
            string validationResult = ValidationHelper.ValidateMaximumInCollection<SpecialServiceRequest>(this.UnderlyingSpecialServiceRequests, string.Empty, "Special Service Request", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingSpecialServiceRequests.Add(request);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds the special service requests.
        /// </summary>
        /// <param name="requests">The special service requests.</param>
        /// <returns>
        /// Message regarding the validation
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the requests argument is null</exception>
        public string AddSpecialServiceRequest(ICollection<SpecialServiceRequest> requests)
        {
            Verify.ArgumentIsNotNull("requests", requests);

            // Batch of special service requests, all appended or none.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingSpecialServiceRequests, string.Empty, "Special Service Request", requests.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingSpecialServiceRequests.AddRange(requests);
            }

            return validationResult;
        }

        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("requests", paymentMethods);

            // Batch of payment methods, checked against the stored list with the limit 400 and
            // appended in one AddRange on success.
            string validationResult = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(this.UnderlyingPaymentMethods, string.Empty, "Special Service Request", paymentMethods.Count, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingPaymentMethods.AddRange(paymentMethods);
            }

            return validationResult;
        }

        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("requests", paymentMethod);

            // Single payment method; appended only when the validator returns no message.
            string validationResult = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(this.UnderlyingPaymentMethods, string.Empty, "Payment method Request", 1, 400);

            if (string.IsNullOrEmpty(validationResult))
            {
                this.UnderlyingPaymentMethods.Add(paymentMethod);
            }

            return validationResult;
        }

        /// <summary>
        /// Stores the given email as ConfirmationEmail, replacing any earlier one, and returns an
        /// empty string on success. There is no count limit here because only one value is kept.
        /// </summary>
        public string AddEmailAddress(EmailRequest emailAddress)
        {
            Verify.ArgumentIsNotNull("requests", emailAddress);

            if (emailAddress != null)
            {
                ConfirmationEmail = emailAddress;
            }
            else
            {
                return "Email address missing";
            }

            return string.Empty;
        }

    }
}
