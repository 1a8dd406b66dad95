/*
 * Lists fare type filters numbered 0 to 4, from single kinds up to the published, private and net
 * mixes.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eFareType
    {
        [Description("PUBLISHED ONLY")]
        Published = 0,
        [Description("PRIVATE ONLY")]
        Private = 1,
        [Description("NET ONLY")]
        Net = 2,
        [Description("PUBLISHED PRIVATE")]
        PublishedPrivate = 3,
        [Description("PUBL PRIV NET")]
        PublPrivNet = 4
    }
}
