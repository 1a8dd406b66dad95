// Stand-in for the country object of Interop.LocalData (the desktop's local reference data),
// which no registry here serves. It looks the code up in the ISO 3166 regions that .NET knows.
using System;
using System.Globalization;

namespace LocalData
{
    /// <summary>
    /// A country looked up by its two-letter ISO code: setting Code looks it up; reading Code gives
    /// the code in upper case, or "UNKNOWN" when no country has it.
    /// </summary>
    public class country
    {
        private string code = "UNKNOWN";

        public string Code
        {
            get { return code; }
            set { code = Lookup(value); }
        }

        private static string Lookup(string value)
        {
            string candidate = (value ?? string.Empty).Trim().ToUpperInvariant();
            if (candidate.Length != 2 || !char.IsLetter(candidate[0]) || !char.IsLetter(candidate[1]))
            {
                return "UNKNOWN";
            }

            try
            {
                return new RegionInfo(candidate).TwoLetterISORegionName.ToUpperInvariant() == candidate ? candidate : "UNKNOWN";
            }
            catch (ArgumentException)
            {
                return "UNKNOWN";
            }
        }
    }
}
