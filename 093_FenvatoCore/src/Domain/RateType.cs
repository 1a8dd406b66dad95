/*
 * Rate categories, each with display text in its Description attribute; values are fixed integers
 * 0 to 7.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    public enum RateType
    {
        [Description("Other Rate")]
        Other = 0,

        [Description("Corporate Negotiated Rate")]
        Negotiated = 1,

        [Description("Consortium Rate")]
        Consortium = 2,

        [Description("Exclusive Rate")]
        Exclusive = 3,

        [Description("Frequent Guest Rate")]
        FrequentGuest = 4,

        [Description("Segment Rate")]
        RateSegment = 5,
        [Description("Wholesale Package Tour Rate")]
        WholesalePackageTour = 6,
        /// <summary>
        /// Unknown is 7 rather than 0, so an unset RateType defaults to Other.
        /// </summary>
        [Description("Unknown")]
        Unknown = 7
    }
}
