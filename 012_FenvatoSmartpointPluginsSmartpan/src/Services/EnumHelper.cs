using System;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services
{
    /// <summary>
    /// Reads the rail tab's codes into the travel data enumerations.
    /// </summary>
    internal static class EnumHelper
    {
        /// <summary>
        /// The seating of an infant from its passenger type code: "INS" travels on its own seat,
        /// "INF" on a lap; any other code is not an infant code.
        /// </summary>
        internal static InfantSeatingType ConvertToInfantSeatingType(string passengerTypeCode)
        {
            string code = (passengerTypeCode ?? string.Empty).Trim();
            if (code.Equals("INS", StringComparison.OrdinalIgnoreCase))
            {
                return InfantSeatingType.WithSeat;
            }

            return code.Equals("INF", StringComparison.OrdinalIgnoreCase) ? InfantSeatingType.WithoutSeat : InfantSeatingType.Unknown;
        }
    }
}
