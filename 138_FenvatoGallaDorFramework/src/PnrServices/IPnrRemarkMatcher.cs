/*
 * Contract for matchers that return a booking's remarks fitting a pattern, keyed by remark number.
 */
namespace Fenvato.GallaDor.Framework.PnrServices
{
    using System.Collections.Generic;

    using Fenvato.TravelData;

    internal interface IPnrRemarkMatcher
    {
        Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile);
    }
}
