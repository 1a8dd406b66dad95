/*
 * Maps each OneGV command type to one handler instance, builds all of them once in the
 * constructor, and hands back the handler that matches a command's runtime type. Each handler
 * receives only the services it uses, such as the event aggregator, data, search, booking or
 * logging services. Eight traveler-info command types share a single HandlerProcessTravelerInfo.
 * After construction the dictionary is only read. A type with no entry gets a
 * HandlerNotImplemented, so a lookup never returns null.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1G;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Models.Terminal.Commands1V;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Factory
{
    public class CommandHandlerFactory : ICommandHandlerFactory
    {
        /// <summary>
        /// Keys are exact runtime types. Dictionary lookup compares Type values by equality, not by
        /// assignability, so a subclass of a registered command type would not find its base type's
        /// handler.
        /// </summary>
        private readonly Dictionary<Type, ITerminalCommandHandler> commandHandlers;

        public CommandHandlerFactory(IEventAggregator eventAggregator, 
            IHotelDataService hotelDataService, 
            ISearchService searchService,
            IRateDataService rateDataService,
            IBookingService bookingService,
            IBookingNotifyService bookingNotifyService,
            IBookingCommandParserFactory bookingCommandParserFactory,
            IHotelRetailCommandsValidationService hotelRetailCommandsValidationService,
            ILoggingService loggingService)
        {
            // One instance is registered under eight keys, so any state it keeps is shared by all
            // the traveler-info commands.
            var processTravelerInfo = new HandlerProcessTravelerInfo(eventAggregator);

            // The collection initializer calls Add for each entry, so registering the same command
            // type twice would throw ArgumentException when the factory is constructed.
            commandHandlers = new Dictionary<Type, ITerminalCommandHandler>
            {
                { typeof(CommandHod), new HandlerHod(eventAggregator) },
                { typeof(CommandHoc), new HandlerHoc(eventAggregator) },
                { typeof(CommandHov), new HandlerHov(eventAggregator,hotelDataService, searchService) },
                { typeof(CommandHodDetails), new HandlerHodDetails(eventAggregator) },
                { typeof(CommandHoa), new HandlerHoa(eventAggregator) },
                { typeof(CommandHoaPageDown), new HandlerHoaPageDown(eventAggregator) },
                { typeof(CommandHoaPageUp), new HandlerHoaPageUp(eventAggregator) },
                { typeof(CommandHoaPageHome), new HandlerHoaPageHome(eventAggregator) },
                { typeof(CommandHoaChangeCurrency), new HandlerHoaChangeCurrency(eventAggregator) },
                { typeof(CommandHoaReset), new HandlerHoaReset(eventAggregator) },
                { typeof(CommandHocSearch), new HandlerHocSearch(eventAggregator) },
                { typeof(CommandHocChangeCurrency), new HandlerHocChangeCurrency(eventAggregator, hotelDataService, rateDataService) },
                { typeof(CommandSp01Inside), new HandlerSp01Inside(eventAggregator, hotelDataService, rateDataService) },
                { typeof(Command01Inside), new Handler01Inside(eventAggregator, hotelDataService, searchService, rateDataService, bookingService, bookingNotifyService, bookingCommandParserFactory) },
                { typeof(CommandHou), new HandlerHou(eventAggregator,searchService) },
                { typeof(CommandHotelRetailLogging), new HandlerHotelRetailLogging(hotelRetailCommandsValidationService,loggingService) },

                { typeof(CommandStarMP), processTravelerInfo },
                { typeof(CommandStarP), processTravelerInfo },
                { typeof(CommandStarPR), processTravelerInfo },
                { typeof(CommandStarT), processTravelerInfo },
                { typeof(CommandStarFOP), processTravelerInfo },
                { typeof(CommandStarI), processTravelerInfo },
                { typeof(CommandSStar), processTravelerInfo },
                { typeof(CommandCStar), processTravelerInfo }
            };
        }

        public ITerminalCommandHandler GetCommandHandler(ITerminalCommand command)
        {
            // GetType on a null command throws NullReferenceException, so callers must pass a real
            // command.
            Type commandType = command.GetType();

            ITerminalCommandHandler handler;

            if (!commandHandlers.TryGetValue(commandType, out handler))
            {
                // A new fallback handler is created on each miss and is not stored, so unknown
                // types never enter the dictionary.
                handler = new HandlerNotImplemented();
            }

            return handler;
        }
    }
}
