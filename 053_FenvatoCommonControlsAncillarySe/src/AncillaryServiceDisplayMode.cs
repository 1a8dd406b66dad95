using System;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Display mode which determines the informational text visibility
    /// </summary>
    [Flags]
    public enum AncillaryServiceDisplayMode
    {
        /// <summary>
        /// No Information text
        /// </summary>
        None = 0,
        /// <summary>
        /// Display flight information. Used in ancillary services around pricing 
        /// when there is no FareType id available in turn request - Review mode
        /// </summary>
        DisplayFlightInformation = 1 << 1,
        /// <summary>
        /// Display flight priced changed information.
        /// </summary>
        DisplayPricedChanged = 1 << 2
    }
}
