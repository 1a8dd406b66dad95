using System;
using System.Text.RegularExpressions;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// This class provides tools to work with ISO-639 langage.
    /// Please check https://www.loc.gov/standards/iso639-2/php/code_list.php for reference.
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// One to eight letters, then any number of "-" parts of one to eight letters or digits:
        /// "EN-GB" passes, "EN_GB" fails.
        /// </summary>
        static Regex langRegex = new Regex(@"^[a-zA-Z]{1,8}(-[a-zA-Z0-9]{1,8})*$");
        /// <summary>
        /// Determines whether the provided string is a valid language.
        /// </summary>
        /// <param name="lang">The lang to check.</param>
        /// <returns>
        ///   <c>true</c> if the specified lang is valid language; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidLanguage(string lang)
        {
            // Null input throws NullReferenceException from Trim; surrounding spaces are ignored.
            return langRegex.IsMatch(lang.Trim());
        }

        /// <summary>
        /// Assert that the given string is a valid language. If not, an Exception is raised
        /// </summary>
        /// <param name="lang">The provided language.</param>
        public static void MustBeValidLanguage(string lang)
        {
            // Throws FormatException naming the rejected value.
            if (!IsValidLanguage(lang))
            {
                throw new FormatException(string.Format("{0} is not an acceptable language", lang));
            }
        }
    }
}
