using System.ComponentModel;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Denotes valid interval period type patters supported by the Pooling Properties.
    /// </summary>
    /// <remarks>Must match the ordinal position of PerodPattern array data</remarks>
    public enum IntervalPeriodType
    {
        /// <summary>
        /// Not an actual interval type, equivalent to a comparative null type object.
        /// </summary>
        [Description("Unknown")]
        Unknown,

        /// <summary>
        /// Used for the Month Indicator Type.
        /// </summary>
        [Description("MO")]
        Month,

        /// <summary>
        /// Used for the DayNum Indicator Type.
        /// </summary>
        [Description("DY")]
        Day,

        /// <summary>
        /// Used for the Day Indicator Type.
        /// </summary>
        [Description("DW")]
        DayOfWeek,

        /// <summary>
        /// Used for the Minute Indicator Type.
        /// </summary>
        [Description("MN")]
        Minute
    }
}
