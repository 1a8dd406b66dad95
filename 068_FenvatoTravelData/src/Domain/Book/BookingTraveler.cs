using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Seating;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Converters;
using System;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Domain.Book
{
    /// <summary>
    /// Represents a Booking Traveler element in an Agnostic XML request.
    /// Provides the Person information needed for a traveler.
    /// </summary>
    /// <example>
    ///     <BookingTraveler Age="OptionalAge" BookingTravelerRef="ReferenceKey" DOB="DateMonthYear" Gender="(M|F)" Nationality="Nationality"/>
    /// </example>
    public class BookingTraveler
    {
        #region Data Members and Properties

        /// <summary>
        /// Each list pairs a private backing List with a ReadOnlyCollection view; callers read
        /// through the view and add only through the Add methods, which enforce the limits.
        /// </summary>
        private ReadOnlyCollection<Address> _readOnlyAddresses;
        private List<Address> _underlyingAddresses;

        private ReadOnlyCollection<EmailRequest> _readOnlyEmails;
        private List<EmailRequest> _underlyingEmails;

        private ReadOnlyCollection<LoyaltyCard> _readOnlyLoyaltyCards;
        private List<LoyaltyCard> _underlyingLoyaltyCards;

        private ReadOnlyCollection<Phone> _readOnlyPhones;
        private List<Phone> _underlyingPhones;

        private ReadOnlyCollection<SeatAssignment> _readOnlySeatAssignments;
        private List<SeatAssignment> _underlyingSeatAssignments;

        private ReadOnlyCollection<SpecialServiceRequest> _readOnlySpecialServiceRequests;
        private List<SpecialServiceRequest> _underlyingSpecialServiceRequests;

        /// <summary>
        /// Getting through this property ensures the list and view exist before an add, even if
        /// Addresses has never been read.
        /// </summary>
        private List<Address> UnderlyingAddresses
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAddresses, ref _readOnlyAddresses);
                return _underlyingAddresses;
            }
        }

        private List<EmailRequest> UnderlyingEmails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmails, ref _readOnlyEmails);
                return _underlyingEmails;
            }
        }

        private List<LoyaltyCard> UnderlyingLoyaltyCards
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLoyaltyCards, ref _readOnlyLoyaltyCards);
                return _underlyingLoyaltyCards;
            }
        }

        private List<Phone> UnderlyingPhones
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPhones, ref _readOnlyPhones);
                return _underlyingPhones;
            }
        }

        private List<SeatAssignment> UnderlyingSeatAssignments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatAssignments, ref _readOnlySeatAssignments);
                return _underlyingSeatAssignments;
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

        #endregion Data Members and Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingTraveler"/> class.
        /// </summary>
        /// <param name="name">The name of the person.</param>
        /// <exception cref="System.ArgumentNullException">name is null.</exception>
        public BookingTraveler(Name name)
        {
            // This constructor leaves Key and TravelerTypeCode null, while the name-based
            // constructors set them to an empty string when not given.
            Verify.ArgumentIsNotNull("name", name);

            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingTraveler"/> class.
        /// </summary>
        /// <param name="firstName">The first name of the person.</param>
        /// <param name="lastName">The last name of the person.</param>
        public BookingTraveler(string firstName, string lastName)
            : this(string.Empty, firstName, lastName, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingTraveler"/> class.
        /// </summary>
        /// <param name="key">A unique key assigned to each reservation instance of the traveler - Not Empty if you want to Modify Agnostic Data repeatedly.</param>
        /// <param name="firstName">The first name of the person.</param>
        /// <param name="lastName">The last name of the person.</param>
        public BookingTraveler(string key, string firstName, string lastName)
            : this(key, firstName, lastName, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingTraveler"/> class.
        /// </summary>
        /// <param name="key">A unique key assigned to each reservation instance of the traveler - Not Empty if you want to Modify Agnostic Data repeatedly.</param>
        /// <param name="firstName">The first name of the person.</param>
        /// <param name="lastName">The last name of the person.</param>
        /// <param name="travelerTypeCode">The traveler type code.</param>
        public BookingTraveler(string key, string firstName, string lastName, string travelerTypeCode)
        {
            // First and last names must be non-empty, but key and traveler type code are not
            // checked and may be null or empty.
            Verify.ArgumentIsNotNullOrEmpty("firstName", firstName);
            Verify.ArgumentIsNotNullOrEmpty("lastName", lastName);

            Key = key;
            // A new Name is built from the two strings, so later changes to the inputs do not
            // affect this traveler.
            Name = new Name(firstName, lastName);
            TravelerTypeCode = travelerTypeCode;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets a read-only list of all addresses.
        /// </summary>
        public ReadOnlyCollection<Address> Addresses
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAddresses, ref _readOnlyAddresses);
                return _readOnlyAddresses;
            }
        }

        /// <summary>
        /// Gets or sets the age of the person.
        /// </summary>
        public int? Age { get; internal set; }

        /// <summary>
        /// Gets or sets the DateOfBirth.
        /// </summary>
        /// <value>
        /// The DateOfBirth.
        /// </value>
        public DateTime? DateOfBirth { get; internal set; }

        /// <summary>
        /// Gets a read-only list of all emails.
        /// </summary>
        public ReadOnlyCollection<EmailRequest> Emails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmails, ref _readOnlyEmails);
                return _readOnlyEmails;
            }
        }

        /// <summary>
        /// Gets or sets the EmergencyInfo.
        /// </summary>
        public string EmergencyInfo { get; internal set; }

        /// <summary>
        /// Gets or sets the gender of the person.
        /// </summary>
        public GenderType? Gender { get; internal set; }

        /// <summary>
        /// Gets or sets the IsVIP.
        /// </summary>
        public bool? IsVIP { get; internal set; }

        /// <summary>
        /// Gets or sets a unique key assigned to each reservation instance of the traveler. Not Empty if you want to Modify Agnostic Data repeatedly.
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets a read-only list of all loyalty cards.
        /// </summary>
        public ReadOnlyCollection<LoyaltyCard> LoyaltyCards
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLoyaltyCards, ref _readOnlyLoyaltyCards);
                return _readOnlyLoyaltyCards;
            }
        }

        /// <summary>
        /// Gets the name of the person.
        /// </summary>
        public Common.Name Name { get; private set; }
        
        /// <summary>
        /// The standard IATA code representing Nation Name.
        /// </summary>
        public string Nationality { get; internal set; }

        /// <summary>
        /// <para>Gets or sets the traveler type code.</para>
        /// Input parameter for Travel Issues.
        /// Set code for the traveler type.
        /// Set the code required from the supported values below:
        /// - ADT - Adult
        /// - INS - Infant in seat (with a seat)
        /// - UNN - Child
        /// - INF - Infant (lapped)
        /// </summary>
        public string TravelerTypeCode { get; internal set; }

        /// <summary>
        /// Gets a read-only list of all phones.
        /// </summary>
        public ReadOnlyCollection<Common.Phone> Phones
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPhones, ref _readOnlyPhones);
                return _readOnlyPhones;
            }
        }

        /// <summary>
        /// Gets a read-only list of all seat assignment.
        /// </summary>
        public ReadOnlyCollection<SeatAssignment> SeatAssignments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeatAssignments, ref _readOnlySeatAssignments);
                return _readOnlySeatAssignments;
            }
        }

        /// <summary>
        /// Gets a read-only list of all special service requests.
        /// </summary>
        public ReadOnlyCollection<SpecialServiceRequest> SpecialServiceRequests
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequests, ref _readOnlySpecialServiceRequests);
                return _readOnlySpecialServiceRequests;
            }
        }

        /// <summary>
        /// Adds an address.
        /// </summary>
        /// <param name="address">The address.</param>
        public string AddAddress(Address address)
        {
            Verify.ArgumentIsNotNull("address", address);

            // Every collection on the traveler shares the same limit of 400; a single add is
            // checked as a count of one.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingAddresses, string.Empty, "Address", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingAddresses.Add(address);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of addresses.
        /// </summary>
        /// <param name="addresses">The list of address.</param>
        public string AddAddress(ICollection<Address> addresses)
        {
            Verify.ArgumentIsNotNull("addresses", addresses);

            // The whole batch is checked against the limit before any item is added, so either all
            // addresses are added or none are. For example, 399 held plus 2 new is rejected.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingAddresses, string.Empty, "Address", addresses.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingAddresses.AddRange(addresses);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds an email.
        /// </summary>
        /// <param name="email">The email.</param>
        public string AddEmail(EmailRequest email)
        {
            Verify.ArgumentIsNotNull("email", email);

            // Emails follow the same all-or-nothing limit of 400 as addresses.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingEmails, string.Empty, "Email", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingEmails.Add(email);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of emails.
        /// </summary>
        /// <param name="emails">The list of email.</param>
        public string AddEmail(ICollection<EmailRequest> emails)
        {
            Verify.ArgumentIsNotNull("emails", emails);

            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingEmails, string.Empty, "Email", emails.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingEmails.AddRange(emails);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a loyalty card.
        /// </summary>
        /// <param name="loyaltyCard">The loyalty card.</param>
        public string AddLoyaltyCard(LoyaltyCard loyaltyCard)
        {
            Verify.ArgumentIsNotNull("loyaltyCard", loyaltyCard);

            // The label passed to the helper appears in any error message returned to the caller.
            string validationErrors =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCards, string.Empty, "Loyalty Card", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingLoyaltyCards.Add(loyaltyCard);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of loyalty cards.
        /// </summary>
        /// <param name="loyaltyCards">The list of loyalty card.</param>
        public string AddLoyaltyCard(ICollection<LoyaltyCard> loyaltyCards)
        {
            Verify.ArgumentIsNotNull("loyaltyCards", loyaltyCards);

            // Batch of loyalty cards is checked by its count; null elements in the batch are not
            // filtered out.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingLoyaltyCards,
                string.Empty,
                "Loyalty Card",
                loyaltyCards.Count,
                400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingLoyaltyCards.AddRange(loyaltyCards);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a phone.
        /// </summary>
        /// <param name="phone">The phone.</param>
        public string AddPhone(Common.Phone phone)
        {
            Verify.ArgumentIsNotNull("phone", phone);

            // Phones are limited to 400 per traveler, checked before the add.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingPhones, string.Empty, "Phone", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingPhones.Add(phone);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of phones.
        /// </summary>
        /// <param name="phones">The list of phone.</param>
        public string AddPhone(ICollection<Common.Phone> phones)
        {
            Verify.ArgumentIsNotNull("phones", phones);

            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingPhones, string.Empty, "Phone", phones.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingPhones.AddRange(phones);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a seat assignment.
        /// </summary>
        /// <param name="seat">The seat.</param>
        public string AddSeatAssignment(SeatAssignment seat)
        {
            Verify.ArgumentIsNotNull("seat", seat);

            // Seat assignments are not checked for duplicates or conflicts; only the count limit
            // applies.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingSeatAssignments, string.Empty, "Seat Assignment", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingSeatAssignments.Add(seat);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of seat assignments.
        /// </summary>
        /// <param name="seats">The list of seat.</param>
        public string AddSeatAssignment(ICollection<SeatAssignment> seats)
        {
            Verify.ArgumentIsNotNull("seats", seats);

            // A batch that would push the count over 400 is rejected and nothing is added.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingSeatAssignments, string.Empty, "Seat Assignment", seats.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingSeatAssignments.AddRange(seats);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a special service request.
        /// </summary>
        /// <param name="request">The special service request.</param>
        public string AddSpecialServiceRequest(SpecialServiceRequest request)
        {
            Verify.ArgumentIsNotNull("request", request);

            // Special service requests use the same single-item limit check as the other lists.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingSpecialServiceRequests, string.Empty, "Special Service Request", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingSpecialServiceRequests.Add(request);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of special service requests.
        /// </summary>
        /// <param name="requests">The list of special service request.</param>
        public string AddSpecialServiceRequest(ICollection<SpecialServiceRequest> requests)
        {
            Verify.ArgumentIsNotNull("requests", requests);

            // The batch count is checked together with the existing requests before the whole
            // range is appended.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingSpecialServiceRequests, string.Empty, "Special Service Request", requests.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingSpecialServiceRequests.AddRange(requests);
            }

            return validationErrors;
        }

        /// <summary>
        /// Builds a default booking traveler 1DOE
        /// </summary>
        internal static BookingTraveler RetrieveDefaultBookingTraveler()
        {
            // The key is "1" and the traveler type code comes from the adult passenger type
            // converter, so the default traveler is always an adult with a fixed key.
            return new BookingTraveler("1",
                "John",
                "Doe",
                PassengerTypeConverter.ToCode(PassengerType.Adult));
        }

        #endregion Public Methods
    }
}
