/*
 * Chooses terminal commands for the traveler info view from the GDS provider code in the launch
 * parameters. Provider "1P" gets its own command names and classes; every other code uses the
 * shared 1G/1V table, and only the supported-command list tells "1G" apart from the rest. Two
 * lookup tables map abstract command interfaces or client-file command types to a
 * TravelerInfoCommand holding a command name and display title. The builder methods read the name
 * from the matching table when they create a concrete command. The provider is re-read on every
 * call, so no choice is cached.
 */
using System;
using System.Collections.Generic;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Core.Services.Interfaces;
using Commands1G = Fenvato.Controls.Models.Terminal.Commands1G;
using Commands1GV = Fenvato.Controls.Models.Terminal.Commands1GV;
using Commands1P = Fenvato.Controls.Models.Terminal.Commands1P;
using Commands1V = Fenvato.Controls.Models.Terminal.Commands1V;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public class TravelerInfoCommandsFactory : ITravelerInfoCommandsFactory
    {
        private readonly ILaunchParametersService launchParametersService;

        public TravelerInfoCommandsFactory(ILaunchParametersService launchParametersService)
        {
            this.launchParametersService = launchParametersService;
        }

        /// <summary>
        /// Returns the whole table for the current provider; any code other than "1P" gets the
        /// 1G/1V table.
        /// </summary>
        public Dictionary<Type, TravelerInfoCommand> GetCommandsSet()
        {
            return launchParametersService.LaunchParameters.GdsProvider == "1P"
                ? onePCommandsSet : oneGVCommandsSet;
        }

        /// <summary>
        /// Table for providers other than "1P", keyed by interface for GDS queries and by concrete
        /// type for the three client-file commands.
        /// </summary>
        private readonly Dictionary<Type, TravelerInfoCommand> oneGVCommandsSet = new Dictionary<Type, TravelerInfoCommand>
        {
            {typeof(IGetPnrInfoCommand), new TravelerInfoCommand("*P", "Passenger Information")},
            {typeof(IGetUniqueRemarksCommand), new TravelerInfoCommand("*PR", "Notepad Remarks")},
            {typeof(IGetHotelUniqueRemarksCommand), new TravelerInfoCommand("*PRH", "Hotel Notepad Remarks")},
            {typeof(IGetMPInfoCommand), new TravelerInfoCommand("*MP", "Membership Data")},
            {typeof(IGetTicketingInfoCommand), new TravelerInfoCommand("*T", "Ticketing Arrangement Data")},
            {typeof(IGetPaymentInfoCommand), new TravelerInfoCommand("*FOP", "Form of Payment")},
            {typeof(IGetItineraryInfoCommand), new TravelerInfoCommand("*I", "Itinerary Data")},
            {typeof(CommandShowAgencyClientFile), new TravelerInfoCommand("Agency", "Agency File")},
            {typeof(CommandShowBusinessClientFile), new TravelerInfoCommand("Business", "Business File")},
            {typeof(CommandShowPersonalClientFile), new TravelerInfoCommand("Personal", "Personal File")}
        };

        /// <summary>
        /// Table for "1P" with the same ten keys as the other table. The ticketing entry and the
        /// three client-file entries have a null name and title, so callers reading the title get
        /// null for those.
        /// </summary>
        private readonly Dictionary<Type, TravelerInfoCommand> onePCommandsSet = new Dictionary<Type, TravelerInfoCommand>
        {
            {typeof(IGetPnrInfoCommand), new TravelerInfoCommand("*PD", "Passenger Data - All")},
            {typeof(IGetUniqueRemarksCommand), new TravelerInfoCommand("*U", "Unique Remarks")},
            {typeof(IGetHotelUniqueRemarksCommand), new TravelerInfoCommand("*UH", "Unique Hotel Remarks")},
            {typeof(IGetMPInfoCommand), new TravelerInfoCommand("*G", "OSI/SSR Items")},
            {typeof(IGetPaymentInfoCommand), new TravelerInfoCommand("*FP", "Form of Payment")},
            {typeof(IGetItineraryInfoCommand), new TravelerInfoCommand("*I", "Itinerary - All")},
            {typeof(IGetTicketingInfoCommand), new TravelerInfoCommand(null, null)},
            {typeof(CommandShowAgencyClientFile), new TravelerInfoCommand(null, null)},
            {typeof(CommandShowBusinessClientFile), new TravelerInfoCommand(null, null)},
            {typeof(CommandShowPersonalClientFile), new TravelerInfoCommand(null, null)}
        };

        /// <summary>
        /// Lists the concrete command types for the provider. The lists differ: "1P" has no
        /// CommandStarT, while "1G" adds CommandCStar and the default list adds CommandSStar.
        /// </summary>
        public List<Type> GetSuportedCommands()
        {
            // A new list is built on each call, so a caller that changes it does not affect later
            // calls.
            switch (launchParametersService.LaunchParameters.GdsProvider)
            {
                case "1P":
                    return new List<Type>
                    {
                        typeof(CommandStarU),
                        typeof(CommandStarPD),
                        typeof(CommandStarG),
                        typeof(CommandStarFP),
                        typeof(Commands1P.CommandStarI),
                        typeof(CommandShowAgencyClientFile),
                        typeof(CommandShowBusinessClientFile),
                        typeof(CommandShowPersonalClientFile)
                    };
                case "1G":
                    return new List<Type>
                    {
                        typeof(CommandStarPR),
                        typeof(CommandStarP),
                        typeof(CommandStarMP),
                        typeof(CommandStarT),
                        typeof(CommandStarFOP),
                        typeof(Commands1GV.CommandStarI),
                        typeof(Commands1G.CommandCStar),
                        typeof(CommandShowAgencyClientFile),
                        typeof(CommandShowBusinessClientFile),
                        typeof(CommandShowPersonalClientFile)
                    };
                // Any provider code other than "1P" or "1G", including null, falls through to this
                // list.
                default: // 1V
                    return new List<Type>
                    {
                        typeof(CommandStarPR),
                        typeof(CommandStarP),
                        typeof(CommandStarMP),
                        typeof(CommandStarT),
                        typeof(CommandStarFOP),
                        typeof(Commands1GV.CommandStarI),
                        typeof(Commands1V.CommandSStar),
                        typeof(CommandShowAgencyClientFile),
                        typeof(CommandShowBusinessClientFile),
                        typeof(CommandShowPersonalClientFile)
                    };
            }
        }

        /// <summary>
        /// The default command is the unique-remarks query: CommandStarU named "*U" for "1P", and
        /// CommandStarPR named "*PR" otherwise.
        /// </summary>
        public ITerminalCommand GetDefaultActiveCommand()
        {
            if (launchParametersService.LaunchParameters.GdsProvider == "1P")
            {
                // The name is read from the table rather than written literally, so changing the
                // table entry changes this command.
                return new CommandStarU(onePCommandsSet[typeof(IGetUniqueRemarksCommand)].CommandName);
            }
            return new CommandStarPR(oneGVCommandsSet[typeof(IGetUniqueRemarksCommand)].CommandName);
        }

        /// <summary>
        /// Maps an interface or client-file type to a new concrete command for the current provider
        /// and passes in the command name from that provider's table; unmatched types return null.
        /// </summary>
        public ITerminalCommand GetTravelerInfoCommandByType(Type commandType)
        {
            if (commandType == typeof(IGetPnrInfoCommand))
            {
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    return new CommandStarPD(onePCommandsSet[commandType].CommandName);
                }
                return new CommandStarP(oneGVCommandsSet[commandType].CommandName);
            }

            // Hotel remarks reuse the remarks command classes and differ only in name. For
            // example, IGetHotelUniqueRemarksCommand under "1P" yields CommandStarU with "*UH",
            // and otherwise CommandStarPR with "*PRH".
            if (commandType == typeof(IGetUniqueRemarksCommand) || commandType == typeof(IGetHotelUniqueRemarksCommand))
            {
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    return new CommandStarU(onePCommandsSet[commandType].CommandName);
                }
                return new CommandStarPR(oneGVCommandsSet[commandType].CommandName);
            }

            if (commandType == typeof(IGetMPInfoCommand))
            {
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    return new CommandStarG(onePCommandsSet[commandType].CommandName);
                }
                return new CommandStarMP(oneGVCommandsSet[commandType].CommandName);
            }

            if (commandType == typeof(IGetPaymentInfoCommand))
            {
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    return new CommandStarFP(onePCommandsSet[commandType].CommandName);
                }
                return new CommandStarFOP(oneGVCommandsSet[commandType].CommandName);
            }

            if (commandType == typeof(IGetTicketingInfoCommand))
            {
                // The 1P table has only a null name for ticketing, so "1P" throws
                // NotSupportedException instead.
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    throw new NotSupportedException("IGetTicketingInfoCommand command interface is not supported for 1P");
                }
                return new CommandStarT(oneGVCommandsSet[commandType].CommandName);
            }

            // Both providers use the name "*I", but through different CommandStarI classes from
            // the Commands1P and Commands1GV namespaces.
            if (commandType == typeof(IGetItineraryInfoCommand))
            {
                if (launchParametersService.LaunchParameters.GdsProvider == "1P")
                {
                    return new Commands1P.CommandStarI(onePCommandsSet[commandType].CommandName);
                }
                return new Commands1GV.CommandStarI(oneGVCommandsSet[commandType].CommandName);
            }

            // Client-file commands are built the same way for every provider and take no name from
            // the tables.
            if (commandType == typeof(CommandShowAgencyClientFile))
            {
                return new CommandShowAgencyClientFile();
            }

            if (commandType == typeof(CommandShowBusinessClientFile))
            {
                return new CommandShowBusinessClientFile();
            }

            if (commandType == typeof(CommandShowPersonalClientFile))
            {
                return new CommandShowPersonalClientFile();
            }

            // Any other type, including concrete query classes such as CommandStarP, reaches this
            // point and yields null.
            return null;
        }
    }
}
