/*
 * Builds the one-line hotel sell entry from a booking. The fixed parts are appended in order, then
 * an optional guarantee, then each known modifier whose value is set. Nothing is escaped or
 * validated here, so every value must already be in the form the terminal expects.
 */
using System.Collections.Generic;
using System.Text;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;

namespace Fenvato.SmartpointClient.Services
{
    /// <summary>
    /// Writes a booking as the terminal's direct hotel sell entry (kept as the booking entry of
    /// the result): "HOS", chain and property, stay, rooms and rate, adults, then the guarantee and
    /// the modifiers, e.g. "HOSHI12345/01MAY-03MAY/1A1KRAC/NP2/G-CCVI4111111111111111EXP1227/CD-ABC".
    /// </summary>
    public class SmartpointBookingCommandCompiler : IBookingCommandCompiler
    {
        /// <summary>
        /// Prefix for each modifier kind; a modifier whose kind is missing from this table is
        /// skipped rather than written.
        /// </summary>
        private static readonly Dictionary<ModifierType, string> ModifierCodes = new Dictionary<ModifierType, string>
        {
            { ModifierType.ExtraAdults, "/EX-" },
            { ModifierType.ExtraChildren, "/EC-" },
            { ModifierType.InfantCrib, "/CR-" },
            { ModifierType.AdultRollaway, "/RA-" },
            { ModifierType.ChildRollaway, "/RC-" },
            { ModifierType.FrequentGuestId, "/FG-" },
            { ModifierType.FrequentFlyerId, "/FT-" },
            { ModifierType.CorporateDiscountId, "/CD-" },
            { ModifierType.SpecialService, "/SI-" },
            { ModifierType.NameOverride, "/NM-" },
            { ModifierType.TourNumber, "/IT-" },
            { ModifierType.SpecialPrint, "/SP-" },
            { ModifierType.BookingSource, "/BS-" },
            { ModifierType.ArrivalInfo, "/ARR-" },
            { ModifierType.AirportPickup, "/PUP-" }
        };

        public string CompileBookingCommand(IBookingInfo bookingInfo)
        {
            // Chain and property are joined with no separator, and the room count runs straight
            // into the rate code: 1 room at rate A1KRAC gives /1A1KRAC, and 2 adults give /NP2.
            var command = new StringBuilder()
                .Append("HOS")
                .Append(bookingInfo.HotelIdentifier.HotelChain)
                .Append(bookingInfo.HotelIdentifier.PropertyIdentifier)
                .Append('/').Append(bookingInfo.SmartpointCommandCheckinDate)
                .Append('-').Append(bookingInfo.SmartpointCommandCheckoutDate)
                .Append('/').Append(bookingInfo.RoomsAmount).Append(bookingInfo.RateCode)
                .Append("/NP").Append(bookingInfo.AdultsAmount);

            // A null, empty or whitespace guarantee adds nothing; otherwise it is trimmed so it
            // sits right after G-.
            if (!string.IsNullOrWhiteSpace(bookingInfo.GuaranteeLine))
            {
                command.Append("/G-").Append(bookingInfo.GuaranteeLine.Trim());
            }

            // A null modifier set counts as empty.
            foreach (var modifier in bookingInfo.Modifiers ?? new Dictionary<ModifierType, object>())
            {
                // Numbers of zero and empty texts are left out.
                var value = modifier.Value is byte number ? (number > 0 ? number.ToString() : null) : modifier.Value as string;
                if (ModifierCodes.TryGetValue(modifier.Key, out var code) && !string.IsNullOrWhiteSpace(value))
                {
                    command.Append(code).Append(value.Trim());
                }
            }

            return command.ToString();
        }
    }
}
