/*
 * Represents the #HOTELRETAILLOGGING entry, whose pattern comes from LoggingHotelRetailCommand
 * instead of CommandRegularExpressions; TryGetCommand passes the text with that definition to the
 * base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

using Fenvato.Core.Domain.HotelRetailCommands;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    [SuppressMessage("Microsoft.Design", "CA1010:Generic interface should also be implemented", Justification = "Not needed here.")]
    public class CommandHotelRetailLogging : TerminalCommandBase
    {
        private const string CommandDefinition = "#HOTELRETAILLOGGING";

        public override string Command
        {
            get { return CommandDefinition; }
        }

        /// <summary>
        /// Read through on every access rather than stored, so it always reflects
        /// LoggingHotelRetailCommand.HotelRetailPluginLoggingRegex.
        /// </summary>
        public override Regex Pattern
        {
            get { return LoggingHotelRetailCommand.HotelRetailPluginLoggingRegex; }
        }

        /// <summary>
        /// No constructor is declared, so only the implicit parameterless one exists.
        /// </summary>
        public override bool IsReadOnly { get; } = false;

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Not needed here.")]
        public static bool TryGetCommand(string commandText, out CommandHotelRetailLogging command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
