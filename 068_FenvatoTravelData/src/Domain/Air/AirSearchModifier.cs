using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Specifies zero or more air-specific filters which may be applied to a search request.
    /// </summary>
    public class AirSearchModifier : SearchModifier
    {
        /// <summary>
        /// Each filter list is a lazily created mutable list paired with a read-only view handed to
        /// callers.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyDisfavoredCarrierCodes;
        private List<string> _underlyingDisfavoredCarrierCodes;
        private List<string> UnderlyingDisfavoredCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredCarrierCodes, ref _readOnlyDisfavoredCarrierCodes);
                return _underlyingDisfavoredCarrierCodes;
            }
        }

        private ReadOnlyCollection<string> _readOnlyDisfavoredProviderCodes;
        private List<string> _underlyingDisfavoredProviderCodes;
        private List<string> UnderlyingDisfavoredProviderCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredProviderCodes, ref _readOnlyDisfavoredProviderCodes);
                return _underlyingDisfavoredProviderCodes;
            }
        }

        private ReadOnlyCollection<string> _readOnlyPreferredProviderCodes;
        private List<string> _underlyingPreferredProviderCodes;
        private List<string> UnderlyingPreferredProviderCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredProviderCodes, ref _readOnlyPreferredProviderCodes);
                return _underlyingPreferredProviderCodes;
            }
        }

        /// <summary>
        /// A read-only view over the same list, so it reflects later additions.
        /// </summary>
        public ReadOnlyCollection<string> DisfavoredCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredCarrierCodes, ref _readOnlyDisfavoredCarrierCodes);
                return _readOnlyDisfavoredCarrierCodes;
            }
        }

        public ReadOnlyCollection<string> DisfavoredProviderCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredProviderCodes, ref _readOnlyDisfavoredProviderCodes);
                return _readOnlyDisfavoredProviderCodes;
            }
        }

        public ReadOnlyCollection<string> PreferredProviderCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredProviderCodes, ref _readOnlyPreferredProviderCodes);
                return _readOnlyPreferredProviderCodes;
            }
        }

        /// <summary>
        /// Allow travel between two airports in the same city when no convenient connection is available.
        /// </summary>
        public bool AllowChangeOfAirport { get; set; }

        /// <summary>
        /// Include flight-specific information in the returned cost matrix.
        /// </summary>
        public bool IncludeFlightDetails { get; set; }

        public DistanceUnit DistanceUnitType { get; set; }

        /// <summary>
        /// Include Weekends and Holidays in the returned cost matrix.
        /// </summary>
        public bool SearchWeekends { get; set; }

        /// <summary>
        /// Specifies a disfavored carrier that the search shall deprioritize in the result set.
        /// </summary>
        /// <param name="disfavoredCarrierCode">A disfavored carrier code contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddDisfavoredCarrierCode(string disfavoredCarrierCode)
        {
            // Unlike the provider-code adds, null or empty is rejected here by exception before
            // any validation runs.
            Verify.ArgumentIsNotNullOrEmpty("disfavoredCarrierCode", disfavoredCarrierCode);

            // Format and duplicate checks run first. The capacity check only runs if this check
            // passed, so the first error found is the one returned.
            string errorText = ValidateCarrierCode(disfavoredCarrierCode, "Disfavored", UnderlyingDisfavoredCarrierCodes);

            if (string.IsNullOrEmpty(errorText))
            {
                errorText =
                    ValidationHelper.ValidateMaximumInCollection<string>(
                        UnderlyingDisfavoredCarrierCodes, "Disfavored", "Carrier Code", 1, 400);
                if (string.IsNullOrEmpty(errorText))
                {
                    UnderlyingDisfavoredCarrierCodes.Add(disfavoredCarrierCode);
                }
            }

            return errorText;
        }

        /// <summary>
        /// Specifies one or more disfavored carriers that the search shall deprioritize in the result set.
        /// </summary>
        /// <param name="disfavoredCarrierCodes">A collection of disfavored carrier codes contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddDisfavoredCarrierCode(ICollection<string> disfavoredCarrierCodes)
        {
            Verify.ArgumentIsNotNull("disfavoredCarrierCodes", disfavoredCarrierCodes);

            string errorText = null;
            foreach (string carrierCode in disfavoredCarrierCodes)
            {
                // Every code in the batch is validated before anything is added, and the first bad
                // code aborts with nothing inserted. Duplicates inside the batch are checked only
                // against the existing list, not against each other.
                errorText = ValidateCarrierCode(carrierCode, "Disfavored", UnderlyingDisfavoredCarrierCodes);

                if (!string.IsNullOrEmpty(errorText))
                {
                    return errorText;
                }
            }

            // An empty batch leaves errorText null, so the capacity check still runs with a count
            // of 0 and adds nothing.
            if (string.IsNullOrEmpty(errorText))
            {
                errorText =
                    ValidationHelper.ValidateMaximumInCollection<string>(
                        UnderlyingDisfavoredCarrierCodes, "Disfavored", "Carrier Code", disfavoredCarrierCodes.Count, 400);
                if (string.IsNullOrEmpty(errorText))
                {
                    UnderlyingDisfavoredCarrierCodes.AddRange(disfavoredCarrierCodes);
                }
            }

            return errorText;
        }

        /// <summary>
        /// Specifies a disfavored provider that the search shall deprioritize in the result set.
        /// </summary>
        /// <param name="disfavoredProviderCode">A disfavored provider code contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddDisfavoredProviderCode(string disfavoredProviderCode)
        {
            // No argument verification happens here, so null or empty input is left to
            // ValidateProviderCode to report as text.
            string errorText = ValidateProviderCode(disfavoredProviderCode, "Disfavored", UnderlyingDisfavoredProviderCodes);

            if (string.IsNullOrEmpty(errorText))
            {
                errorText =
                    ValidationHelper.ValidateMaximumInCollection<string>(
                        UnderlyingDisfavoredProviderCodes, "Disfavored", "Provider Code", 1, 400);
                if (string.IsNullOrEmpty(errorText))
                {
                    UnderlyingDisfavoredProviderCodes.Add(disfavoredProviderCode);
                }
            }

            return errorText;
        }

        /// <summary>
        /// Specifies a preferred provider that the search shall prioritize in the result set.
        /// </summary>
        /// <param name="preferredProviderCode">A preferred provider code contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddPreferredProviderCode(string preferredProviderCode)
        {
            // Only ValidateProviderCode gates this add. The count limit of 400 is applied inside
            // that method, not through ValidateMaximumInCollection.
            string errorText = ValidateProviderCode(preferredProviderCode, "Preferred", UnderlyingPreferredProviderCodes);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPreferredProviderCodes.Add(preferredProviderCode);
            }

            return errorText;
        }

        /// <summary>
        /// Validates the code's format first, then its count and duplication against the target
        /// list. Later checks are skipped once an error is found.
        /// </summary>
        private string ValidateProviderCode(string providerCode, string providerCodeDescriptor, List<string> underlyingProviderCodes)
        {
            string errorText = ValidationHelper.ValidateProviderCode(providerCode);

            if (string.IsNullOrEmpty(errorText))
            {
                // The count and duplicate check sees the list before the add, with 400 as the
                // ceiling.
                errorText = ValidationHelper.ValidateForCodeCountAndDuplicates(providerCode, providerCodeDescriptor, "Provider", underlyingProviderCodes, 400);
            }

            return errorText;
        }
    }
}
