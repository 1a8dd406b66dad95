/*
 * Base of the email matchers; on its own it ignores both arguments and returns a new empty
 * dictionary.
 */
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class EmailRemarkMatcherBase : RemarkMatcherBase
    {
        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            return new Dictionary<int, string>();
        }
    }
}
