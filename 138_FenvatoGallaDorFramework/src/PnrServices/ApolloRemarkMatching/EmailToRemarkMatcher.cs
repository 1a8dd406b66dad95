/*
 * Ignores the pattern and returns every to-address of the booking keyed by its number, as "MT:"
 * plus the address with "¤" turned into "@", "*27" into an apostrophe and "*5F" into an
 * underscore.
 */
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class EmailToRemarkMatcher : EmailRemarkMatcherBase
    {
        public const string MarkingText = @"^MT\:.*";
        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            Dictionary<int, string> matchingRemarks = new Dictionary<int, string>();

            foreach (BookingFileEmailAddress emailAddress in bookingFile.EmailAddresses)
            {
                // A repeated number keeps only its first to-address, because Add throws on a
                // duplicate key.
                if (emailAddress.IsToAddress && !matchingRemarks.ContainsKey(emailAddress.Number))
                {
                    matchingRemarks.Add(emailAddress.Number, "MT:" + emailAddress.Address.Replace("¤", "@")
                        .Replace("*27", "'")
                        .Replace("*5F", "_"));
                }
            }

            return matchingRemarks;
        }
    }
}
