/*
 * Defines four terminal commands: HOC, HOD/, HOD and HOV. HOC and HOD need a hotel to be selected
 * and require an integer parameter. HOV is a rate-select command that also requires one, while
 * HOD/ has neither flag. Each takes its command word from a fixed string and parses through the
 * base TryGetCommand with that word. HOC differs only in that its own pattern must match first.
 */
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandHoc : TerminalCommandBase, IHotelSelectTerminalCommand
    {
        private const string CommandDefinition = "HOC";
        public override string Command { get; } = "HOC";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHoc;
        public bool NeedSelectHotel { get; } = true;

        public CommandHoc()
        { }

        public CommandHoc(string commandText) : base(commandText)
        {
        }

        /// <summary>
        /// Never assigned, so always false; the same holds for the other three classes here.
        /// </summary>
        public override bool IsReadOnly { get; }

        public override bool RequireIntegerParameter => true;

        public static bool TryGetCommand(string commandText, out CommandHoc command)
        {
            // Text that CommandHoc does not match is rejected before the base parsing runs.
            if (!CommandRegularExpressions.CommandHoc.Match(commandText).Success)
            {
                command = null;
                return false;
            }

            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }

    /// <summary>
    /// Its command word carries a trailing slash, which sets it apart from HOD below.
    /// </summary>
    public class CommandHodDetails : TerminalCommandBase
    {
        private const string CommandDefinition = "HOD/";
        public override string Command { get; } = "HOD/";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHodDetails;

        public CommandHodDetails()
        { }

        public CommandHodDetails(string commandText) : base(commandText)
        {
        }

        public override bool IsReadOnly { get; }

        public static bool TryGetCommand(string commandText, out CommandHodDetails command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }

    public class CommandHod : TerminalCommandBase, IHotelSelectTerminalCommand
    {
        private const string CommandDefinition = "HOD";
        public override string Command { get; } = "HOD";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHod;
        public bool NeedSelectHotel { get; } = true;

        public CommandHod()
        { }

        public CommandHod(string commandText) : base(commandText)
        {
        }

        public override bool IsReadOnly { get; }

        public override bool RequireIntegerParameter => true;

        /// <summary>
        /// Unlike CommandHoc, no pattern check runs before the base parsing.
        /// </summary>
        public static bool TryGetCommand(string commandText, out CommandHod command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }

    /// <summary>
    /// Marked as a rate-select command rather than a hotel-select one, so it has no NeedSelectHotel
    /// member.
    /// </summary>
    public class CommandHov : TerminalCommandBase, IRateSelectTerminalCommand
    {
        private const string CommandDefinition = "HOV";
        public override string Command { get; } = "HOV";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandHov;

        public CommandHov()
        { }

        public CommandHov(string commandText) : base(commandText)
        {
        }

        public override bool IsReadOnly { get; }

        public override bool RequireIntegerParameter => true;

        public static bool TryGetCommand(string commandText, out CommandHov command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
