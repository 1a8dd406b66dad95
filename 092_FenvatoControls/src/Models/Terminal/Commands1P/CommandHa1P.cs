/*
 * Represents the HA command, valid for any text beginning with "HA", and records at construction
 * whether a hotel still has to be selected.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Fenvato.Core.Services.SearchParser;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// Represents 1P HA command.
    /// </summary>
    public class CommandHa1P : TerminalCommandBase, IHotelSelectTerminalCommand
    {
        #region Constructors
        /// <summary>
        /// Leaves NeedSelectHotel false, since the classification runs only in the text
        /// constructor.
        /// </summary>
        public CommandHa1P()
        {
        }

        public CommandHa1P(string commandText)
            : base(commandText)
        {
            // The parser gets null arguments and is used only to classify the raw text; every type
            // except LongSearch sets NeedSelectHotel.
            var parser = new WorldspanHaParser(null, null);
            this.NeedSelectHotel =
                parser.GetPreliminaryHaCommandType(commandText) != 
                HaCommandParsedType.LongSearch;
        }
        #endregion Constructors

        #region TerminalCommandBase implementation
        public override string Command => "HA";

        public override Regex Pattern => ShortCommandRegex;

        public override bool IsReadOnly { get; }

        public bool NeedSelectHotel { get; private set; }
        #endregion TerminalCommandBase implementation

        #region Fields
        private static readonly Regex ShortCommandRegex = new Regex("^HA");
        #endregion Fields
    }
}
