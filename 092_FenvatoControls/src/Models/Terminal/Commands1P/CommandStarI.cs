using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// *I terminal command
    /// </summary>
    public class CommandStarI : TerminalCommandBase, IGetItineraryInfoCommand
    {
        private const string CommandDefinition = "*I";

        public CommandStarI()
        {
        }

        public CommandStarI(string commandText)
            : base (commandText)
        {

        }

        #region Properties

        public override string Command => CommandDefinition;

        public override Regex Pattern { get; } =
            new Regex(@"^\*I$", RegexOptions.IgnoreCase);

        public override bool IsReadOnly { get; } = true;

        public override bool IsInvokingCommandTemplatesUpdate { get; }
        #endregion Properties

        #region Methods

        public static bool TryGetCommand(string commandText, out CommandStarI command)
        {
            // Delegates to the base helper, which builds through the parameterless constructor and
            // then parses the text; "*IA" still returns true with an invalid command.
            return TryGetCommand<CommandStarI>(commandText, CommandDefinition, out command);
        }

        #endregion Methods
    }
}
