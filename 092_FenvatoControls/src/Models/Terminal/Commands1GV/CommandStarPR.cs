/*
 * Models the read-only *PR entry and splits its text into remark categories. Both the text
 * constructor and TryGetCommand run Init, which fills RemarkCategories from CommandText, or with
 * an empty list when the command is invalid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandStarPR : TerminalCommandBase, IGetHotelUniqueRemarksCommand
    {
        private const string CommandDefinition = "*PR";
        public override Regex Pattern { get; } = CommandRegularExpressions.CommandStarPR;

        public override bool IsReadOnly { get; } = true;

        public CommandStarPR()
        { }

        public CommandStarPR(string commandText) : base(commandText)
        {
            Init();
        }

        public override string Command => CommandDefinition;

	    public override bool IsInvokingCommandTemplatesUpdate { get; }

	    public List<string> RemarkCategories { get; private set; }
        
	    public static bool TryGetCommand(string commandText, out CommandStarPR command)
	    {
		    // Init runs again on the parsed instance, so RemarkCategories is set whichever
		    // constructor the base parsing used.
		    bool commandParsed = TryGetCommand(commandText, CommandDefinition, out command);
		    if (commandParsed)
		    {
			    command.Init();
		    }
		    return commandParsed;
	    }

		private void Init()
        {
            // For valid text, every "*PR" is removed, the rest is split on '/' and blank pieces
            // are dropped. For example, "*PR/AB//CD " gives AB and CD.
            RemarkCategories = IsValid
                ? CommandText.Trim().Replace(CommandDefinition, string.Empty).Split('/')
                    .Where(x => !string.IsNullOrWhiteSpace(x)).ToList()
                : new List<string>();
        }
    }
}
