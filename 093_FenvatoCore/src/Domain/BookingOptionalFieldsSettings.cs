/*
 * Answers whether an optional booking field is allowed. It maps the modifier type to its entry
 * modifier text and looks that text up in the dictionary this class itself is.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Which optional booking fields the agency allows, keyed by the booking entry modifier
    /// ("CD-", "FG-", ...) with true for allowed. A field the settings do not name is allowed.
    /// </summary>
    public class BookingOptionalFieldsSettings : Dictionary<string, bool>, IBookingOptionalFieldsSettings
    {
        /// <summary>
        /// Shared by all instances and only read after it is built; a modifier type missing from it
        /// is always reported as enabled.
        /// </summary>
        private static readonly Dictionary<ModifierType, string> Modifiers = new Dictionary<ModifierType, string>
        {
            { ModifierType.ExtraAdults, "EX-" },
            { ModifierType.ExtraChildren, "EC-" },
            { ModifierType.InfantCrib, "CR-" },
            { ModifierType.AdultRollaway, "RA-" },
            { ModifierType.ChildRollaway, "RC-" },
            { ModifierType.FrequentGuestId, "FG-" },
            { ModifierType.FrequentFlyerId, "FT-" },
            { ModifierType.CorporateDiscountId, "CD-" },
            { ModifierType.SpecialService, "SI-" },
            { ModifierType.NameOverride, "NM-" },
            { ModifierType.TourNumber, "IT-" },
            { ModifierType.SpecialPrint, "SP-" },
            { ModifierType.BookingSource, "BS-" },
            { ModifierType.ArrivalInfo, "ARR-" },
            { ModifierType.AirportPickup, "PUP-" }
        };

        public BookingOptionalFieldsSettings()
        {
        }

        public BookingOptionalFieldsSettings(IDictionary<string, bool> settings)
            : base(settings ?? new Dictionary<string, bool>())
        {
        }

        public bool IsEnabled(ModifierType modifierType)
        {
            // With {"CD-": false}, CorporateDiscountId gives false and FrequentGuestId gives true
            // because "FG-" is absent.
            return !Modifiers.TryGetValue(modifierType, out var modifier) ||
                   !TryGetValue(modifier, out var enabled) ||
                   enabled;
        }
    }
}
