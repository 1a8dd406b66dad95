/*
 * Picks the provider object for each role (search, details, rates, booking, references, loyalty
 * data and others) from the provider types in the current launch parameters. Most roles are served
 * by instances injected in the constructor, so one object such as gallaDorvider or uapiProvider
 * can back several roles at once. WorldspanProvider, StubReferencesProvider, AzureBlobProvider and
 * TripAdvisorClient are created on first use and kept in fields, so later calls return the same
 * instance. Unsupported selections return null, and for some roles Debug.Assert fails first.
 */
using System.Diagnostics;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.Location;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.DataServices.TripAdvisor;
using Fenvato.DataServices.Hub.Providers;

namespace Fenvato.DataServices.Hub.Providers
{
    public class ProvidersFactory : IProvidersFactory
    {
        public ProvidersFactory(ILaunchParametersService launchParametersService,
                                ILocationDescriptionService locationDescriptionService,
                                ISettingsManager settingsManager,
                                ILoggingService loggingService,
                                IHotelRatesProvider hotelRatesProvider,
                                IHotelDetailsProvider hotelDetailsProvider,
                                IUapiProvider uapiProvider,
                                IGallaDorvider gallaDorvider)
        {
            this.launchParametersService = launchParametersService;
            this.locationDescriptionService = locationDescriptionService;
            this.settingsManager = settingsManager;
            this.loggingService = loggingService;
            this.hotelRatesProvider = hotelRatesProvider;
            this.hotelDetailsProvider = hotelDetailsProvider;
            this.uapiProvider = uapiProvider;
            this.gallaDorvider = gallaDorvider;
        }

        /// <summary>
        /// This is read on every call, so each Create method follows the launch parameters current
        /// at that moment, not those at construction.
        /// </summary>
        public ILaunchParameters LaunchParameters { get { return launchParametersService.LaunchParameters; } }

        public IHotelSearchProvider CreateHotelSearchProvider()
        {
            var provider = this.LaunchParameters.SearchProviderType;
            IHotelSearchProvider result = null;

            switch (provider)
            {
                case ProviderType.UniversalApi:
                    result = uapiProvider;
                    break;
                case ProviderType.Smartpoint:
                    result = gallaDorvider;
                    break;
                default:
                    // Debug.Assert only fires in debug builds; in release builds an unknown type
                    // quietly returns null, so callers must handle null.
                    Debug.Assert(false, "Invalid selection of IHotelSearchProvider");
                    break;
            }

            return result;
        }

        public IHotelDetailsProvider CreateHotelDetailsProvider()
        {
            var provider = this.LaunchParameters.HotelDetailsProviderType;
            IHotelDetailsProvider result = null;

            switch (provider)
            {
                case ProviderType.UniversalApi:
                    result = uapiProvider;
                    break;
                // The same injected object is cast to HcpProvider for geo search below.
                case ProviderType.HotelContentPlus:
                    result = hotelDetailsProvider;
                    break;
                default:
                    Debug.Assert(false, "Invalid selection of IHotelDetailsProvider");
                    break;
            }

            return result;
        }

        public IHotelAdvertisementDetailsProvider CreateHotelAdvertisementDetailsProvider()
        {
            // This is the only selector that uses ?.: null launch parameters give a null type,
            // which falls to default and returns null without asserting.
            var provider = this.LaunchParameters?.HotelAdvertisementDetailsProviderType;
            IHotelAdvertisementDetailsProvider result = null;

            switch (provider)
            {
                case ProviderType.Smartpoint:
                    result = gallaDorvider;
                    break;
                default:
                    break;
            }

            return result;
        }

        public IHotelRatesProvider CreateRatesProvider()
        {
            var provider = this.LaunchParameters.RatesProviderType;
            IHotelRatesProvider result = null;

            switch (provider)
            {
                case ProviderType.UniversalApi:
                    result = uapiProvider;
                    break;
                // hotelRatesProvider serves only this type; any selection other than this and
                // UniversalApi asserts.
                case ProviderType.HotelAvailabilityDomainService:
                    result = hotelRatesProvider;
                    break;
                default:
                    Debug.Assert(false, "Invalid selection of IHotelRatesProvider");
                    break;
            }

            return result;
        }

