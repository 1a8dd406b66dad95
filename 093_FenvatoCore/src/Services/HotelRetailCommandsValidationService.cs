/*
 * Looks up which hotel retail command a terminal entry is. ParseCommand logs the raw entry, trims
 * and upper-cases it, then offers it in turn to a fixed list of three command handlers built once
 * in the constructor. It returns the first result whose IsHotelRetailCommand is true. If no
 * handler matches, it returns null.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain.HotelRetailCommands;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Core.Services
{
    /// <summary>
    /// Hotel retail command service
    /// </summary>
    public class HotelRetailCommandsValidationService : IHotelRetailCommandsValidationService
    {
        private readonly IReadOnlyCollection<IHotelRetailCommand> commands;
        private readonly ILoggingService loggingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelRetailCommandsValidationService"/> class.
        /// </summary>
        public HotelRetailCommandsValidationService(ILoggingService loggingService, IHotelRetailStateService stateService)
        {
            this.loggingService = loggingService;
            // List order decides precedence: when two handlers accept the same entry, the earlier
            // one wins, because the loop stops at the first match.
            commands = new List<IHotelRetailCommand>
            {
                new LoggingHotelRetailCommand(),
                new ToggleHotelRetailCommand(stateService),
                new TestProviderCommand(),
            };
        }

        /// <summary>
        /// Parse command
        /// </summary>
        /// <param name="commandEntry">Command entry</param>
        /// <returns>Command</returns>
        public IHotelRetailCommand ParseCommand(string commandEntry)
        {
            loggingService.LogInfo(commandEntry);
            // The entry must not be null, since Trim is called on it; handlers therefore only ever
            // see the normalized, upper-case form.
            commandEntry = commandEntry.Trim().ToUpper();

            IHotelRetailCommand validatedCommand = null;

            foreach (var command in commands)
            {
                var validatedClientCommand = command.ValidateCommand(commandEntry);
                if (validatedClientCommand.IsHotelRetailCommand)
                {
                    // The value returned is whatever ValidateCommand produced, not necessarily the
                    // handler instance itself.
                    validatedCommand = validatedClientCommand;
                    break;
                }
            }

            // Null here means no handler recognised the entry.
            return validatedCommand;
        }
    }
}
