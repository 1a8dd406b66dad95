namespace Fenvato.TravelData.Request
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Fare rules request. Each constructor fills one source: a reservation locator, a fare rule
    /// lookup, fare rule keys, or a tariff rule. The properties belonging to the other sources stay
    /// empty.
    /// </summary>
    public class AirFareRulesRequest : BaseRequest
    {
        #region Private Constants

        /// <summary>
        /// Cap shared by categories, keys and fare info references, each counted separately.
        /// </summary>
        private const int _maximumObjectLimit = 400;

        #endregion Private Constants

        #region Private Properties

        // Instance
        private ReadOnlyCollection<FareRuleCategory> _readOnlyFareRuleCategories;
        private List<FareRuleCategory> _underlyingFareRuleCategories;

        private ReadOnlyCollection<FareRuleKey> _readOnlyFareRuleKeys;
        private List<FareRuleKey> _underlyingFareRuleKeys;

        /// <summary>
        /// The fare info references are plain strings, so the validation helper is given an
        /// explicit collection name for its messages.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyReservationFareInfoReferences;
        private List<string> _underlyingReservationFareInfoReferences;

        private List<FareRuleCategory> UnderlyingFareRuleCategories
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleCategory>(ref _underlyingFareRuleCategories, ref _readOnlyFareRuleCategories);

                return _underlyingFareRuleCategories;
            }
        }

        private List<FareRuleKey> UnderlyingFareRuleKeys
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleKey>(ref _underlyingFareRuleKeys, ref _readOnlyFareRuleKeys);

                return _underlyingFareRuleKeys;
            }
        }

        private List<string> UnderlyingReservationFareInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingReservationFareInfoReferences, ref _readOnlyReservationFareInfoReferences);

                return _underlyingReservationFareInfoReferences;
            }
        }

        #endregion Private Properties

        #region Constructors and Destructor

        /// <summary>
        /// Request fare rules for a booked reservation.
        /// </summary>
        /// <param name="reservationLocatorCode">The reservation to create a fare rule request for.</param>
        public AirFareRulesRequest(string reservationLocatorCode)
        {
            // The locator must be neither null nor empty, because it identifies the booked
            // reservation.
            Verify.ArgumentIsNotNullOrEmpty("reservationLocatorCode",
                reservationLocatorCode);

            this.ReservationLocatorCode = reservationLocatorCode;
        }

        /// <summary>
        /// Creates a fare rules request for a booked reservation with fares on it.
        /// </summary>
        /// <param name="reservationLocatorCode">The reservation to lookup.</param>
        /// <param name="reservationFareInfoReferences">A collection of Key
        /// values for fares to return rules on.</param>
        public AirFareRulesRequest(string reservationLocatorCode,
            ReadOnlyCollection<string> reservationFareInfoReferences)
        {
            Verify.ArgumentIsNotNullOrEmpty("reservationLocatorCode",
                reservationLocatorCode);
            Verify.ArgumentIsNotNull("reservationFareInfoReferences",
                reservationFareInfoReferences);

            this.ReservationLocatorCode = reservationLocatorCode;
            // The error string is checked. More than 400 references leaves the list empty and
            // throws.
            string errors = this.AddReservationFareInfoReference(reservationFareInfoReferences);
            if (!string.IsNullOrEmpty(errors))
            {
                throw new ArgumentException(errors, "reservationFareInfoReferences");
            }
        }

        /// <summary>
        /// Creates a fare rules request for a FareRuleLookup Object
        /// </summary>
        /// <param name="fareRuleLookup">Finds a FareRuleLookup object and processes the object and returns a request</param>
        public AirFareRulesRequest(FareRuleLookup fareRuleLookup)
        {
            Verify.ArgumentIsNotNull("fareRuleLookup",
                fareRuleLookup);

            this.FareRuleLookup = fareRuleLookup;
        }

        /// <summary>
        /// Creates a fare rules request for a FareRuleKey Object
        /// </summary>
        /// <param name="fareRuleKey">Finds a FareRuleKey object and processes the object and returns a request</param>
        public AirFareRulesRequest(FareRuleKey fareRuleKey)
        {
            Verify.ArgumentIsNotNull("fareRuleKey", fareRuleKey);

            // A single key goes straight into the list, which one item cannot overflow.
            this.UnderlyingFareRuleKeys.Add(fareRuleKey);
        }

        public AirFareRulesRequest(ICollection<FareRuleKey> fareRuleKeys)
        {
            Verify.ArgumentIsNotNull("fareRuleKeys", fareRuleKeys);

            // An empty collection is rejected here, while AddFareRuleKey itself accepts an empty
            // batch.
            if (fareRuleKeys.Count == 0)
            {
                throw new ArgumentException("Cannot create an Air Fare Rules Request with an empty collection of FareRuleKeys.");
            }

            // The error string is checked, so more than 400 keys are rejected.
            string errors = this.AddFareRuleKey(fareRuleKeys);
            if (!string.IsNullOrEmpty(errors))
            {
                throw new ArgumentException(errors, "fareRuleKeys");
            }
        }

        /// <summary>
        /// Creates a fare rules request for a tariff rule.
        /// </summary>
        /// <param name="tariffRuleProviderCode">The provider code of the tariff rule.</param>
        /// <param name="tariffRuleKey">The key of the tariff rule.</param>
        public AirFareRulesRequest(string tariffRuleProviderCode, string tariffRuleKey)
        {
            // Both the provider code and the key are required. Neither may be null or empty.
            Verify.ArgumentIsNotNullOrEmpty("tariffRuleProviderCode", tariffRuleProviderCode);
            Verify.ArgumentIsNotNullOrEmpty("tariffRuleKey", tariffRuleKey);

            this.TariffRuleProviderCode = tariffRuleProviderCode;
            this.TariffRuleKey = tariffRuleKey;
        }

        #endregion Constructors and Destructor

        #region Public Properties

        /// <summary>
        /// FareInfo keys to return fare rules on for booked fares.  This collection
        /// is about booked fares, not hypothetical fares.
        /// </summary>
        public ReadOnlyCollection<string> ReservationFareInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingReservationFareInfoReferences, ref _readOnlyReservationFareInfoReferences);

                return _readOnlyReservationFareInfoReferences;
            }
        }
        public string ReservationLocatorCode { get; private set; }

        public FareRuleLookup FareRuleLookup { get; private set; }

        public ReadOnlyCollection<FareRuleKey> FareRuleKeys
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleKey>(ref _underlyingFareRuleKeys, ref _readOnlyFareRuleKeys);

                return _readOnlyFareRuleKeys;
            }
        }

        public string TariffRuleKey { get; private set; }

        public string TariffRuleProviderCode { get; private set; }

        public ReadOnlyCollection<FareRuleCategory> FareRuleCategories
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<FareRuleCategory>(ref _underlyingFareRuleCategories, ref _readOnlyFareRuleCategories);

                return _readOnlyFareRuleCategories;
            }
        }

        /// <summary>
        /// No constructor sets this, so it stays null unless assigned internally.
        /// </summary>
        public FareRuleType? FareRuleType { get; internal set; }

        /// <summary>
        /// Adds a fare rule category to the collection of categories
        /// requested for the fare rules.
        /// </summary>
        /// <param name="fareRuleCategory">Fare rule category to return rules for</param>
        public string AddFareRuleCategory(FareRuleCategory fareRuleCategory)
        {
            Verify.ArgumentIsNotNull("fareRuleCategory", fareRuleCategory);

            // Categories can only be added after construction. They are capped at 400 total and
            // added all or nothing.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareRuleCategories,
                string.Empty, "FareRuleCategory", 1, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingFareRuleCategories.Add(fareRuleCategory);
            }

            return errors;
        }

        public string AddFareRuleCategory(ICollection<FareRuleCategory> fareRuleCategories)
        {
            Verify.ArgumentIsNotNull("fareRuleCategories", fareRuleCategories);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareRuleCategories,
                string.Empty, "FareRuleCategory", fareRuleCategories.Count, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingFareRuleCategories.AddRange(fareRuleCategories);
            }

            return errors;
        }

        /// <summary>
        /// This is private, so keys can only be supplied through the constructors.
        /// </summary>
        private string AddFareRuleKey(ICollection<FareRuleKey> fareRuleKeys)
        {
            Verify.ArgumentIsNotNull("fareRuleKeys", fareRuleKeys);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareRuleKeys,
                string.Empty, "FareRuleKey", fareRuleKeys.Count, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingFareRuleKeys.AddRange(fareRuleKeys);
            }

            return errors;
        }

        private string AddReservationFareInfoReference(ICollection<string> fareInfoReferences)
        {
            Verify.ArgumentIsNotNull("fareInfoReferences", fareInfoReferences);

            // Unlike the other calls, this one passes a named collection label, so the error
            // message can tell these strings apart.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingReservationFareInfoReferences,
                "ReservationFareInfoReference", "string", fareInfoReferences.Count, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingReservationFareInfoReferences.AddRange(fareInfoReferences);
            }

            return errors;
        }

        #endregion Public Properties
    }
}
