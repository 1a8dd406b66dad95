/*
 * Builds the terminal's service, command processor and key processor for the provider named in the
 * launch parameters. Each of the three methods reads GdsProvider at the moment it is called and
 * compares it with "1P". An exact match yields the classes from the Worldspan namespace; any other
 * value, null included, yields the OneGV classes or the default key processor. Nothing is cached,
 * so every call returns a new object, and each branch receives only the injected services it
 * needs.
 */
using Caliburn.Micro;
using Fenvato.Controls.Controls.Terminal.KeyProcessing;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Services.CommandHandling.OneGV;
using Fenvato.Controls.Services.CommandHandling.Worldspan;
using Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Factory;
using Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Controls.Services.HotelState;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Services.CommandHandling
{
    /// <summary>
    /// Class that creates an instance of <see cref="ITerminalService"/>
    /// </summary>
    public class TerminalServiceFactory : ITerminalServiceFactory
    {
        private readonly ICommandHandlerFactory commandHandlerFactory;

        private readonly IEventAggregator eventAggregator;

        private readonly ILaunchParametersService parametersService;

        private readonly IHotelDataService hotelDataService;

        private readonly ISearchService searchService;

        private readonly IRateDataService rateDataService;

        private readonly IBookingService bookingService;

        private readonly IBookingNotifyService bookingNotifyService;

        private readonly IDirectCommandService directCommandService;

        private readonly IModelStateService modelStateService;

        private readonly IBookingCommandParserFactory bookingCommandParserFactory;

        private readonly ISettingsManager settingsManager;

        private readonly IHotelRetailCommandsValidationService hotelRetailCommandsValidationService;

        private readonly ILoggingService loggingService;

        /// <summary>
        /// Only stores the dependencies; none is used until one of the Get methods runs. Several
        /// serve one branch alone: directCommandService reaches only the "1P" handler factory,
        /// while bookingNotifyService, hotelRetailCommandsValidationService and loggingService
        /// reach only the OneGV handler factory, and settingsManager reaches only the non-"1P" key
        /// processor.
        /// </summary>
        public TerminalServiceFactory(
            ILaunchParametersService parametersService,
            IEventAggregator eventAggregator,
            ICommandHandlerFactory commandHandlerFactory,
            IHotelDataService hotelDataService,
            ISearchService searchService,
            IRateDataService rateDataService,
            IBookingService bookingService,
            IBookingNotifyService bookingNotifyService,
            IDirectCommandService directCommandService,
            IModelStateService modelStateService,
            IBookingCommandParserFactory bookingCommandParserFactory,
            ISettingsManager settingsManager,
            IHotelRetailCommandsValidationService hotelRetailCommandsValidationService,
            ILoggingService loggingService)
        {
            this.parametersService = parametersService;
            this.eventAggregator = eventAggregator;
            this.commandHandlerFactory = commandHandlerFactory;
            this.hotelDataService = hotelDataService;
            this.searchService = searchService;
            this.rateDataService = rateDataService;
            this.bookingService = bookingService;
            this.bookingNotifyService = bookingNotifyService;
            this.directCommandService = directCommandService;
            this.modelStateService = modelStateService;
            this.bookingCommandParserFactory = bookingCommandParserFactory;
            this.settingsManager = settingsManager;
            this.hotelRetailCommandsValidationService = hotelRetailCommandsValidationService;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// The "1P" service gets the booking and search services, which it passes into the H0
        /// commands it creates. The OneGV service gets the event aggregator and the launch
        /// parameters instead.
        /// </summary>
        public ITerminalService GetTerminalService()
        {
            var provider = parametersService.LaunchParameters.GdsProvider;

            // This is an ordinal, case-sensitive comparison, so "1p" or " 1P" falls to the OneGV
            // branch.
            if (provider == "1P")
            {
                return new TerminalService1P(bookingService, modelStateService, searchService);
            }
            else
            {
                return new OneGV.TerminalService(eventAggregator, modelStateService, parametersService);
            }
        }

        /// <summary>
        /// Each call builds a new handler factory for the returned processor, and the same event
        /// aggregator goes to both the factory and the processor.
        /// </summary>
        public ITerminalCommandProcessor GetTerminalCommandProcessor()
        {
            var provider = parametersService.LaunchParameters.GdsProvider;

            if (provider == "1P")
            {
                return new TerminalCommandProcessor1P(new CommandHandlerFactory1P(
                    eventAggregator,
                    directCommandService,
                    hotelDataService,
                    rateDataService,
                    bookingService,
                    searchService,
                    bookingCommandParserFactory), eventAggregator);
            }
            else
            {
                return new OneGV.TerminalCommandProcessor(new OneGV.CommandHandlers.Factory.CommandHandlerFactory(
                    eventAggregator,
                    hotelDataService,
                    searchService,
                    rateDataService,
                    bookingService,
                    bookingNotifyService,
                    bookingCommandParserFactory,
                    hotelRetailCommandsValidationService,
                    loggingService), eventAggregator);
            }
        }

        public ITerminalKeyProcessor GetKeyProcessor()
        {
            var provider = parametersService.LaunchParameters.GdsProvider;

            // The cast to the interface gives both sides of the conditional a common type. Without
            // it, the two concrete key processor types would not form one expression.
            return provider == "1P" ? new TerminalKeyProcessorWorldspan() : (ITerminalKeyProcessor)
                    new TerminalKeyProcessor(settingsManager);
        }
    }
}
