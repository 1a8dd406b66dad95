using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Values start at 0, so a default value reads as Morning.
    /// </summary>
    public enum eTimeOfDay
    {
        /// <summary>
        /// MORNING
        /// </summary>
        [Description("MORNING")]
        Morning = 0,

        /// <summary>
        /// EVENING
        /// </summary>
        [Description("EVENING")]
        Evening = 1,

        /// <summary>
        /// NIGHT
        /// </summary>
        [Description("NIGHT")]
        Night = 2
    }
}
