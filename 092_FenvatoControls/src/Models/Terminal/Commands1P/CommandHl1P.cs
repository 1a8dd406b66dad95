/*
 * Represents the read-only HL command, valid for any text beginning with "HL", and builds one from
 * search values.
 */
using System;
using System.Text.RegularExpressions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Services.SearchParser.Worldspan;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    public class CommandHl1P : TerminalCommandBase
    {
        private const string CommandDefinition = "HL";

        public CommandHl1P()
        {
        }
        public CommandHl1P(string commandText)
            : base(commandText)
        {
        }

        #region TerminalCommandBase implementation

        public override string Command => CommandDefinition;

        public override Regex Pattern { get; } = CommandRegex;

        public override bool IsReadOnly { get; } = true;

        #endregion TerminalCommandBase implementation

        #region Fields
        private static readonly Regex CommandRegex = new Regex("^HL");

        /// <summary>
        /// Concatenates "HL", the code, "/D", both dates in Worldspan form, the adult count and the
        /// plan-code part taken from terminalEntry, then parses it so Parameters is everything
        /// after "HL", trimmed.
        /// </summary>
        public static CommandHl1P FromBasicParameters(DateTime checkinDate, DateTime checkoutDate, string code, 
            int numberOfAdults, string terminalEntry)
        {
            return
                new CommandHl1P(
                    $"{CommandDefinition}{code}/D{checkinDate.ToWorldspanDateString()}{checkoutDate.ToWorldspanDateString()}{numberOfAdults}{HotelSearchParser1P.GetPlanCodesAndCategoriesPart(terminalEntry)}");
        }
        #endregion Fields
    }
}
