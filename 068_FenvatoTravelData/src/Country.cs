/*
 * Represents a country built from a cached country row. The public constructor checks a
 * two-character code and copies fields from the cache row when one exists. The private constructor
 * copies a row directly and is used to build AllCountries. AllCountries is loaded from the cache
 * once and shared by every caller through a static field. Find and Search match a code against
 * that shared list, ignoring case, by either the alpha-2 or the alpha-3 code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    public sealed class Country
    {
        /// <summary>
        /// Null, blank or non-two-character input throws. The length is checked before trimming, so
        /// "GB " with a trailing space is rejected.
        /// </summary>
        public Country(string countryIsoCodeAlpha2)
        {
            if (string.IsNullOrWhiteSpace(countryIsoCodeAlpha2) || countryIsoCodeAlpha2.Length != 2)
            {
                throw new ArgumentOutOfRangeException("countryIsoCodeAlpha2", "countryIsoCodeAlpha2 must be two characters");
            }
            // The trimmed code is stored first, so the object keeps it even when the cache has no
            // row; every other property then stays at its default (null or 0).
            this.IsoCodeAlpha2 = countryIsoCodeAlpha2.Trim();
            // The lookup is passed the caller's untrimmed argument, not the trimmed value stored
            // above.
            CacheDataset.CountryRow countryRow = CacheHelper.GetCountry(countryIsoCodeAlpha2);
            if (countryRow != null)
            {
                this.PostalCodeDigits = countryRow.PostalCodeDigits;
                this.IataCodeNumeric3 = countryRow.IataCodeNumeric3;
                // Replaces the code set above with the cache row's own value.
                this.IsoCodeAlpha2 = countryRow.IsoCodeAlpha2;
                this.IsoCodeAlpha3 = countryRow.IsoCodeAlpha3;
                this.Name = countryRow.Name;
                this.Currency = new Currency(countryRow.CurrencyCode);
            }
        }

        /// <summary>
        /// Used only by AllCountries; a null row yields a Country with every property at its
        /// default.
        /// </summary>
        private Country(CacheDataset.CountryRow countryRow)
        {
            if (countryRow != null)
            {
                this.PostalCodeDigits = countryRow.PostalCodeDigits;
                this.IataCodeNumeric3 = countryRow.IataCodeNumeric3;
                this.IsoCodeAlpha2 = countryRow.IsoCodeAlpha2;
                this.IsoCodeAlpha3 = countryRow.IsoCodeAlpha3;
                this.Name = countryRow.Name;
                this.Currency = new Currency(countryRow.CurrencyCode);
            }
        }

        /// <summary>
        /// The first read queries the cache and materialises the rows with ToList; later reads
        /// return the same instance without querying again.
        /// </summary>
        public static ReadOnlyCollection<Country> AllCountries
        {
            get
            {
                if (_countries == null)
                {
                    IEnumerable<CacheDataset.CountryRow> countryRows = CacheHelper.GetAllCountries();
                    IEnumerable<Country> countryIEnumerable =
                        countryRows.Select(row => new Country(row));

                    _countries = new ReadOnlyCollection<Country>(countryIEnumerable.ToList());
                }
                return _countries;
            }
        }

        private static ReadOnlyCollection<Country> _countries;

        /// <summary>
        /// Returns the first country whose alpha-2 code, or whose non-blank alpha-3 code, equals
        /// the argument ignoring case, or null when none does. For example, "gb" matches a country
        /// whose IsoCodeAlpha2 is "GB".
        /// </summary>
        public static Country Find(string countryCode)
        {
            return AllCountries.FirstOrDefault(c => string.Compare(c.IsoCodeAlpha2, countryCode, StringComparison.OrdinalIgnoreCase) == 0 ||
                                             !string.IsNullOrWhiteSpace(c.IsoCodeAlpha3) && string.Compare(countryCode, c.IsoCodeAlpha3, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public string IsoCodeAlpha2 { get; internal set; }
        public string IsoCodeAlpha3 { get; internal set; }
        public string IataCodeNumeric3 { get; internal set; }
        public int PostalCodeDigits { get; internal set; }
        public string Name { get; internal set; }

        /// <summary>
        /// Is this the default display currency for the country
        /// </summary>
        public Currency Currency { get; internal set; }

        /// <summary>
        /// Produces text such as "GB - " followed by the name.
        /// </summary>
        public override string ToString()
        {
            return this.IsoCodeAlpha2 + " - " + this.Name;
        }

        /// <summary>
        /// Blank input returns the shared AllCountries instance itself. Otherwise it returns a new
        /// list of every match, which is empty when nothing matches, using the same test as Find.
        /// </summary>
        public static ReadOnlyCollection<Country> Search(string countryCode)
        {
            if (string.IsNullOrWhiteSpace(countryCode))
            {
                return AllCountries;
            }
            IEnumerable<Country> codes = AllCountries.Where(c => string.Compare(c.IsoCodeAlpha2, countryCode, StringComparison.OrdinalIgnoreCase) == 0 ||
                                                                 (!string.IsNullOrWhiteSpace(c.IsoCodeAlpha3) && string.Compare(countryCode, c.IsoCodeAlpha3, StringComparison.OrdinalIgnoreCase) == 0));
            return new ReadOnlyCollection<Country>(codes.ToList());
        }
    }
}
