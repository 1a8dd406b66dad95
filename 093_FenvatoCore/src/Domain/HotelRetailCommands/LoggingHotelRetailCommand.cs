using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// #HOTELRETAILLOGGINGON[/SEQ] and #HOTELRETAILLOGGINGOFF: switch the hotel retail log on
    /// (to the Seq logger with /SEQ) or off. The logging service acts on the parsed command.
    /// </summary>
    public class LoggingHotelRetailCommand : HotelRetailCommandBase
    {
        private const string CommandPrefix = "#HOTELRETAILLOGGING";

        /// <summary>The entry as the terminal recognises it.</summary>
        public static readonly Regex HotelRetailPluginLoggingRegex = new Regex("^#HOTELRETAILLOGGING(ON|OFF)?(/[A-Z0-9]+)*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public override HotelRetailCommandType CommandType => HotelRetailCommandType.HotelRetailLogging;

        protected override string Prefix => CommandPrefix;

        protected override IDictionary<string, HotelRetailCommandModifier> SupportedModifiers =>
            new Dictionary<string, HotelRetailCommandModifier> { { "SEQ", HotelRetailCommandModifier.SeqLoggingModifier } };

        protected override HotelRetailCommandBase CreateNew() => new LoggingHotelRetailCommand();

        protected override void Execute()
        {
            IsSuccess = true;
            Message = State == HotelRetailCommandState.On ? "HOTEL RETAIL LOGGING ENABLED" : "HOTEL RETAIL LOGGING DISABLED";
        }
    }
}
