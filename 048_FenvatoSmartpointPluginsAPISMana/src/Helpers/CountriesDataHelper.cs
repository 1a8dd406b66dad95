/*
 * Loads the supported countries from an XML file embedded in the assembly and serves them as
 * CountryModel objects. A lazily created shared instance is guarded by a double-checked lock,
 * though the public constructor also lets callers build separate instances, each of which reads
 * the resource again. Loading keeps only Country elements that have a code attribute and both
 * DisplayName and PhoneCode children. The getters then return new sets sorted by display name, or
 * a single country found by its code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Smartpoint.Plugins.APISManager.Models;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public class CountriesDataHelper
    {
        private const string CountriesSupportedResourcePath = "Fenvato.Smartpoint.Plugins.APISManager.CountriesSupported.xml";
        private static readonly object padlock = new object();
        /// <summary>
        /// Marked volatile so a thread reading it outside the lock never sees a reference to an
        /// object that is not fully built.
        /// </summary>
        private static volatile CountriesDataHelper instance;

        private HashSet<CountryModel> countriesCollection;

        public CountriesDataHelper()
        {
            countriesCollection = new HashSet<CountryModel>();

            LoadCountries();
        }

        public static CountriesDataHelper Instance
        {
            get
            {
                // The check is repeated inside the lock because two threads can both pass this
                // first test before either one takes the lock.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new CountriesDataHelper();
                        }
                    }
                }

                return instance;
            }
        }

        public HashSet<CountryModel> GetCountries()
        {
            // Builds a new set, so callers who add or remove entries do not change the loaded
            // collection.
            return new HashSet<CountryModel>(countriesCollection.OrderBy(c => c.DisplayName));
        }

        public HashSet<CountryModel> GetCountriesWithPrefix()
        {
            return new HashSet<CountryModel>(countriesCollection.Where(c => !string.IsNullOrEmpty(c.PhonePrefix)).OrderBy(c => c.DisplayName).ToList());
        }

        public CountryModel GetCountryByCode(string countryCode)
        {
            // Matching ignores case, so "gb" and "GB" find the same country; it returns null when
            // nothing matches or when countryCode is null.
            return countriesCollection.FirstOrDefault(c => c.Code.Equals(countryCode, StringComparison.InvariantCultureIgnoreCase));
        }

        private void LoadCountries()
        {
            // A Country element missing the code attribute, DisplayName or PhoneCode is dropped.
            // The display name is title-cased, so "UNITED KINGDOM" becomes "United Kingdom".
            var countries = XElement.Load(GetType().Assembly.GetManifestResourceStream(CountriesSupportedResourcePath))
                .Descendants("Country")
                .Select(c => new { c, countryCode = c.Attribute("code"), })
                .Where(a => a.countryCode != null)
                .Select(a => new { a, countryDisplayName = a.c.Element("DisplayName"), })
                .Select(a => new { a, countryPhoneCode = a.a.c.Element("PhoneCode") })
                .Where(a => a.a.countryDisplayName != null && a.countryPhoneCode != null)
                .Select(a => new CountryModel
                {
                    Code = a.a.a.countryCode.Value,
                    DisplayName = a.a.countryDisplayName.Value.FormatCapitalLetter(),
                    PhonePrefix = a.countryPhoneCode.Value
                })
                .ToList();
            // If nothing qualifies, the empty set created in the constructor stays in place.
            if (countries.Any())
            {
                countriesCollection = new HashSet<CountryModel>(countries);
            }
        }
    }
}
