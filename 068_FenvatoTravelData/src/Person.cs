using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A passenger of a booking file or of a search: the name as the host numbers it, the
    /// passenger type with age and birth date, the name remark, and the cards, SSRs and pricing
    /// details that belong to that passenger.
    /// </summary>
    public class Person : IEquatable<Person>, ICloneable
    {
        private static readonly ReadOnlyCollection<string> NamePrefixes = new ReadOnlyCollection<string>(new[] { "MR", "MRS", "MS", "MISS", "MSTR", "DR" });

        private List<DiscountCard> discountCards = new List<DiscountCard>();
        private List<LoyaltyCard> loyaltyCards = new List<LoyaltyCard>();

        public Person()
        {
            ID = Guid.NewGuid();
            FrequentFlyerCards = new Collection<FrequentFlyer>();
            ManualSpecialServiceRequests = new Collection<BookingFileManualSsr>();
            NumberOfPassengers = 1;
        }

        public Person(PassengerType passengerType)
            : this()
        {
            PassengerType = passengerType;
        }

        /// <summary>
        /// A passenger of the given type known to a request by <paramref name="key"/>.
        /// </summary>
        public Person(PassengerType passengerType, string key)
            : this(passengerType)
        {
            Key = key;
        }

        /// <summary>Identifies this passenger while it is edited.</summary>
        public Guid ID { get; set; }

        /// <summary>The key by which a request refers to this passenger.</summary>
        public string Key { get; set; }

        /// <summary>Absolute passenger number in the booking file (1 based).</summary>
        public int PassengerNumber { get; set; }

        /// <summary>Number of the last name (name group) in the booking file.</summary>
        public int LastNameNumber { get; set; }

        /// <summary>Number of the first name within its last name group.</summary>
        public int FirstNameNumber { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        /// <summary>
        /// Gets the name as the booking shows it: LASTNAME/FIRSTNAME.
        /// </summary>
        public string FullName { get { return LastName + "/" + FirstName; } }

        /// <summary>
        /// The first name followed by the prefix (title), as the terminal writes it: "JOHN MR".
        /// </summary>
        public string FirstNameAndPrefix { get { return string.IsNullOrEmpty(Prefix) ? FirstName : FirstName + " " + Prefix; } }

        public string MiddleName { get; set; }

        /// <summary>The name suffix (for example JR).</summary>
        public string Suffix { get; set; }

        /// <summary>The customer information of the name field (after the name, in the host display).</summary>
        public string CustomerInformation { get; set; }

        /// <summary>Title that follows the first name (MR, MRS...).</summary>
        public string Prefix { get; set; }

        /// <summary>Name prefixes the host writes after a first name.</summary>
        public ReadOnlyCollection<string> StandardNamePrefixes
        {
            get { return NamePrefixes; }
        }

        /// <summary>The name remark as the host holds it (P-C05, P-INF...).</summary>
        public string NameRemark { get; set; }

        public PassengerType PassengerType { get; set; }

        /// <summary>The host's passenger type code when <see cref="PassengerType"/> is a specific code.</summary>
        public string SpecificPassengerTypeCode { get; set; }

        public byte? Age { get; set; }

        public DateTime? DateOfBirth { get; set; }

        /// <summary>True when this name stands for a group; <see cref="NumberOfPassengers"/> gives its size.</summary>
        public bool IsGroup { get; set; }

        public int NumberOfPassengers { get; set; }

        /// <summary>Free text of the name field (the host's comment data).</summary>
        public string CommentData { get; set; }

        public Collection<FrequentFlyer> FrequentFlyerCards { get; internal set; }

        public Collection<BookingFileManualSsr> ManualSpecialServiceRequests { get; internal set; }

        /// <summary>The seats assigned to the passenger in a reservation; null when none were read.</summary>
        public Collection<Fenvato.TravelData.Domain.Seating.SeatAssignment> SeatAssignments { get; internal set; }

        // Pricing details of the passenger.
        public string DiscountCode { get; set; }

        public string AmountOrPercent { get; set; }

        public string TicketCode { get; set; }

        public bool OnlyPriceThisPassengerTypeCode { get; set; }

        public bool AddAccompanyingAdult { get; set; }

        public PersonalGeographyType GeographyType { get; set; }

        public string GeographyData { get; set; }

        public PersonalGeography PersonalGeography { get; set; }

        public ReadOnlyCollection<DiscountCard> DiscountCards
        {
            get { return discountCards.AsReadOnly(); }
        }

        public ReadOnlyCollection<LoyaltyCard> LoyaltyCards
        {
            get { return loyaltyCards.AsReadOnly(); }
        }

        public void AddDiscountCard(DiscountCard discountCard)
        {
            discountCards.Add(discountCard);
        }

        public void AddLoyaltyCard(LoyaltyCard loyaltyCard)
        {
            loyaltyCards.Add(loyaltyCard);
        }

        /// <summary>
        /// True when both are the same passenger by name numbering, name and passenger type.
        /// </summary>
        public bool EqualsNameAndPassengerTypeInformation(Person other)
        {
            return other != null
                && other.LastNameNumber == LastNameNumber
                && other.FirstNameNumber == FirstNameNumber
                && other.LastName == LastName
                && other.FirstName == FirstName
                && other.PassengerType == PassengerType
                && other.SpecificPassengerTypeCode == SpecificPassengerTypeCode
                && other.Age == Age
                && other.DateOfBirth == DateOfBirth;
        }

        public bool Equals(Person other)
        {
            return EqualsNameAndPassengerTypeInformation(other)
                && other.PassengerNumber == PassengerNumber
                && other.MiddleName == MiddleName
                && other.Prefix == Prefix
                && other.NameRemark == NameRemark
                && other.IsGroup == IsGroup
                && other.NumberOfPassengers == NumberOfPassengers
                && other.FrequentFlyerCards.SequenceEqual(FrequentFlyerCards)
                && other.ManualSpecialServiceRequests.SequenceEqual(ManualSpecialServiceRequests);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Person);
        }

        public override int GetHashCode()
        {
            return (LastName ?? string.Empty).GetHashCode() ^ (FirstName ?? string.Empty).GetHashCode() ^ PassengerNumber;
        }

        /// <summary>
        /// A copy with its own card and SSR collections (the cards themselves are shared).
        /// </summary>
        public object Clone()
        {
            Person copy = (Person)MemberwiseClone();
            copy.FrequentFlyerCards = new Collection<FrequentFlyer>(FrequentFlyerCards.ToList());
            copy.ManualSpecialServiceRequests = new Collection<BookingFileManualSsr>(ManualSpecialServiceRequests.ToList());
            copy.discountCards = new List<DiscountCard>(discountCards);
            copy.loyaltyCards = new List<LoyaltyCard>(loyaltyCards);
            return copy;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1} {2}/{3}", LastNameNumber, FirstNameNumber, LastName, FirstName);
        }
    }
}
