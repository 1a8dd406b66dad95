/*
 * Represents the read-only *U remarks command and splits its text into remark categories. Both the
 * text constructor and TryGetCommand run Init after the base has set Parameters, so
 * RemarkCategories reflects the text; the parameterless constructor alone leaves it null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// 1P *U terminal command
    /// </summary>
    public class CommandStarU : TerminalCommandBase, IGetUniqueRemarksCommand, IGetHotelUniqueRemarksCommand
    {
        #region Construction

        private const string CommandDefinition = "*U";

        #endregion Construction

        #region Constructors
        public CommandStarU()
        {
        }

        public CommandStarU(string commandText)
            : base(commandText)
        {
            this.Init();
        }
        #endregion Constructors

        #region Properties

        public override string Command => CommandDefinition;

        /// <summary>
        /// [A-z] spans ASCII "A" to "z", including the symbols between "Z" and "a"; "*UA/B" and
        /// "*U/B" pass, "*UAB" fails.
        /// </summary>
        public override Regex Pattern { get; } = new Regex(@"^\*U[A-z]?(/[A-z])*$", RegexOptions.IgnoreCase);

        public override bool IsReadOnly { get; } = true;

        public override bool IsInvokingCommandTemplatesUpdate { get; }

        /// <summary>
        /// List of remark categories 
        /// </summary>
        public List<string> RemarkCategories { get; private set; }
        #endregion Properties

        #region Methods

        public static bool TryGetCommand(string commandText, out CommandStarU command)
        {
            if (TryGetCommand(commandText, CommandDefinition, out command))
            {
                command.Init();
                return true;
            }
            return false;
        }

        private void Init()
        {
            List<string> remarkCategories;
            // For "*UA/B" the trimmed text loses "*U" and splits to "A" and "B"; for "*U/B" the
            // empty first piece is dropped, leaving "B".
            if (this.IsValid)
                remarkCategories = this.CommandText.Trim().Replace(CommandDefinition, string.Empty).Split('/').Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            else 
                remarkCategories = new List<string>();
            // Invalid text yields an empty list, never null.
            this.RemarkCategories = remarkCategories;
        }
        #endregion Methods
    }
}
