/*
 * Groups every settings section (advertisement, geolocation, Hads, Hcp, Uapi, Azure and general)
 * with the target environment; IBackendService.LoadSettings returns it.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface IHotelRetailSettings
    {
        IAdvertisementClientSettings AdvertisementClientSettings { get; }

        IGeolocationSettings GeolocationSettings { get; }

        IHadsClientSettings HadsClientSettings { get; }

        IHcpClientSettings HcpClientSettings { get; }

        IUapiClientSettings UapiClientSettings { get; }

        IAzureSettings AzureSettings { get; }

        IGeneralApplicationSettings GeneralApplicationSettings { get; }

        EnvironmentConfiguration Environment { get; }
    }
}