        public IHotelRateRulesProvider CreateRateRulesProvider()
        {
            var provider = this.LaunchParameters.RateRulesProviderType;
            // Nothing is checked here: any type except Smartpoint, including unset or unknown
            // values, gets uapiProvider.
            IHotelRateRulesProvider result = provider == ProviderType.Smartpoint ? (IHotelRateRulesProvider)gallaDorvider : uapiProvider;

            return result;
        }

        public IHotelBookingProvider CreateBookingProvider()
        {
            var provider = this.LaunchParameters.BookingProviderType;
            IHotelBookingProvider result = null;

            switch (provider)
            {
                case ProviderType.Smartpoint:
                // Both Smartpoint variants map to gallaDorvider.
                case ProviderType.Smartpoint_CA:
                    result = gallaDorvider;
                    break;
                case ProviderType.Worldspan:
                    // This shares one WorldspanProvider with the direct command, currency, booking
                    // modifier, references, user settings and description roles.
                    result = GetWorldspanProvider();
                    break;
                default:
                    Debug.Assert(false, "Invalid selection of IHotelBookingProvider");
                    break;
            }

            return result;
        }

        public ITripQuoteProvider CreateTripQuoteProvider()
        {
            // Keyed off SearchParametersProviderType; every other type returns null.
            var provider = this.LaunchParameters.SearchParametersProviderType;
            return provider == ProviderType.Smartpoint ? gallaDorvider : null;
        }

        public ISearchParametersProvider CreateSearchParametersProvider()
        {
            var provider = this.LaunchParameters.SearchParametersProviderType;
            ISearchParametersProvider result = null;

            switch (provider)
            {
                case ProviderType.UniversalApi:
                    result = uapiProvider;
                    break;
                case ProviderType.Smartpoint:
                    result = gallaDorvider;
                    break;
                default:
                    Debug.Assert(false, "Invalid selection of ISearchParametersProvider");
                    break;
            }

            return result;
        }

        public IWorldSpanCommandProvider CreateDirectCommandProvider()
        {
            // These three roles exist only when BookingProviderType is Worldspan, and then they
            // all return the same cached instance.
            var provider = this.LaunchParameters.BookingProviderType;
            return provider == ProviderType.Worldspan ? GetWorldspanProvider() : null;
        }

        public ICurrencyConvertionProvider CreateCurrencyConvertionProvider()
        {
            var provider = this.LaunchParameters.BookingProviderType;
            return provider == ProviderType.Worldspan ? GetWorldspanProvider() : null;
        }

        public IBookingModifiersStorageProvider CreateBookingModifiersStorageProvider()
        {
            var provider = this.LaunchParameters.BookingProviderType;
            return provider == ProviderType.Worldspan ? GetWorldspanProvider() : null;
        }

        public IReferencesProvider CreateReferencesProvider()
        {
            var provider = this.LaunchParameters.ReferencesProviderType;
            switch (provider)
            {
                case ProviderType.Smartpoint:
                    return gallaDorvider;

                case ProviderType.Worldspan:
                    return GetWorldspanProvider();

                default:
                    // Unlike most selectors, an unmatched type gets a stub that supplies the
                    // shared currency list and no brands, rather than null.
                    return GetStubReferencesProvider();
            }
        }

        public ITripAdvisorProvider CreateTripAdvisorProvider()
        {
            var provider = this.LaunchParameters.SearchParametersProviderType;
            // With Smartpoint search parameters, TripAdvisor calls go through gallaDorvider;
            // otherwise a TripAdvisorClient is created on first need and reused.
            return provider==ProviderType.Smartpoint ? (ITripAdvisorProvider)gallaDorvider : tripAdvisorClient ?? (tripAdvisorClient = new TripAdvisorClient());
        }

