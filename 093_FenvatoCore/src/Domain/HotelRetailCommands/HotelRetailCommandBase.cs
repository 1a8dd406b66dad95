using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// A hotel retail terminal command of the form "#COMMAND" + ON or OFF + optional "/MODIFIER"s.
    /// ValidateCommand returns a new command object that holds the result for the given text.
    /// </summary>
    public abstract class HotelRetailCommandBase : IHotelRetailCommand
    {
        private List<HotelRetailCommandModifier> modifiers = new List<HotelRetailCommandModifier>();

        public bool IsHotelRetailCommand { get; private set; }
        public bool IsValidCommand { get; private set; }
        public bool IsSuccess { get; protected set; }
        public string Command { get; private set; }
        public abstract HotelRetailCommandType CommandType { get; }
        public HotelRetailCommandState State { get; private set; } = HotelRetailCommandState.Unknown;
        public bool HasModifiers => modifiers.Count > 0;
        public IReadOnlyCollection<HotelRetailCommandModifier> Modifiers => modifiers;
        public string Message { get; protected set; }

        /// <summary>The text that starts this command, such as "#HOTELRETAIL".</summary>
        protected abstract string Prefix { get; }

        /// <summary>The modifiers the command accepts, by their text.</summary>
        protected virtual IDictionary<string, HotelRetailCommandModifier> SupportedModifiers => new Dictionary<string, HotelRetailCommandModifier>();

        protected abstract HotelRetailCommandBase CreateNew();

        /// <summary>
        /// Runs the command once it was recognised as valid; sets IsSuccess and Message.
        /// </summary>
        protected abstract void Execute();

        public IHotelRetailCommand ValidateCommand(string command)
        {
            var result = CreateNew();
            result.Command = command;
            if (command == null || !command.StartsWith(Prefix))
            {
                return result;
            }

            var match = new Regex("^" + Regex.Escape(Prefix) + "(?<state>ON|OFF)?(?<modifiers>(/[A-Z0-9]+)*)$").Match(command);
            if (!match.Success)
            {
                return result;
            }

            result.IsHotelRetailCommand = true;
            var stateText = match.Groups["state"].Value;
            result.State = stateText == "ON" ? HotelRetailCommandState.On : stateText == "OFF" ? HotelRetailCommandState.Off : HotelRetailCommandState.Unknown;
            var modifierTexts = match.Groups["modifiers"].Value.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
            var supported = SupportedModifiers;
            result.IsValidCommand = result.State != HotelRetailCommandState.Unknown && modifierTexts.All(supported.ContainsKey);
            if (!result.IsValidCommand)
            {
                result.Message = "INVALID FORMAT - USE " + Prefix + "ON OR " + Prefix + "OFF";
                return result;
            }

            result.modifiers = modifierTexts.Select(m => supported[m]).ToList();
            result.Execute();
            return result;
        }
    }
}
