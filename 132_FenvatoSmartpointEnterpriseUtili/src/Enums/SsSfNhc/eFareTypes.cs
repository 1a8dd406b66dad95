/*
 * Fare type filters with display text; All is 1, and PublishedAndPrivate covers two of the single
 * kinds listed after it.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.SsSfNhc
{
    public enum eFareTypes
    {
        [Description("All")]
        All = 1,
        [Description("Published and Private")]
        PublishedAndPrivate = 2,
        [Description("Published")]
        Published = 3,
        [Description("Private")]
        Private = 4,
        [Description("Net")]
        Net = 5
    }
}
