/*
 * Builds a detailed merchandising search request from a currency code, a point of sale, an
 * optional filed-fare date and time, and four capped lists: itineraries, account codes, loyalty
 * cards and ticket designators. The constructors require a currency code, one itinerary and a
 * point of sale, so every instance starts with at least one itinerary. A currency code that fails
 * ValidationHelper.ValidateCurrencyCode makes the constructor throw ArgumentException. Each list
 * is a private List paired with a ReadOnlyCollection field, and every getter passes both to
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection by ref. The Add methods do not throw
 * when a list is full; they return ValidationHelper.ValidateMaximumInCollection's message and
 * append only when it is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents a request for a detailed merchandising search. This class defines properties that pertain to the
    /// merchandising search, and inherits certain properties from <see cref="BaseRequest"/>.
    /// </summary>
    public class DetailedMerchandisingRequest : BaseRequest
    {
        /// <summary>
        /// This is the limit passed to ValidationHelper for the loyalty-card list only.
        /// </summary>
        private const int _maximumLoyaltyCards = 9;
        /// <summary>
        /// One constant serves as the limit for two separate lists, account codes and ticket
        /// designators. Each check passes only its own list, so each list is held to 10 on its own
        /// rather than by their sum.
        /// </summary>
        private const int _maximumAccountCodeAndTicketDesignators = 10;
        /// <summary>
        /// Each pair is one list and the read-only view returned to callers. In this class, the
        /// fields are only assigned through the helper calls in the getters.
        /// </summary>
        private ReadOnlyCollection<AccountCode> _readOnlyAccountCodes;
        private List<AccountCode> _underlyingAccountCodes;
        private ReadOnlyCollection<MerchandisingItinerary> _readOnlyItineraries;
        private List<MerchandisingItinerary> _underlyingItineraries;
        private ReadOnlyCollection<LoyaltyCard> _readOnlyLoyaltyCards;
        private List<LoyaltyCard> _underlyingLoyaltyCards;
        private ReadOnlyCollection<string> _readOnlyTicketDesignators;
        private List<string> _underlyingTicketDesignators;

        /// <summary>
        /// This is the private write path for the Add methods. The helper runs before the list is
        /// touched.
        /// </summary>
        private List<AccountCode> UnderlyingAccountCodes
        {
            get
            {
                 CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
                return _underlyingAccountCodes;
            }
        }

        /// <summary>
        /// Besides AddItinerary, the constructor also uses this property to store the required
        /// first itinerary.
        /// </summary>
        private List<MerchandisingItinerary> UnderlyingItineraries
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingItineraries, ref _readOnlyItineraries);
                return _underlyingItineraries;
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

        private List<string> UnderlyingTicketDesignators
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTicketDesignators,
                                                                           ref _readOnlyTicketDesignators);
                return _underlyingTicketDesignators;
            }
        }

        /// <summary>
        /// The checks run in order: null or empty currency code, null itinerary, null point of
        /// sale, then the currency format. A failed format check becomes an ArgumentException
        /// carrying the helper's message, and no property has been set by then. The first itinerary
        /// is added directly to the list, without the count check that the AddItinerary methods
        /// make.
        /// </summary>
        public DetailedMerchandisingRequest(string currencyCode, MerchandisingItinerary itinerary, PointOfSale pointOfSale)
        {
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);
            Verify.ArgumentIsNotNull("itinerary", itinerary);
            Verify.ArgumentIsNotNull("pointOfSale", pointOfSale);
            string validationMessage = ValidationHelper.ValidateCurrencyCode(currencyCode);
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }
            CurrencyCode = currencyCode;
            UnderlyingItineraries.Add(itinerary);
            PointOfSale = pointOfSale;
        }

        /// <summary>
        /// Chains to the three-argument constructor, so all of its checks run and its fields are
        /// set before FiledFareDateTime is assigned.
        /// </summary>
        public DetailedMerchandisingRequest(string currencyCode, MerchandisingItinerary itinerary, PointOfSale pointOfSale, DateTime filedFareDateTime)
            : this(currencyCode, itinerary, pointOfSale)
        {
            FiledFareDateTime = filedFareDateTime;
        }

        public ReadOnlyCollection<AccountCode> AccountCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAccountCodes, ref _readOnlyAccountCodes);
                return _readOnlyAccountCodes;
            }
        }

        /// <summary>
        /// The setter is private, so the value is fixed at construction after passing both the
        /// Verify check and ValidateCurrencyCode.
        /// </summary>
        public string CurrencyCode { get; private set; }

        /// <summary>
        /// This collection is never empty after construction, because both constructors add the
        /// given itinerary.
        /// </summary>
        public ReadOnlyCollection<MerchandisingItinerary> Itineraries
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingItineraries, ref _readOnlyItineraries);
                return _readOnlyItineraries;
            }
        }

        public ReadOnlyCollection<LoyaltyCard> LoyaltyCards
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingLoyaltyCards, ref _readOnlyLoyaltyCards);
                return _readOnlyLoyaltyCards;
            }
        }

        public PointOfSale PointOfSale { get; private set; }

        public ReadOnlyCollection<string> TicketDesignators
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTicketDesignators,
                                                                           ref _readOnlyTicketDesignators);
                return _readOnlyTicketDesignators;
            }
        }

        /// <summary>
        /// When the three-argument constructor was used, this holds default(DateTime), since
        /// nothing else in the class assigns it.
        /// </summary>
        public DateTime FiledFareDateTime { get; private set; }

        /// <summary>
        /// Passes the labels Account and Code with the list, the count 1 and the shared limit of
        /// 10. The code is appended only when the returned message is null or empty.
        /// </summary>
        public string AddAccountCode(AccountCode accountCode)
        {
            Verify.ArgumentIsNotNull("accountCode", accountCode);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, "Account", "Code", 1, _maximumAccountCodeAndTicketDesignators);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAccountCodes.Add(accountCode);
            }
            return validationMessage;
        }

        /// <summary>
        /// The whole batch is checked by its Count in one call, so a batch of 4 codes is added in
        /// full or not at all.
        /// </summary>
        public string AddAccountCode(ICollection<AccountCode> accountCodes)
        {
            Verify.ArgumentIsNotNull("accountCodes", accountCodes);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAccountCodes, "Account", "Code", accountCodes.Count, _maximumAccountCodeAndTicketDesignators);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAccountCodes.AddRange(accountCodes);
            }
            return validationMessage;
        }

        /// <summary>
        /// Itineraries use a cap of 400 rather than a named constant. The itinerary added by the
        /// constructor is already in the list passed to the helper when this check runs.
        /// </summary>
        public string AddItinerary(MerchandisingItinerary itinerary)
        {
            Verify.ArgumentIsNotNull("itinerary", itinerary);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingItineraries, "Merchandising", "Itinerary", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingItineraries.Add(itinerary);
            }
            return validationMessage;
        }

        /// <summary>
        /// The Count of the batch is checked in one call, so either every itinerary is appended in
        /// order or the list is left unchanged.
        /// </summary>
        public string AddItinerary(ICollection<MerchandisingItinerary> itineraries)
        {
            Verify.ArgumentIsNotNull("itineraries", itineraries);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingItineraries, "Merchandising", "Itinerary", itineraries.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingItineraries.AddRange(itineraries);
            }
            return validationMessage;
        }

        /// <summary>
        /// Uses the loyalty-card limit of 9, with an empty first label and Loyalty Card as the
        /// second.
        /// </summary>
        public string AddLoyaltyCard(LoyaltyCard loyaltyCard)
        {
            Verify.ArgumentIsNotNull("loyaltyCard", loyaltyCard);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCards, string.Empty, "Loyalty Card", 1, _maximumLoyaltyCards);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingLoyaltyCards.Add(loyaltyCard);
            }
            return validationMessage;
        }

        /// <summary>
        /// The batch Count is compared in a single helper call, so the cards are added together or
        /// not at all.
        /// </summary>
        public string AddLoyaltyCard(ICollection<LoyaltyCard> loyaltyCards)
        {
            Verify.ArgumentIsNotNull("loyaltyCards", loyaltyCards);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingLoyaltyCards, string.Empty, "Loyalty Card", loyaltyCards.Count, _maximumLoyaltyCards);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingLoyaltyCards.AddRange(loyaltyCards);
            }
            return validationMessage;
        }

        /// <summary>
        /// A null or empty designator is rejected through Verify before the count check against the
        /// shared limit of 10.
        /// </summary>
        public string AddTicketDesignator(string ticketDesignator)
        {
            Verify.ArgumentIsNotNullOrEmpty("ticketDesignator", ticketDesignator);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTicketDesignators, string.Empty, "TicketDesignator", 1, _maximumAccountCodeAndTicketDesignators);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTicketDesignators.Add(ticketDesignator);
            }
            return validationMessage;
        }

        /// <summary>
        /// Only the collection itself is checked by Verify here. Its Count goes to the helper in
        /// one call, and the whole batch is appended only on a null or empty message.
        /// </summary>
        public string AddTicketDesignator(ICollection<string> ticketDesignators)
        {
            Verify.ArgumentIsNotNull("ticketDesignators", ticketDesignators);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTicketDesignators, string.Empty, "TicketDesignator", ticketDesignators.Count, _maximumAccountCodeAndTicketDesignators);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTicketDesignators.AddRange(ticketDesignators);
            }
            return validationMessage;
        }
    }
}
