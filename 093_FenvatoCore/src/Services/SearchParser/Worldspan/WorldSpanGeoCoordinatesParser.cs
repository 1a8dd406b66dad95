/*
 * Pulls a latitude and longitude pair out of a response text, returning null when no pair is
 * found.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    using Fenvato.Core.Domain;
    using Fenvato.Core.Interfaces;
    using Fenvato.Core.Services.SearchParser.Exceptions;

    /// <summary>
    /// The world span geo coordinates search result parsers.
    /// Fenvato: MC/MAP HTLHTLHTLG
    /// </summary>
    public static class WorldSpanGeoCoordinatesParser
    {
        /// <summary>
        /// Needs a star or whitespace character before the first DECIMAL, and each group takes an
        /// optional minus sign and then digits or dots. For example, " DECIMAL(48.85)
        /// DECIMAL(-2.35)" gives 48.85 and -2.35.
        /// </summary>
        private static readonly Regex RegexGeoCoordinates = new Regex("[\\*\\s]{1}DECIMAL\\s?\\(\\s?([-]?[0-9\\.]+\\s?)\\)\\s+DECIMAL\\s?\\(\\s?([-]?[0-9\\.]+\\s?)\\)");

        public static GeoCoordinates Parse(
            string geoCoordinatesResponse)
        {
            GeoCoordinates result;

            var matchGeoCoordinates = RegexGeoCoordinates.Match(geoCoordinatesResponse);

            if (matchGeoCoordinates.Success)
            {
                // Invariant culture makes the dot the decimal separator whatever the current
                // culture is.
                double latitude = Convert.ToDouble(matchGeoCoordinates.Groups[1].Value, CultureInfo.InvariantCulture);
                double longitude = Convert.ToDouble(matchGeoCoordinates.Groups[2].Value, CultureInfo.InvariantCulture);

                result = new GeoCoordinates(latitude, longitude);
            }
            else
            {
                result = null;
            }

            return result;
        }
    }
}
