/*
 * Ignores the pattern and returns every from-address of the booking keyed by its number, as "MF:"
 * plus the address with "¤" turned into "@", "*27" into an apostrophe and "*5F" into an
 * underscore.
 */
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class EmailFromRemarkMatcher : EmailRemarkMatcherBase
    {
        public const string MarkingText = @"^MF\:.*";
        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            Dictionary<int, string> matchingRemarks = new Dictionary<int, string>();

            foreach (BookingFileEmailAddress emailAddress in bookingFile.EmailAddresses)
            {
                // A repeated number keeps only its first from-address, because Add throws on a
                // duplicate key.
                if (emailAddress.IsFromAddress && !matchingRemarks.ContainsKey(emailAddress.Number))
                {
                    matchingRemarks.Add(emailAddress.Number, "MF:" + emailAddress.Address.Replace("¤", "@")
                        .Replace("*27", "'")
                        .Replace("*5F", "_"));
                }
            }

            return matchingRemarks;
        }
    }
}
