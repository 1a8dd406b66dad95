using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Each Description holds a short command code; SmartPolicy is 0, so an unset command reads as
    /// it.
    /// </summary>
    public enum eCommandType
    {
        [Description("SPFS")]
        SmartPolicy = 0,

        /// <summary>
        /// EZ Low Fare Shop Engine Call
        /// </summary>
        [Description("NLFS")]
        NewLowFareshop = 1,

        /// <summary>
        /// EZ Low Fare Shop Engine Call
        /// </summary>
        [Description("CLFS")]
        CurrentLowFareshop = 2,

        /// <summary>
        /// Best Buy As Booked
        /// </summary>
        [Description("BBAB")]
        BestBuyAsBooked = 3,

        /// <summary>
        /// Fare Display
        /// </summary>
        [Description("FD")]
        FareDisplay = 4,

        /// <summary>
        /// Fare Quote
        /// </summary>
        [Description("FQ")]
        FareQuote = 5,

        /// <summary>
        /// Current Filed Fare
        /// </summary>
        [Description("CFF")]
        CurrentFiledFare = 6,

        /// <summary>
        /// Best Buy As Booked for the selected segments
        /// </summary>
        [Description("BBABS")]
        BestBuyAsBookedForSegmentSelect = 7
    }
}
