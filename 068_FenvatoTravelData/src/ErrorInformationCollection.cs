/*
 * Turns the collection's errors of one ErrorType into a short multi-line message. CleanError joins
 * the matching texts with '@' and treats certain padded letter markers as further breaks. It then
 * cuts each piece at its first "00", trims it, drops empty and repeated pieces, and joins the rest
 * with newlines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Text;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class to hold the errors returned by Service providers.
    /// </summary>
    public class ErrorInformationCollection: Collection<ErrorInformation>
    {

        /// <summary>
        /// Clean error received from system
        /// </summary>
        /// <param name="errorType">Type of the error.</param>
        /// <returns></returns>
        public string CleanError(ErrorType errorType)
        {
            string error = string.Empty;
            Collection<ErrorInformation> errorInformation = this;
           
            // Example: texts "A" and "B" give "A@B@". No matching entry gives an empty string, and
            // the method then returns an empty string.
            error = errorInformation.Where(eim => eim.ErrorType == errorType).Aggregate(string.Empty, (current, errorResponse) => current + errorResponse.Error + "@");

            if (error.EndsWith("@", StringComparison.OrdinalIgnoreCase))
            {
                // Drops only the final separator, so splitting below does not yield a trailing
                // empty piece.
                error = error.Remove(error.LastIndexOf("@", StringComparison.Ordinal));
            }

            // Ten spaces followed by one of these letters and a space start a new piece, exactly
            // as '@' does.
            error = error.Replace("          J ", "@");
            error = error.Replace("          N ", "@");
            error = error.Replace("          M ", "@");
            error = error.Replace("          P ", "@");
            error = error.Replace("          T ", "@");
            error = error.Replace("          W ", "@");

            StringBuilder sb = new StringBuilder();

            var str = new List<string>();
            var data = error.Split('@');

            foreach (var item in data)
            {
                string splitStr;
              
                if (item.Contains("00"))
                {
                    // Keeps only what precedes the first "00", so "BAD DATE 0012" becomes "BAD
                    // DATE". A piece that starts with "00" becomes empty and is skipped.
                    splitStr = item.Remove(item.IndexOf("00", StringComparison.Ordinal), item.Length - item.IndexOf("00", StringComparison.Ordinal)).Trim();
                }
                else
                {
                    splitStr = item.Trim();
                }

                // The list keeps first-seen order and removes exact, case-sensitive duplicates.
                if (!string.IsNullOrEmpty(splitStr) && !str.Contains(splitStr))
                {
                    str.Add(splitStr);
                    sb.Append(splitStr + Environment.NewLine);
                }
            }
            error = sb.ToString();
            // Removes the newline after the last kept piece.
            if (error.EndsWith(Environment.NewLine, StringComparison.OrdinalIgnoreCase))
            {
                error = error.Remove(error.LastIndexOf(Environment.NewLine, StringComparison.OrdinalIgnoreCase));
            }

            return error;
        }
    }
}
