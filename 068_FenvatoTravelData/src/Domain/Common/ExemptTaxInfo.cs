using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Provides a way to specify the types of tax exemptions that apply to a passenger or pricing solution.
    /// </summary>
    public class ExemptTaxInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExemptTaxInfo"/> class.
        /// </summary>
        public ExemptTaxInfo()
        { }

        #region - collections -

        /// <summary>
        /// Backing fields are created lazily by the helper on first access of either the private
        /// list or the public view, so both stay paired and neither is read before initialization.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyCountryCodes;
        private List<string> _underlyingCountryCodes;
        private List<string> UnderlyingCountryCodes
        {
            get
            {
                // Going through the helper here means a caller that only ever adds codes still
                // gets the read-only view created over the same list.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCountryCodes, ref _readOnlyCountryCodes);
                return _underlyingCountryCodes;
            }
        }

        private ReadOnlyCollection<string> _readOnlyTaxCategories;
        private List<string> _underlyingTaxCategories;
        private List<string> UnderlyingTaxCategories
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxCategories, ref _readOnlyTaxCategories);
                return _underlyingTaxCategories;
            }
        }
        #endregion

        #region - properties -

        /// <summary>
        /// Gets or sets the value indicating whether to exempt all taxes or not.
        /// </summary>
        public bool? IncludeAllTaxes { get; internal set; }

        /// <summary>
        /// Gets or sets the tax territory of the exemption.
        /// It can be any code sent by UAPI associated with any Checkbook nation code.
        /// The accurate tax countries are British Columbia - 
        /// BC (tax abbreviation of the province used in Canada). 
        /// BC is the accurate tax country for vendor code ATS 
        /// and corporate code 90009743. 
        /// United States California - CA is the accurate tax country for vendor code ATS and corporate code 900098654. 
        /// </summary>
        public string TaxTerritory { get; internal set; }

        /// <summary>
        /// Gets or sets the name of company.
        /// Company Name must be configured in Checkbook. 
        /// Name of company must match the name under which the company was established in Checkbook.
        /// </summary>
        public string CompanyName { get; internal set; }

        /// <summary>
        /// Gets the country codes.
        /// </summary>
        /// <value>The country codes.</value>
        /// <exception cref="System.ArgumentException">CountryCode</exception>
        public ReadOnlyCollection<string> CountryCodes
        {
            get
            {
                // The read-only view wraps the same list the Add methods fill, so codes added
                // later show up here without copying.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCountryCodes, ref _readOnlyCountryCodes);
                return _readOnlyCountryCodes;
            }
        }

        /// <summary>
        /// Gets the tax categories.
        /// </summary>
        /// <value>The tax categories.</value>
        /// <exception cref="System.ArgumentException">TaxCategory</exception>
        public ReadOnlyCollection<string> TaxCategories
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxCategories, ref _readOnlyTaxCategories);
                return _readOnlyTaxCategories;
            }
        }
        
        #endregion

        #region - methods -

        /// <summary>
        /// Adds the country code.
        /// </summary>
        /// <param name="countryCode">The country code (MAX LENGTH: 2).</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">countryCode</exception>
        /// <exception cref="System.ArgumentException">TaxExemptionQualifier has already reached its maximum limit of 400.</exception>
        public string AddCountryCode(string countryCode)
        {
            // Null or empty input throws, while a malformed or over-limit code is reported through
            // the returned string instead.
            Verify.ArgumentIsNotNullOrEmpty("countryCode", countryCode);

            var retVal = ValidationHelper.ValidateCountryCode(countryCode);

            if (string.IsNullOrEmpty(retVal))
            {
                // The limit is checked before adding one item, so the list can hold at most 400
                // codes.
                retVal = UnderlyingCountryCodes.ValidateMaximumInCollection("CountryCode", "string", 1, 400);
                if (string.IsNullOrEmpty(retVal))
                {
                    UnderlyingCountryCodes.Add(countryCode);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds the country codes.
        /// </summary>
        /// <param name="countryCodes">The country codes.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">countryCodes</exception>
        /// <exception cref="System.ArgumentException">CountryCode</exception>
        public string AddCountryCode(ICollection<string> countryCodes)
        {
            Verify.ArgumentIsNotNull("countryCodes", countryCodes);

            string retVal = null;
            // Every code is validated before any is added, so one bad entry leaves the list
            // unchanged and its error is returned.
            foreach (var countryCode in countryCodes)
            {
                retVal = ValidationHelper.ValidateCountryCode(countryCode);
                if (!(string.IsNullOrEmpty(retVal)))
                {
                    return retVal;
                }
            }

            // An empty collection passes validation with retVal still null and adds nothing.
            if (string.IsNullOrEmpty(retVal))
            {
                // The whole batch is counted against the limit at once; for example 390 stored
                // plus 20 new is rejected and none of the 20 are added.
                retVal = UnderlyingCountryCodes.ValidateMaximumInCollection("CountryCode", "string", countryCodes.Count, 400);
                if (string.IsNullOrEmpty(retVal))
                {
                    UnderlyingCountryCodes.AddRange(countryCodes);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds the tax category.
        /// </summary>
        /// <param name="taxCategory">The tax category (MAX LENGTH: 2).</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">taxCategory</exception>
        /// <exception cref="System.ArgumentException">TaxExemptionQualifier has already reached its maximum limit of 400.</exception>
        public string AddTaxCategory(string taxCategory)
        {
            Verify.ArgumentIsNotNullOrEmpty("taxCategory", taxCategory);

            // Validation runs before the limit check, so a bad category is reported even when the
            // list is already full.
            var retVal = ValidationHelper.ValidateTaxCategory(taxCategory);

            if (string.IsNullOrEmpty(retVal))
            {
                retVal = UnderlyingTaxCategories.ValidateMaximumInCollection("TaxCategory", "string", 1, 400);
                if (string.IsNullOrEmpty(retVal))
                {
                    UnderlyingTaxCategories.Add(taxCategory);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds the tax categories.
        /// </summary>
        /// <param name="taxCategories">The tax categories.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">taxCategories</exception>
        /// <exception cref="System.ArgumentException">TaxCategory</exception>
        public string AddTaxCategory(ICollection<string> taxCategories)
        {
            Verify.ArgumentIsNotNull("taxCategories", taxCategories);

            string retVal = null;
            // As with country codes, the batch is all-or-nothing: the first invalid category is
            // returned and nothing is added.
            foreach (var taxCategory in taxCategories)
            {
                retVal = ValidationHelper.ValidateTaxCategory(taxCategory);
                if (!(string.IsNullOrEmpty(retVal)))
                {
                    return retVal;
                }
            }

            if (string.IsNullOrEmpty(retVal))
            {
                // Existing plus incoming count must stay within 400, so a batch that would cross
                // the limit is refused whole.
                retVal = UnderlyingTaxCategories.ValidateMaximumInCollection("TaxCategory", "string", taxCategories.Count, 400);
                if (string.IsNullOrEmpty(retVal))
                {
                    UnderlyingTaxCategories.AddRange(taxCategories);
                }
            }

            return retVal;
        }
        #endregion
    }
}
