/*
 * Turns terminal command text into booking info, optionally with booking preferences and a
 * modifier map, and updates booking commands with PNR details given as an object or a string.
 */
using System.Collections.Generic;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models.Terminal.Parsers
{
    public interface IBookingCommandParser
    {
        bool IsPnrDetailsCommandEntered(string commandText);
        void UpdatePnrDetails(IBookingTerminalCommand command, IPnrDetails pnrDetails);
        void UpdatePnrDetails(IBookingTerminalCommand command, string pnrString);
        void SetBookingPreferences(IBookingTerminalCommand command, IBookingPreferences preferences);
        /// <summary>
        /// The modifier map defaults to null, so callers may omit it.
        /// </summary>
        IBookingInfo ParseCommand(string command, Dictionary<ModifierType, object> bookingModifiers = null);
        IBookingInfo ParseCommandWithBookingPreferences(string command, IBookingPreferences preferences, Dictionary<ModifierType, object> bookingModifiers = null);
    }
}
