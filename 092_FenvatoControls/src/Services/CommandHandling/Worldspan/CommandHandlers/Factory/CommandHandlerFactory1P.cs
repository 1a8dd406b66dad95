/*
 * Worldspan counterpart of the OneGV factory: it maps each 1P command type to a handler built once
 * in the constructor. Lookup is by exact runtime type, and HandlerNotImplemented is the fallback.
 * Five traveler-info command types share one HandlerProcessTravelerInfo. HandlerHelp1P takes the
 * direct command service rather than the event aggregator.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers;
using Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Factory
{
    public class CommandHandlerFactory1P : ICommandHandlerFactory
    {
        /// <summary>
        /// Filled only in the constructor and only read afterwards. Keys match a command's exact
        /// runtime type.
        /// </summary>
        private readonly Dictionary<Type, ITerminalCommandHandler> commandHandlers;

        public CommandHandlerFactory1P(IEventAggregator eventAggregator, 
            IDirectCommandService directCommandService, 
            IHotelDataService hotelDataService, 
            IRateDataService rateDataService,
            IBookingService bookingService,
            ISearchService searchService,
            IBookingCommandParserFactory bookingCommandParserFactory)
        {
            // Shared by the five Star command keys below, so any state it keeps is common to all
            // of them.
            var processTravelerInfo = new HandlerProcessTravelerInfo(eventAggregator);
            // The collection initializer calls Add, so a duplicate command type would throw
            // ArgumentException during construction.
            commandHandlers = new Dictionary<Type, ITerminalCommandHandler>
            {
                { typeof(CommandHl1P), new HandlerHl1P(eventAggregator)},
                { typeof(CommandHelp1P), new HandlerHelp1P(directCommandService) },
                { typeof(CommandHd1P), new HandlerHd1P(eventAggregator) },
                { typeof(CommandHr1P), new HandlerHr1P(eventAggregator,hotelDataService) },
                { typeof(CommandHa1P), new HandlerHa1P(eventAggregator,hotelDataService,rateDataService, searchService, null) },
                { typeof(CommandH01P), new HandlerH01P(eventAggregator,hotelDataService,rateDataService, bookingService, searchService, bookingCommandParserFactory) } ,
                { typeof(CommandHlu1P), new HandlerHlu1P(eventAggregator)},
                { typeof(CommandHld1P), new HandlerHld1P(eventAggregator)},
                { typeof(CommandHlt1P), new HandlerHlt1P(eventAggregator)},
                { typeof(CommandStarG), processTravelerInfo },
                { typeof(CommandStarPD), processTravelerInfo },
                { typeof(CommandStarU), processTravelerInfo },
                { typeof(CommandStarFP), processTravelerInfo },
                { typeof(CommandStarI), processTravelerInfo }
            };
        }

        public ITerminalCommandHandler GetCommandHandler(ITerminalCommand command)
        {
            // A null command throws NullReferenceException here.
            Type commandType = command.GetType();

            ITerminalCommandHandler handler;

            if (!commandHandlers.TryGetValue(commandType, out handler))
            {
                // Created fresh on each miss and not cached, so the method never returns null.
                handler = new HandlerNotImplemented();
            }

            return handler;
        }
    }
}
