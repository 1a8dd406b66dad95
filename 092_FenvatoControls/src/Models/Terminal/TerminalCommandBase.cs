using System;
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;

namespace Fenvato.Controls.Models.Terminal
{
    /// <summary>
    /// Class representing terminal command.
    /// </summary>
    public abstract class TerminalCommandBase : ITerminalCommand
    {
        #region Construction

        protected TerminalCommandBase()
        {
        }

        /// <summary>
        /// Splits the text into Parameters before the derived constructor body runs, so Command
        /// must not depend on state that derived constructors set.
        /// </summary>
        protected TerminalCommandBase(string commandText)
        {
            Init(commandText);
        }

        #endregion Construction

        #region Properties
        /// <summary>
        /// Whole command as it will be sent to server by default
        /// </summary>
        public virtual string CommandText => $"{Command}{Parameters}";
        /// <summary>
        /// Command definition
        /// </summary>
        public abstract string Command { get; }
        /// <summary>
        /// Regular expression testing whether command is valid 
        /// </summary>
        public abstract Regex Pattern { get; }
        /// <summary>
        /// Parameters of the command
        /// </summary>
        public virtual string Parameters { get; set; }
        /// <summary>
        /// Is the command valid according to its <see cref="Pattern"/>
        /// </summary>
        public virtual bool IsValid => Pattern.IsMatch(CommandText);
        /// <summary>
        /// If the command is not valid, may return reason.
        /// </summary>
        public virtual string InvalidMessage { get; }
        /// <summary>
        /// Is this a read only command?
        /// </summary>
        public abstract bool IsReadOnly { get; }
        /// <summary>
        /// Does it make sense to add something to the described command?
        /// </summary>
        public virtual bool AllowPrefix => false;
        /// <summary>
        /// Should be templates updated after command execution
        /// </summary>
        public virtual bool IsInvokingCommandTemplatesUpdate => true;
        /// <summary>
        /// Does command require integer as a parameter
        /// </summary>
        public virtual bool RequireIntegerParameter => false;
        /// <summary>
        /// Checks if this command require text substitution on fly (Hotel Modify (H0) terminal command)
        /// </summary>
        public virtual bool RequireTextSubstitutionOnFly => false;
        /// <summary>
        /// Checks if command requires travel information displaying.
        /// Used to update commands.
        /// </summary>
        public virtual bool RequireTravelerInformationDisplay => false;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Matches by plain prefix, so "*IX" still yields a CommandStarI; callers check IsValid for
        /// the exact form. Throws when commandText is null.
        /// </summary>
        public static bool TryGetCommand<T>(string commandText, string commandDefinition, out T command)
            where T : TerminalCommandBase, new()
        {
            // StartsWith with a string argument compares using the current culture and is
            // case-sensitive.
            if (commandText.StartsWith(commandDefinition))
            {
                command = new T();
                command.Init(commandText);
                return true;
            }

            command = default(T);
            return false;
        }

        /// <summary>
        /// Text that does not begin with Command leaves Parameters unset, so CommandText is then
        /// just the command itself.
        /// </summary>
        private void Init(string commandText)
        {
            if (commandText.StartsWith(Command))
            {
                // Parameters are trimmed, e.g. "HR 3 " gives Command "HR" and Parameters "3", so
                // CommandText becomes "HR3".
                Parameters = commandText.Remove(0, Command.Length).Trim();
            }
        }
        #endregion Methods
    }
}
