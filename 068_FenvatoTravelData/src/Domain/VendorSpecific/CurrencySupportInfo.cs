using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Information related to a currency supported by the property    
    /// </summary>
    /// <remarks>
    /// CurrencySupportInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class CurrencySupportInfo
    {
        private const int _maximumCurrencyCodes = 50;

        /// <summary>
        /// Create a new CurrencySupport
        /// </summary>
        /// <param name="currencySupportMode">Indicates how the property supports the specified currencies</param>
        /// <param name="currencyCode">ISO 4217 currency code</param>
        public CurrencySupportInfo(CurrencySupportMode currencySupportMode, string currencyCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            CurrencySupportMode = currencySupportMode;
            // The single-code constructor bypasses AddCurrencyCode, so the count limit is not
            // checked for this first code.
            UnderlyingCurrencyCodes.Add(currencyCode);
        }

        /// <summary>
        /// Create a new CurrencySupport
        /// </summary>
        /// <param name="currencySupportMode">Indicates how the property supports the specified currencies</param>
        /// <param name="currencyCodes">ISO 4217 currency codes</param>
        public CurrencySupportInfo(CurrencySupportMode currencySupportMode, ICollection<string> currencyCodes)
        {
            Verify.ArgumentIsNotNull<ICollection<string>>("currencyCodes", currencyCodes);

            CurrencySupportMode = currencySupportMode;
            // The result of AddCurrencyCode is discarded, so a list over the limit of 50 yields an
            // object with no codes instead of an error.
            AddCurrencyCode(currencyCodes);
        }

        /// <summary>
        /// ISO 4217 currency code(s)
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider
        /// </remarks>
        public ReadOnlyCollection<string> CurrencyCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCurrencyCodes, ref _readOnlyCurrencyCodes);
                return _readOnlyCurrencyCodes;
            }
        }

        /// <summary>
        /// Indicates how the property supports the specified currencies
        /// </summary>
        public CurrencySupportMode CurrencySupportMode { get; private set; }

        // Support two settings, one with a backing list, and one with a read-only list. Any call to get returns the read-only list
        private List<string> _underlyingCurrencyCodes;
        private List<string> UnderlyingCurrencyCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCurrencyCodes, ref _readOnlyCurrencyCodes);
                return _underlyingCurrencyCodes;
            }
        }
        private ReadOnlyCollection<string> _readOnlyCurrencyCodes;

        /// <summary>
        /// Add a currency code to the object
        /// </summary>
        /// <param name="currencyCode">Currency code to add</param>
        /// <returns>an error message, or empty if no error</returns>
        public string AddCurrencyCode(string currencyCode)
        {
            // Only null is checked here, unlike the constructor, so an empty code can be added.
            Verify.ArgumentIsNotNull<string>("currencyCode", currencyCode);

            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingCurrencyCodes, string.Empty, "CurrencyCode", 1, _maximumCurrencyCodes);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingCurrencyCodes.Add(currencyCode);
            }

            return result;
        }

        /// <summary>
        /// Add a collection of currency codes
        /// </summary>
        /// <param name="currencyCodes">Currency codes to add</param>
        /// <returns>an error message, or empty if no error</returns>
        public string AddCurrencyCode(ICollection<string> currencyCodes)
        {
            Verify.ArgumentIsNotNull<ICollection<string>>("currencyCodes", currencyCodes);

            // The whole batch is counted up front: with 49 codes stored, adding 2 fails and none
            // are added.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingCurrencyCodes, string.Empty, "CurrencyCode", (currencyCodes).Count, _maximumCurrencyCodes);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingCurrencyCodes.AddRange(currencyCodes);
            }

            return result;
        }
    }
}
