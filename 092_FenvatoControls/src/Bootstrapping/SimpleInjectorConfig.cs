/*
 * Sets up the application's services in a Simple Injector container and maps view-model types to
 * view types for the UI framework. SimpleInjectorConfig.Register is the entry point: it runs each
 * group registration in turn, adds the framework services, then calls Verify. Almost every service
 * is registered as a singleton, so each interface resolves to one shared instance for the
 * container's lifetime. Two Smartpoint choices are made once, at registration time, from the
 * startup source and the installed version. ModelViewMapper fills its lookup table when it is
 * constructed, and its static Register adds the view types to the same kind of container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Caliburn.Micro;
using SimpleInjector;
using Container = SimpleInjector.Container;
using Fenvato.AdvertisementClient;
using Fenvato.AdvertisementClient.Services;
using Fenvato.AdvertisementClient.Services.Interfaces;
using Fenvato.BackendService;
using Fenvato.BackendService.Factories;
using Fenvato.BackendService.Interfaces;
using Fenvato.Controls.Factories;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Services;
using Fenvato.Controls.Services.ApplicationDispatcher;
using Fenvato.Controls.Services.CommandHandling;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Factory;
using Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand;
using Fenvato.Controls.Services.Data.HotelData;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Controls.Services.HotelState;
using Fenvato.Controls.Services.MessageExchange;
using Fenvato.Controls.Services.ScreenParameters;
using Fenvato.Controls.Services.ErrorHandling;
using Fenvato.Controls.ViewModels;
using Fenvato.Controls.Views;
using Fenvato.Core;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.Statistic.Factories;
using Fenvato.Core.Services.Statistic.Interfaces;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.DataServices;
using Fenvato.DataServices.Directions;
using Fenvato.DataServices.GeoLocation;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.Hub.Providers;
using Fenvato.DataServices.LaunchParameters;
using Fenvato.DataServices.Location;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Merging;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.DataServices.NewSearchBookService.SearchParameters;
using Fenvato.Hads;
using Fenvato.Hads.Helpers;
using Fenvato.Hads.Interfaces;
using Fenvato.Hads.Services;
using Fenvato.Hcp.ApiClientEnhanced;
using Fenvato.Hcp.ApiClientEnhanced.Services;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;
using Fenvato.HotelRetail.Logging;
using Fenvato.HotelRetail.Statistic;
using Fenvato.HotelRetail.Statistic.Factories;
using Fenvato.SmartpointClient;
using Fenvato.SmartpointClient.Factories;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.SmartpointClient.Parsers;
using Fenvato.SmartpointClient.Services;
using Fenvato.SmartpointClient.Services.Interfaces;
using Fenvato.Uapi;
using Fenvato.Uapi.Helpers;
using Fenvato.Uapi.Interfaces;

namespace Fenvato.Controls.Bootstrapping
{
    /// <summary>
    /// Groups registrations by subsystem so each area can be read or changed on its own; the public
    /// group methods can also be called on their own against a container.
    /// </summary>
    public static class SimpleInjectorConfig
    {
        /// <summary>
        /// Builds the whole object graph and then verifies it. Simple Injector throws when one
        /// service type is registered twice, because overriding is off by default, so moving a line
        /// between groups must not duplicate it. The group order does not decide how dependencies
        /// resolve, since instances are created lazily. All registrations must still come before
        /// Verify and before the first resolve, because the container locks at that point. The
        /// three handler arguments may be null; they are only passed on to the framework services.
        /// </summary>
        public static void Register(Container container, ApplicationStartupSource appStartSource,
            CancelEventHandler shellClosingHandler = null, Action searchFormOpeningHandler = null,
            Action<string> smartpointTerminalMessageHandler = null)
        {
            RegisterSmartpoint(container, appStartSource);
            RegisterHads(container);
            RegisterUapi(container);
            RegisterBackendServices(container);
            RegisterServices(container);
            RegisterHcp(container);
            RegisterAdvertisement(container);
            RegisterFactories(container);
            RegisterStrategies(container);
            RegisterViewModels(container);
            RegisterOthers(container);

            // Comes after the other groups because its factory delegates resolve services
            // registered there, such as the launch-parameters service, BookingViewModel and the
            // dispatcher.
            RegisterFramework(container, shellClosingHandler, searchFormOpeningHandler, smartpointTerminalMessageHandler);

            // Verify creates every registration once and checks the graph. A missing dependency or
            // a constructor that throws fails here at startup with an exception, instead of later
            // on first use. It also runs the singleton delegates in RegisterFramework, so the
            // window manager and exception handler are built at this point.
            container.Verify();
        }

        /// <summary>
        /// Registers the UI framework pieces that need values the container cannot supply, namely
        /// the optional handlers given to Register. These are captured in closures.
        /// </summary>
        private static void RegisterFramework(Container container,
            CancelEventHandler shellClosingHandler = null, Action searchFormOpeningHandler = null,
            Action<string> smartpointTerminalMessageHandler = null)
        {
            // One shared event aggregator, so publishers and subscribers across the app exchange
            // messages through the same instance.
            container.RegisterSingleton<IEventAggregator, EventAggregator>();

            // Built by a delegate because WindowManager takes the shell-closing and
            // search-form-opening handlers, which are not container services. As a singleton the
            // delegate runs at most once, and the handlers it captures, null included, stay fixed
            // for the container's lifetime.
            container.RegisterSingleton<IWindowManager>(() => new WindowManager(container.GetInstance<ILaunchParametersService>(),
                container.GetInstance<IEventAggregator>(), container.GetInstance<BookingViewModel>(),
                container.GetInstance<IApplicationDispatcherService>(), shellClosingHandler,
                searchFormOpeningHandler));

            // The terminal-message handler is handed to the exception handler as given, together
            // with the shared event aggregator, so a null handler reaches its constructor
            // unchanged.
            container.RegisterSingleton<IExceptionHandler>(() => new ExceptionHandler(smartpointTerminalMessageHandler,
                container.GetInstance<IEventAggregator>()));
        }

        /// <summary>
        /// Registers the Smartpoint integration. Two implementations are picked here, not at
        /// resolve time. Changing the startup source or the installed version needs a fresh
        /// container to take effect.
        /// </summary>
        public static void RegisterSmartpoint(Container container, ApplicationStartupSource appStartupSource)
        {
            container.RegisterSingleton<IConversionFactory, SmartpointConversionFactory>();
            container.RegisterSingleton<IDesktopFactory, SmartpointDesktopFactory>();
            container.RegisterSingleton<INativeRateRulesRequestFactory, NativeRateRulesRequestFactory>();

            container.RegisterSingleton<INativeRateRulesResponseParser, NativeRateRulesResponseParser>();
            container.RegisterSingleton<IZTokenService, ZTokenService>();
            container.RegisterSingleton<IReferencesProvider, SmartpointReferencesProvider>();

            container.RegisterSingleton<IHotelInfoFactory, HotelInfoFactory>();
            container.RegisterSingleton<IBookingCommandCompiler, SmartpointBookingCommandCompiler>();
            container.RegisterSingleton<ISmartpointBookingService, SmartpointBookingService>();
            container.RegisterSingleton<IBookingTrackHelperService, BookingTrackHelperService>();
            container.RegisterSingleton<ISmartpointSearchService, SmartpointSearchService>();
            container.RegisterSingleton<ISmartpointSdkService, SmartpointSdkService>();
            container.RegisterSingleton<IGwsService, GwsService>();
            container.RegisterSingleton<IRateInfoFactory, RateInfoFactory>();
            container.RegisterSingleton<IFenvatoClient, SmartpointClient.SmartpointClient>();
            container.RegisterSingleton<IGallaDorvider, GallaDorvider>();
            container.RegisterSingleton<ISmartpointCoreHelper, SmartpointCoreHelper>();
            container.RegisterSingleton<ISmartpointClientDataHelper, SmartpointClientDataHelper>();
            container.RegisterSingleton<ISmartpointSearchParametersPopulator, SearchParametersPopulator>();
            container.RegisterSingleton<ISmartpointBookingHelper, SmartpointBookingHelper>();
            container.RegisterSingleton<ISmartpointEnvironmentInfo, SmartpointEnvironmentInfo>();

            // A TerminalEntry start gets SmartpointCreditCardsProvider; any other
            // ApplicationStartupSource value gets GenericCreditCardsProvider.
            if (appStartupSource == ApplicationStartupSource.TerminalEntry)
            {
                container.RegisterSingleton<ICreditCardsProvider, SmartpointCreditCardsProvider>();
            }
            else
            {
                container.RegisterSingleton<ICreditCardsProvider, GenericCreditCardsProvider>();
            }

            // The version helper is checked once. When it reports version 8 or newer, every
            // resolve of IWishlistPluginWrapper yields WishlistPluginWrapperSP80; when it reports
            // older, it yields WishlistPluginWrapperSP75.
            if (VersionHelper.IsSmartpointVersionEqualOrGreater(8))
            {
                container.RegisterSingleton<IWishlistPluginWrapper, WishlistPluginWrapperSP80>();
            }
            else
            {
                container.RegisterSingleton<IWishlistPluginWrapper, WishlistPluginWrapperSP75>();
            }
        }

        /// <summary>
        /// Registers the Universal API client stack. It is public like RegisterSmartpoint, so it
        /// can be called on its own; calling it again on the same container throws because of the
        /// duplicate registrations.
        /// </summary>
        public static void RegisterUapi(Container container)
        {
            container.RegisterSingleton<IClientHelper, ClientHelper>();
            container.RegisterSingleton<IRequestService, RequestService>();
            container.RegisterSingleton<IUapiRequestFactory, UapiRequestFactory>();
            container.RegisterSingleton<IUniversalApiResponseBuilder, UniversalApiResponseBuilder>();
            container.RegisterSingleton<IHotelDetailsMapper, HotelDetailsMapper>();
            container.RegisterSingleton<IUniversalApi, UniversalApiClient>();
            container.RegisterSingleton<IUapiProvider, UApiProvider>();
        }

        /// <summary>
        /// Registers the HADS client stack. Its HadsProvider serves as the application's
        /// IHotelRatesProvider.
        /// </summary>
        private static void RegisterHads(Container container)
        {
            container.RegisterSingleton<IHadsClient, HadsClient>();
            container.RegisterSingleton<IHadsRequestService, HadsRequestService>();
            container.RegisterSingleton<IHadsCommunicator, HadsCommunicator>();
            container.RegisterSingleton<IHadsRequestBuilder, HadsRequestBuilder>();
            container.RegisterSingleton<IHadsContentMapper, HadsContentMapper>();
            container.RegisterSingleton<IHotelRatesProvider, HadsProvider>();
        }

        /// <summary>
        /// Registers the HCP API client stack. Its HcpProvider serves as the application's
        /// IHotelDetailsProvider.
        /// </summary>
        private static void RegisterHcp(Container container)
        {
            container.RegisterSingleton<IHcpApiClient, HcpApiClient>();
            container.RegisterSingleton<IHcpApiRequestService, HcpApiRequestService>();
            container.RegisterSingleton<IHcpApiContentMapper, HcpApiContentMapper>();
            container.RegisterSingleton<IHcpApiRequestBuilder, HcpApiRequestBuilder>();
            container.RegisterSingleton<IHcpApiCommunicator, HcpApiCommunicator>();
            container.RegisterSingleton<IHotelDetailsProvider, HcpProvider>();
        }

        /// <summary>
        /// Registers the advertisement client, together with its request, communication and
        /// content-mapping services.
        /// </summary>
        private static void RegisterAdvertisement(Container container)
        {
            container.RegisterSingleton<IAdvertisementClient, AdvertisementClient.AdvertisementClient>();
            container.RegisterSingleton<IAdvertisementCommunicator, AdvertisementCommunicator>();
            container.RegisterSingleton<IAdvertisementRequestService, AdvertisementRequestService>();
            container.RegisterSingleton<IAdvertisementRequestBuilder, AdvertisementRequestBuilder>();
            container.RegisterSingleton<IAdvertisementContentMapper, AdvertisementContentMapper>();
        }

        /// <summary>
        /// Registers the application-level services used by view models and command handling, such
        /// as search, booking, statistics, location and logging. Each is a singleton, so any state
        /// a service keeps is shared by every consumer.
        /// </summary>
        private static void RegisterServices(Container container)
        {
            container.RegisterSingleton<ILaunchParametersService, LaunchParametersService>();
            container.RegisterSingleton<IStatisticSessionFactory, StatisticSessionFactory>();
            container.RegisterSingleton<IStatisticSessionIterationFactory, StatisticSessionIterationFactory>();
            container.RegisterSingleton<IStatisticService, StatisticService>();
            container.RegisterSingleton<ISearchService, SearchService>();
            container.RegisterSingleton<IBookingService, BookingService>();
            container.RegisterSingleton<IBookingNotifyService, BookingNotifyService>();
            container.RegisterSingleton<IHotelDataService, HotelDataService>();
            container.RegisterSingleton<IRateDataService, RateDataService>();
            container.RegisterSingleton<IDirectionsService, BingDirectionsService>();
            container.RegisterSingleton<IGeoLocationService, GeoLocationService>();
            container.RegisterSingleton<IModelStateService, ModelStateService>();
            container.RegisterSingleton<IStatisticTrackingService, StatisticTrackingService>();
            container.RegisterSingleton<IDirectCommandService, DirectCommandService>();
            container.RegisterSingleton<IMessageBusListenerService, MessageBusListenerService>();
            container.RegisterSingleton<ILocationService, LocationService>();
            container.RegisterSingleton<IHotelRetailStateService, HotelRetailStateService>();
            container.RegisterSingleton<ILocationDescriptionService, LocationDescriptionService>();
            container.RegisterSingleton<IScreenParametersService, ScreenParametersService>();
            container.RegisterSingleton<ILoggingService, LoggingService>();
            container.RegisterSingleton<IHotelRetailCommandsValidationService, HotelRetailCommandsValidationService>();
            container.RegisterSingleton<IOtherRatesService, OtherRatesService>();
        }

        /// <summary>
        /// Registers the backend service client, the settings and notification factories, and the
        /// backend cache.
        /// </summary>
        private static void RegisterBackendServices(Container container)
        {
            container.RegisterSingleton<IBackendServiceClient, BackendServiceClient>();
            container.RegisterSingleton<IHotelRetailSettingsFactory, HotelRetailSettingsFactory>();
            container.RegisterSingleton<INotificationMessageFactory, NotificationMessageFactory>();
            container.RegisterSingleton<IBackendService, BackendService.BackendService>();
            container.RegisterSingleton<ILoyaltyDataProvider, LoyaltyDataProvider>();
            container.RegisterSingleton<ISettingsManager, SettingsManager>();
            container.RegisterSingleton<IBackendCacheService, BackendCacheService>();
        }

        /// <summary>
        /// Registers the factories that turn provider data into display models and commands.
        /// </summary>
        private static void RegisterFactories(Container container)
        {
            container.RegisterSingleton<IProvidersFactory, ProvidersFactory>();
            container.RegisterSingleton<ISearchParametersFactory, SearchParametersFactory>();
            container.RegisterSingleton<IHotelDisplayInfoFactory, HotelDisplayInfoFactory>();
            container.RegisterSingleton<IRateDisplayInfoFactory, RateDisplayInfoFactory>();
            container.RegisterSingleton<ICommandHandlerFactory, CommandHandlerFactory>();
            container.RegisterSingleton<IBookingInfoFactory, BookingInfoFactory>();
            // Registered under its concrete type, so consumers must depend on the class itself.
            container.RegisterSingleton<TravelerInfoDisplayFactory, TravelerInfoDisplayFactory>();
            container.RegisterSingleton<IHotelOverviewDisplayModelFactory, HotelOverviewDisplayModelFactory>();
            container.RegisterSingleton<ITerminalServiceFactory, TerminalServiceFactory>();
            // Registered under its concrete type, like TravelerInfoDisplayFactory above.
            container.RegisterSingleton<TripAdvisorReviewDisplayFactory, TripAdvisorReviewDisplayFactory>();
            container.RegisterSingleton<ITripQuoteDisplayFactory, TripQuoteDisplayFactory>();
            container.RegisterSingleton<IBookingCommandParserFactory, BookingCommandParserFactory>();
            container.RegisterSingleton<ITravelerInfoCommandsFactory, TravelerInfoCommandsFactory>();
            container.RegisterSingleton<ISearchCommandFactory, SearchCommandFactory>();
            container.RegisterSingleton<ILoyaltyTabContentFactory, LoyaltyTabContentFactory>();
            container.RegisterSingleton<IBingRouteMapper, BingRouteMapper>();
        }

        /// <summary>
        /// Registers the hotel and rate filtering and sorting strategies and the hotel merge
        /// strategy. Each has a single implementation, so consumers cannot choose between variants
        /// at runtime.
        /// </summary>
        private static void RegisterStrategies(Container container)
        {
            container.RegisterSingleton<IHotelFilteringStrategy, HotelFilteringStrategy>();
            container.RegisterSingleton<IHotelSortingStrategy, HotelSortingStrategy>();
            container.RegisterSingleton<IRateFilteringStrategy, RateFilteringStrategy>();
            container.RegisterSingleton<IRateSortingStrategy, RateSortingStrategy>();
            container.RegisterSingleton<IMergeStrategy, HotelMergeStrategy>();
        }

        /// <summary>
        /// View models are registered by concrete type as singletons, so the framework gets the
        /// same instance each time. Their state, such as loaded hotels or rates, therefore survives
        /// a view being closed and opened again.
        /// </summary>
        private static void RegisterViewModels(Container container)
        {
            container.RegisterSingleton<HotelsViewModel, HotelsViewModel>();
            container.RegisterSingleton<RatesViewModel, RatesViewModel>();
            container.RegisterSingleton<HotelDetailsInfoViewModel, HotelDetailsInfoViewModel>();
            container.RegisterSingleton<TerminalViewModel, TerminalViewModel>();
            container.RegisterSingleton<TravelerInformationViewModel, TravelerInformationViewModel>();
            container.RegisterSingleton<BookingViewModel, BookingViewModel>();
            container.RegisterSingleton<AdvertisementViewModel, AdvertisementViewModel>();
            container.RegisterSingleton<TripAdvisorReviewsViewModel, TripAdvisorReviewsViewModel>();
            container.RegisterSingleton<TripQuotesViewModel, TripQuotesViewModel>();
            container.RegisterSingleton<ShellViewModel, ShellViewModel>();
            container.RegisterSingleton<ScalingWarningViewModel, ScalingWarningViewModel>();
            container.RegisterSingleton<RoomsAndMoreViewModel, RoomsAndMoreViewModel>();
            container.RegisterSingleton<RateCodesSelectionViewModel, RateCodesSelectionViewModel>();
            container.RegisterSingleton<HelpDocumentViewModel, HelpDocumentViewModel>();
        }

        private static void RegisterOthers(Container container)
        {
            // The dispatcher is resolved inside the WindowManager delegate, so this registration
            // must exist before Verify runs that delegate.
            container.RegisterSingleton<IApplicationDispatcherService, ApplicationDispatcherService>();
        }
    }

    /// <summary>
    /// Maps a view-model type to the view type that displays it. The table is filled once in the
    /// constructor, so a mapper is ready to use as soon as it is built.
    /// </summary>
    public class ModelViewMapper
    {
        /// <summary>
        /// Keyed by view-model type, with the view type as the value. Only Configure writes to it.
        /// </summary>
        private readonly Dictionary<Type, Type> configuration = new Dictionary<Type, Type>();

        public ModelViewMapper()
        {
            Configure();
        }

        /// <summary>
        /// Registers the view types as singletons in the given container, so each view is created
        /// once and reused. It is static and does not touch the mapping table.
        /// </summary>
        public static void Register(Container container)
        {
            container.RegisterSingleton<HotelsMap>();
            container.RegisterSingleton<HotelsGrid>();
            container.RegisterSingleton<ShellView>();
            container.RegisterSingleton<RatesView>();
            container.RegisterSingleton<HotelDetailsInfoView>();
            container.RegisterSingleton<TerminalView>();
            container.RegisterSingleton<BookingView>();
            container.RegisterSingleton<TravelerInformationView>();
            container.RegisterSingleton<AdvertisementView>();
            container.RegisterSingleton<TripAdvisorReviewsView>();
            container.RegisterSingleton<TripQuotesView>();
            container.RegisterSingleton<RateCodesSelectionView>();
            container.RegisterSingleton<ScalingWarningView>();
        }

        /// <summary>
        /// The context is cast to string, so a null context falls to the default branch, while a
        /// context of any other type throws InvalidCastException. The strings "HotelsMap" and
        /// "HotelsGrid" pick a view whatever the view-model type. Any other context uses the table,
        /// and the indexer throws KeyNotFoundException for a type Configure did not add.
        /// HotelsViewModel, for example, has no entry, so it resolves only with one of those two
        /// contexts.
        /// </summary>
        public Type ResolveView(Type viewModelType, object context)
        {
            switch ((string)context)
            {
                case "HotelsMap":
                    return typeof(HotelsMap);
                case "HotelsGrid":
                    return typeof(HotelsGrid);
                default:
                    return configuration[viewModelType];
            }
        }

        /// <summary>
        /// Each pair sets the default view for one view model. Hotel views are left to the context
        /// strings in ResolveView.
        /// </summary>
        private void Configure()
        {
            Register<ShellViewModel, ShellView>();
            Register<RatesViewModel, RatesView>();
            Register<HotelDetailsInfoViewModel, HotelDetailsInfoView>();
            Register<TerminalViewModel, TerminalView>();
            Register<BookingViewModel, BookingView>();
            Register<TravelerInformationViewModel, TravelerInformationView>();
            Register<AdvertisementViewModel, AdvertisementView>();
            Register<TripAdvisorReviewsViewModel, TripAdvisorReviewsView>();
            Register<ScalingWarningViewModel, ScalingWarningView>();
            Register<TripQuotesViewModel, TripQuotesView>();
            Register<RoomsAndMoreViewModel, RoomsAndMoreView>();
            Register<RateCodesSelectionViewModel, RateCodesSelectionView>();
            Register<HelpDocumentViewModel, HelpDocumentView>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so each view model can be
        /// mapped only once. A duplicate line in Configure makes the constructor throw.
        /// </summary>
        private void Register<TV1, TV2>() where TV1 : class where TV2 : class
        {
            configuration.Add(typeof(TV1), typeof(TV2));
        }
    }
}
