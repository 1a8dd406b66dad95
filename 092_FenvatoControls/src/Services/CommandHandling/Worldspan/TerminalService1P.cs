/*
 * Supplies the "1P" terminal with its command objects: the templates offered after a command, the
 * command matching typed text, and empty hotel-selection or rate-selection commands. Commands that
 * can book receive the booking and search services held here; the others are built from the text
 * alone.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Controls.Services.HotelState;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Services.CommandHandling.Worldspan
{
    /// <summary>
    /// Service for getting information about terminal commands
    /// </summary>
    public sealed class TerminalService1P : ITerminalService
    {
        private readonly IBookingService bookingService;

        private readonly IModelStateService modelStateService;

        private readonly ISearchService searchService;

        public TerminalService1P(
            IBookingService bookingService,
            IModelStateService modelStateService,
            ISearchService searchService)
        {
            this.modelStateService = modelStateService;
            this.searchService = searchService;
            this.bookingService = bookingService;
        }

        /// <summary>
        /// Gets list of command templates for HotelRetail application
        /// </summary>
        /// <param name="command">Command that was entered</param>
        /// <param name="canNavigateBackward">Can navigate backward</param>
        /// <param name="canNavigateForward">Can navigate forward</param>
        /// <returns>List of command templates</returns>
        public List<ITerminalCommand> GetCommandTemplates(ITerminalCommand command, bool canNavigateBackward, bool canNavigateForward)
        {
            var terminalCommands = new List<ITerminalCommand>();

            if (canNavigateForward)
            {
                terminalCommands.Add(new CommandHld1P());
            }

            if (canNavigateBackward)
            {
                terminalCommands.Add(new CommandHlu1P());
                terminalCommands.Add(new CommandHlt1P());
            }

            terminalCommands.Add(new CommandHa1P());
            terminalCommands.Add(new CommandHd1P());

            // The condition holds for a rate-select command that is not hotel-select, because the
            // as-cast yields null and the ?? falls back to true. For a hotel-select command it
            // holds only when NeedSelectHotel is true. A null command matches neither type, so no
            // HL template is added.
            if ((command is IHotelSelectTerminalCommand || command is IRateSelectTerminalCommand) &&
                ((command as IHotelSelectTerminalCommand)?.NeedSelectHotel ?? true))
            {
                terminalCommands.Add(new CommandHl1P());

                // HR and H0 are offered only while the model state reports an available hotel.
                if (modelStateService.IsHotelAvailable)
                {
                    terminalCommands.Add(new CommandHr1P());
                    terminalCommands.Add(new CommandH01P(bookingService, searchService));
                }
            }

            return terminalCommands;
        }

        /// <summary>
        /// Parse command and returns based on it <see cref="ITerminalCommand"/> 
        /// </summary>
        /// <param name="commandText">Command text that was entered. </param>
        /// <param name="entered">True if the enter is pressed. </param>
        /// <returns>Terminal command</returns>
        public ITerminalCommand DefineCommand(string commandText, bool entered)
        {
            // The exact comparisons for HLD, HLU and HLT come before the "HL" prefix check, or
            // those texts would become CommandHl1P. Longer text such as "HLDX" still reaches the
            // prefix branch.
            if (commandText == "HLD")
            {
                return new CommandHld1P();
            }

            if (commandText == "HLU")
            {
                return new CommandHlu1P();
            }

            if (commandText == "HLT")
            {
                return new CommandHlt1P();
            }

            // Prefix checks are case-sensitive and the first match wins, so lowercase input, or
            // text with leading spaces, matches none of them.
            if (commandText.StartsWith("HL"))
            {
                return new CommandHl1P(commandText);
            }

            if (commandText.StartsWith("HA"))
            {
                return new CommandHa1P(commandText);
            }

            if (commandText.StartsWith("HR"))
            {
                return new CommandHr1P(commandText);
            }

            if (commandText.StartsWith("HD"))
            {
                return new CommandHd1P(commandText);
            }

            if (commandText.StartsWith("H0"))
            {
                // Only H0 receives the entered flag, which tells whether Enter was pressed.
                return new CommandH01P(commandText, bookingService, entered, searchService);
            }

            if (commandText.StartsWith("HELP"))
            {
                return new CommandHelp1P(commandText);
            }

            if (commandText == "*PD")
            {
                return new CommandStarPD(commandText);
            }

            if (commandText == "*G")
            {
                return new CommandStarG(commandText);
            }

            if (commandText == "*FP")
            {
                return new CommandStarFP(commandText);
            }

            if (commandText.StartsWith("*U"))
            {
                return new CommandStarU(commandText);
            }

            if (commandText.StartsWith("*I"))
            {
                return new CommandStarI(commandText);
            }

            // Null means the text matched no known command.
            return null;
        }

        /// <summary>
        /// Create empty terminal command of specific type
        /// </summary>
        /// <param name="type">Required command type</param>
        /// <returns>Terminal command</returns>
        public ITerminalCommand CreateEmptyTerminalCommand(Type type)
        {
            // Compares types for equality, not assignability, so a concrete command type or any
            // other interface returns null.
            if (type == typeof(IHotelSelectTerminalCommand))
            {
                return new CommandHd1P();
            }

            if (type == typeof(IRateSelectTerminalCommand))
            {
                return new CommandHr1P();
            }

            return null;
        }
    }
}
