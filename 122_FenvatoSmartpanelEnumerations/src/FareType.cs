/*
 * Fare scopes with explicit values, each carrying a readable Description label.
 */
using System.ComponentModel;

namespace Fenvato.Smartpanel.Enumerations
{
    public enum FareType
    {
        /// <summary>
        /// Listed first but valued 3, so default(FareType) is PublishedOnly, the member equal to 0.
        /// </summary>
        [Description("Published and private")]
        PublishedAndPrivate = 3,
        [Description("Published Only")]
        PublishedOnly = 0,
        [Description("Private fares only")]
        PrivateOnly = 1,
        [Description("Net only")]
        NetOnly = 2,
        [Description("Published and private and net")]
        PublishedAndPrivateAndNet = 4,
    }
}
