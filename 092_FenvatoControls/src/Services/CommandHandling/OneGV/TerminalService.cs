/*
 * Turns typed terminal text into a command object by calling each listed command type's public
 * static TryGetCommand, in an order chosen by the launch GDS provider. The first match wins, so
 * earlier types take precedence; for example, CommandHoaPageDown is tried before CommandHoa. The
 * two lists differ only in their last entry: CommandSStar for other providers and CommandCStar for
 * "1G". The service also creates empty commands for two selection interfaces and builds the
 * command templates offered after a command, based on navigation flags and on hotel availability
 * from the model state service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1G;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Commands1V;
using Fenvato.Controls.Services.HotelState;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Services.CommandHandling.OneGV
{
    public sealed class TerminalService : ITerminalService
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IModelStateService modelStateService;
        private readonly ILaunchParametersService launchParametersService;
        /// <summary>
        /// Entries in the lists that do not implement ITerminalCommand are skipped by this check.
        /// </summary>
        private readonly Type baseCommandType = typeof(ITerminalCommand);

        /// <summary>
        /// Used for every provider value other than "1G".
        /// </summary>
        private readonly List<Type> oneVCommandsSet = new List<Type>
        {
            typeof(CommandHoaPageDown),
            typeof(CommandHoaPageUp),
            typeof(CommandHoaPageHome),
            typeof(CommandHoaChangeCurrency),
            typeof(CommandHoaReset),
            typeof(CommandHoa),
            typeof(CommandHou),
            typeof(CommandHotelRetailLogging),
            typeof(CommandHoc),
            typeof(CommandHocChangeCurrency),
            typeof(CommandHocSearch),
            typeof(CommandHodDetails),
            typeof(CommandHod),
            typeof(CommandHov),
            typeof(Command01Inside),
            typeof(CommandSp01Inside),
            typeof(CommandStarMP),         
            typeof(CommandStarPR),         
            typeof(CommandStarP),          
            typeof(CommandStarT),          
            typeof(CommandStarFOP),        
            typeof(CommandStarI),          
            typeof(CommandSStar),          
        };

        private readonly List<Type> oneGCommandsSet = new List<Type>
        {
            typeof(CommandHoaPageDown),
            typeof(CommandHoaPageUp),
            typeof(CommandHoaPageHome),
            typeof(CommandHoaChangeCurrency),
            typeof(CommandHoaReset),
            typeof(CommandHoa),
            typeof(CommandHou),
            typeof(CommandHotelRetailLogging),
            typeof(CommandHoc),
            typeof(CommandHocChangeCurrency),
            typeof(CommandHocSearch),
            typeof(CommandHodDetails),
            typeof(CommandHod),
            typeof(CommandHov),
            typeof(Command01Inside),
            typeof(CommandSp01Inside),
            typeof(CommandStarMP),         
            typeof(CommandStarPR),         
            typeof(CommandStarP),          
            typeof(CommandStarT),          
            typeof(CommandStarFOP),        
            typeof(CommandStarI),          
            typeof(CommandCStar),          
        };

        public TerminalService(IEventAggregator eventAggregator, IModelStateService modelStateService, ILaunchParametersService launchParametersService)
        {
            this.launchParametersService = launchParametersService;
            this.modelStateService = modelStateService;
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Read again on each DefineCommand call, so the list follows the current launch
        /// parameters.
        /// </summary>
        private List<Type> OrderedCommandDefinitions
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so "1g" selects the other list.
                return launchParametersService.LaunchParameters.GdsProvider == "1G" ? oneGCommandsSet : oneVCommandsSet;
            }
        }

        public ITerminalCommand DefineCommand(string commandText, bool entered)
        {
            // Uppercasing means TryGetCommand implementations see only upper-case text. A null
            // commandText throws here.
            commandText = commandText.ToUpper();

            foreach (Type type in OrderedCommandDefinitions)
            {
                if (baseCommandType.IsAssignableFrom(type))
                {
                    // A listed type without a public static TryGetCommand is skipped silently.
                    MethodInfo method = type.GetMethod("TryGetCommand", BindingFlags.Static | BindingFlags.Public);
                    if (method != null)
                    {
                        // The second slot receives the out argument: reflection writes
                        // out-parameter values back into this array after Invoke.
                        object[] parameters = { commandText, null };
                        // The cast expects a bool return. An exception thrown inside TryGetCommand
                        // arrives wrapped in TargetInvocationException.
                        bool matched = (bool)method.Invoke(null, parameters);

                        if (matched)
                        {
                            // The as-cast gives null if the out value is not an ITerminalCommand,
                            // even on a match.
                            return parameters[1] as ITerminalCommand;
                        }
                    } 
                }
            }

            // Null means no listed type recognised the text.
            return null;
        }

        /// <summary>
        /// Only the hotel-select and rate-select interfaces map to a command; any other type
        /// returns null.
        /// </summary>
        public ITerminalCommand CreateEmptyTerminalCommand(Type type)
        {
            if (type == typeof(IHotelSelectTerminalCommand))
            {
                return new CommandHoc();
            }

            if (type == typeof(IRateSelectTerminalCommand))
            {
                return new CommandHov();
            }

            return null;
        }

        /// <summary>
        /// Example: forward true, backward false, hotel available, command CommandHod. The list
        /// starts as PageDown, Hoc, Hod. Hod is then dropped, and HodDetails, Hov and 01Inside are
        /// added, giving PageDown, Hoc, HodDetails, Hov, 01Inside.
        /// </summary>
        public List<ITerminalCommand> GetCommandTemplates(ITerminalCommand command, bool canNavigateBackward, bool canNavigateForward)
        {
            List<ITerminalCommand> result = new List<ITerminalCommand>();
            if (canNavigateForward)
            {
                result.Add(new CommandHoaPageDown());
            }

            if (canNavigateBackward)
            {
                result.Add(new CommandHoaPageUp());
                result.Add(new CommandHoaPageHome());
            }

            result.Add(new CommandHoc());
            result.Add(new CommandHod());
            if (modelStateService.IsHotelAvailable)
            {
                if (command is CommandHoc || command is CommandHod || command is CommandHov || command is CommandHodDetails)
                {
                    // Drops the CommandHod template added just above, so HodDetails replaces it in
                    // the list.
                    result.Remove(result.Last());

                    result.Add(new CommandHodDetails());
                    result.Add(new CommandHov());
                    result.Add(new Command01Inside());
                }
                else if (command is Command01Inside)
                {
                    // After a booking command, Hod stays in the list, and the rate and booking
                    // templates are added again.
                    result.Add(new CommandHov());
                    result.Add(new Command01Inside());
                }
            }

            return result;
        }
    }
}