        public IGeoSearchProvider CreateGeoSearchProvider()
        {
            var provider = this.LaunchParameters.GeoSearchProviderType;
            switch (provider)
            {
                case ProviderType.Smartpoint:
                    return gallaDorvider;

                case ProviderType.Worldspan:
                    // Both non-Smartpoint branches cast the injected hotelDetailsProvider to
                    // HcpProvider; the cast throws InvalidCastException if a different
                    // implementation was injected.
                    return (HcpProvider)hotelDetailsProvider;

                default:
                    return (HcpProvider)hotelDetailsProvider;
            }
        }

        public IHotelDescriptionProvider CreateHotelDescriptionProvider()
        {
            // Switches on the GDS code string rather than a ProviderType; unlisted codes, and
            // null, return null.
            var gdsProvider = this.LaunchParameters.GdsProvider;
            switch (gdsProvider)
            {
                case "1P":
                    return GetWorldspanProvider();
                case "1V":
                case "1G":
                    return gallaDorvider;
                default:
                    return null;
            }
        }

        public ILoyaltyDataProvider CreateLoyaltyDataProvider()
        {
            var provider = this.LaunchParameters.LoyaltyDataProviderType;
            switch (provider)
            {
                case ProviderType.Azure:
                    // Every call returns the same AzureBlobProvider, so all callers share its
                    // loaded data and its Initialize and Release state.
                    return GetAzureBlobProvider();
                default:
                    return null;
            }
        }

        public IUserSettingsProvider CreateUserSettingsProvider()
        {
            var provider = this.LaunchParameters.UserSettingsProviderType;
            switch (provider)
            {
                case ProviderType.Smartpoint:
                    return gallaDorvider;

                case ProviderType.Worldspan:
                    return GetWorldspanProvider();

                default:
                    return null;
            }
        }

        private WorldspanProvider GetWorldspanProvider()
        {
            // Built on the first request for any Worldspan role with settingsManager and new
            // helper objects, then stored and returned on every later call.
            return worldspanProvider ?? (worldspanProvider = new WorldspanProvider(new WorldspanBookingCommandCompiler(),
                                                                                   new BookingTrackHelperService(),
                                                                                   settingsManager));
        }

        private StubReferencesProvider GetStubReferencesProvider()
        {
            return stubReferencesProvider ?? (stubReferencesProvider = new StubReferencesProvider());
        }

        private AzureBlobProvider GetAzureBlobProvider()
        {
            return azureBlobProvider ?? (azureBlobProvider = new AzureBlobProvider(settingsManager));
        }

        /// <summary>
        /// Builds a new populator on each call, only for the 1P code; the cached WorldspanProvider
        /// fills the first two arguments and also feeds DefaultTableData1P. Any other code returns
        /// null.
        /// </summary>
        private ISearchParametersPopulator GetSearchParametersPopulator()
        {
            string gds = this.LaunchParameters.GdsProvider;

            if (gds == "1P")
            {
                // Going through CreateReferencesProvider lets the ReferencesProviderType setting
                // decide which references object the populator receives.
                var referencesProvider = CreateReferencesProvider();

                return new WorldspanSearchParametersPopulator(
                    GetWorldspanProvider(),
                    GetWorldspanProvider(),
                    referencesProvider,
                    new OtherRatesService(),
                    new Fenvato.Core.Services.SearchParser.Worldspan.DefaultTableData1P(GetWorldspanProvider()),
                    new LocationService(this.loggingService),
                    this.locationDescriptionService);
            }

            return null;
        }

        private readonly ILaunchParametersService launchParametersService;
        private readonly ILocationDescriptionService locationDescriptionService;
        private readonly ISettingsManager settingsManager;
        private readonly ILoggingService loggingService;
        private readonly IHotelRatesProvider hotelRatesProvider;
        private readonly IHotelDetailsProvider hotelDetailsProvider;
        private readonly IUapiProvider uapiProvider;
        private readonly IGallaDorvider gallaDorvider;

        /// <summary>
        /// Filled on demand by the Get methods and CreateTripAdvisorProvider; each stays null until
        /// its first use.
        /// </summary>
        private WorldspanProvider worldspanProvider;
        private StubReferencesProvider stubReferencesProvider;
        private AzureBlobProvider azureBlobProvider;
        private TripAdvisorClient tripAdvisorClient;
    }
}
