/*
 * Creates each provider through a parameterless method that returns only its interface. Callers
 * get search, details, rates, booking, trip quote, settings, command, currency, reference, review,
 * geo, description, loyalty and modifier-storage providers without naming concrete types. Whether
 * instances are new or shared is up to the implementation.
 */
namespace Fenvato.Core.Interfaces.Hub
{
    public interface IProvidersFactory
    {
        IHotelSearchProvider CreateHotelSearchProvider();

        IHotelDetailsProvider CreateHotelDetailsProvider();
        IHotelAdvertisementDetailsProvider CreateHotelAdvertisementDetailsProvider();

        IHotelRatesProvider CreateRatesProvider();

        IHotelRateRulesProvider CreateRateRulesProvider();

        IHotelBookingProvider CreateBookingProvider();

        ITripQuoteProvider CreateTripQuoteProvider();

        IUserSettingsProvider CreateUserSettingsProvider();

        ISearchParametersProvider CreateSearchParametersProvider();

        /// <summary>
        /// The direct-command provider is created here; its interface is IWorldSpanCommandProvider.
        /// </summary>
        IWorldSpanCommandProvider CreateDirectCommandProvider();

        ICurrencyConvertionProvider CreateCurrencyConvertionProvider();

        IReferencesProvider CreateReferencesProvider();

        ITripAdvisorProvider CreateTripAdvisorProvider();

        IGeoSearchProvider CreateGeoSearchProvider();

        IHotelDescriptionProvider CreateHotelDescriptionProvider();

        ILoyaltyDataProvider CreateLoyaltyDataProvider();

        IBookingModifiersStorageProvider CreateBookingModifiersStorageProvider();
    }
}
