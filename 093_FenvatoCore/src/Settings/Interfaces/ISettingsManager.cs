/*
 * Gives access to the loaded IHotelRetailSettings, to each of its groups and to Environment
 * directly. It also exposes a SmartpointEnvironment value that IHotelRetailSettings lacks, and
 * Init is the setup call.
 */
namespace Fenvato.Core.Settings.Interfaces
{
    public interface ISettingsManager
    {
        IHotelRetailSettings HotelRetailSettings { get; }

        IAdvertisementClientSettings AdvertisementClientSettings { get; }

        IGeolocationSettings GeolocationSettings { get; }

        IHadsClientSettings HadsClientSettings { get; }

        IHcpClientSettings HcpClientSettings { get; }

        IUapiClientSettings UapiClientSettings { get; }

        IAzureSettings AzureSettings { get; }

        IGeneralApplicationSettings GeneralApplicationSettings { get; }

        EnvironmentConfiguration Environment { get; }

        SmartpointEnvironmentType SmartpointEnvironment { get; }

        void Init();
    }
}
