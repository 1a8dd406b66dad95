using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents the lookup information for acquiring Fare Rules
    /// </summary>
    public class FareRuleLookup
    {
        /// <summary>
        /// Upper bound on fare rule category numbers, enforced by both AddFareRuleCategory
        /// overloads.
        /// </summary>
        private const int _maximumCategories = 10;

        private ReadOnlyCollection<int> _readOnlyFareRuleCategories;
        private List<int> _underlyingFareRuleCategories;

        private List<int> UnderlyingFareRuleCategories
        {
            get
            {
                // Lazily creates the list together with its read-only wrapper so the public view
                // always reflects this list.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<int>(ref _underlyingFareRuleCategories, ref _readOnlyFareRuleCategories);
                return _underlyingFareRuleCategories;
            }
        }

        /// <summary>
        /// Creates a new instance of a <see cref="FareRuleLookup"/>
        /// </summary>
        /// <param name="providerCode">Provider Code</param>
        /// <param name="carrierCode">Carrier Code</param>
        /// <param name="fareBasisCode">Fare Basis Code</param>
        /// <param name="originCityOrAirportCode">Origin City or Airport Code</param>
        /// <param name="destinationCityOrAirportCode">Destination City or Airport Code</param>
        public FareRuleLookup(string providerCode, string carrierCode, string fareBasisCode, string originCityOrAirportCode, string destinationCityOrAirportCode)
        {
            // All five route and fare identifiers are mandatory; the optional lookup data is set
            // afterwards through internal setters.
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);
            Verify.ArgumentIsNotNullOrEmpty("fareBasisCode", fareBasisCode);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);

            ProviderCode = providerCode;
            CarrierCode = carrierCode;
            FareBasisCode = fareBasisCode;
            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
        }

        /// <summary>
        /// Gets the Account Code
        /// </summary>
        public AccountCode AccountCode { get; internal set; }

        /// <summary>
        /// Gets the Carrier Code
        /// </summary>
        public string CarrierCode { get; private set; }

        /// <summary>
        /// Gets the Departure Date
        /// </summary>
        public DateTime? DepartureDate { get; internal set; }

        /// <summary>
        /// Gets the Destination City or Airport Code
        /// </summary>
        public string DestinationCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the Fare Basis Code
        /// </summary>
        public string FareBasisCode { get; private set; }

        /// <summary>
        /// Gets the collection of Fare Rule Category codes
        /// </summary>
        public ReadOnlyCollection<int> FareRuleCategories
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<int>(ref _underlyingFareRuleCategories, ref _readOnlyFareRuleCategories);
                return _readOnlyFareRuleCategories;
            }
        }

        /// <summary>
        /// Gets the Origin City or Airport Code
        /// </summary>
        public string OriginCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the point of sale
        /// </summary>
        public PointOfSale PointOfSale { get; internal set; }

        /// <summary>
        /// Gets the Provider Code
        /// </summary>
        public string ProviderCode { get; private set; }

        /// <summary>
        /// Gets the ticketing date
        /// </summary>
        public DateTime? TicketingDate { get; internal set; }

        /// <summary>
        /// Adds a category number to the underlying collection of categories
        /// </summary>
        /// <param name="fareRuleCategory">Fare Rule Category number</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddFareRuleCategory(int fareRuleCategory)
        {
            // The capacity check runs before the value check, so a full collection reports the
            // maximum error even for an invalid category number.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRuleCategories, String.Empty, "Fare Rule Category", 1, _maximumCategories);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                // The category number itself is validated only once there is room for it.
                validationErrorMessage = ValidationHelper.ValidateFareRuleCategory(fareRuleCategory);

                if (String.IsNullOrEmpty(validationErrorMessage))
                {
                    UnderlyingFareRuleCategories.Add(fareRuleCategory);
                }
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Add a collection of category numbers to the collection
        /// </summary>
        /// <param name="fareRuleCategories">Fare Rule Category numbers</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddFareRuleCategory(ICollection<int> fareRuleCategories)
        {
            Verify.ArgumentIsNotNull("fareRuleCategories", fareRuleCategories);

            // Capacity is checked for the whole batch first; for example, 8 existing entries plus
            // a batch of 3 is rejected when the maximum is 10.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRuleCategories, String.Empty, "Fare Rule Category", fareRuleCategories.Count, _maximumCategories);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                // Every number is validated before any is added, so one bad entry leaves the
                // collection unchanged.
                foreach (int fareRuleCategory in fareRuleCategories)
                {
                    validationErrorMessage = ValidationHelper.ValidateFareRuleCategory(fareRuleCategory);

                    if (!String.IsNullOrEmpty(validationErrorMessage))
                    {
                        // Returns the first failing category's message and ignores the remaining
                        // entries.
                        return validationErrorMessage;
                    }
                }

                // Always true here, since any failure inside the loop has already returned.
                if (String.IsNullOrEmpty(validationErrorMessage))
                {
                    UnderlyingFareRuleCategories.AddRange(fareRuleCategories);
                }
            }

            return validationErrorMessage;
        }
    }
}
