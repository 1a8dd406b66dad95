using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Value and Description differ: Lowest1 is 0 while its text says "* 1", so Highest3 is 8.
    /// </summary>
    public enum ePricePoint
    {
        /// <summary>
        /// LOWEST * 1
        /// </summary>
        [Description("LOWEST * 1")]
        Lowest1 = 0,
        /// <summary>
        /// LOWEST * 2
        /// </summary>
        [Description("LOWEST * 2")]
        Lowest2 = 1,
        /// <summary>
        /// LOWEST * 3
        /// </summary>
        [Description("LOWEST * 3")]
        Lowest3 = 2,
        /// <summary>
        /// LOWEST PUBLISHED
        /// </summary>
        [Description("LOWEST PUBLISHED")]
        LowestPublished = 3,
        /// <summary>
        /// LOWEST PRIVATE
        /// </summary>
        [Description("LOWEST PRIVATE")]
        LowestPrivate = 4,
        /// <summary>
        /// LOWEST PRIVATE WITH ACC CODE
        /// </summary>
        [Description("LOWEST PRIVATE WITH ACC CODE")]
        LowestPrivateWithAccountCode = 5,
        /// <summary>
        /// HIGHEST * 1
        /// </summary>
        [Description("HIGHEST * 1")]
        Highest1 = 6,
        /// <summary>
        /// HIGHEST * 2
        /// </summary>
        [Description("HIGHEST * 2")]
        Highest2 = 7,
        /// <summary>
        /// HIGHEST * 3
        /// </summary>
        [Description("HIGHEST * 3")]
        Highest3 = 8,
        /// <summary>
        /// HIGHEST PUBLISHED
        /// </summary>
        [Description("HIGHEST PUBLISHED")]
        HighestPublished = 9,
        /// <summary>
        /// HIGHEST PRIVATE
        /// </summary>
        [Description("HIGHEST PRIVATE")]
        HighestPrivate = 10,
        /// <summary>
        /// HIGHEST PRIVATE WITH ACCOUNT CODE
        /// </summary>
        [Description("HIGHEST PRIVATE WITH ACCOUNT CODE")]
        HighestPrivateWithAccountCode = 11
    }
}
