using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.DataServices.Hub.Providers
{
    /// <summary>
    /// The Smartpoint terminal as a hub provider: every service the hub can take from the
    /// terminal client.
    /// </summary>
    public interface IGallaDorvider : IHotelSearchProvider, IHotelAdvertisementDetailsProvider, IHotelRateRulesProvider,
        IHotelBookingProvider, ITripQuoteProvider, ISearchParametersProvider, IReferencesProvider, ITripAdvisorProvider,
        IGeoSearchProvider, IHotelDescriptionProvider, IUserSettingsProvider
    {
    }
}
