/*
 * Holds the hotel retail settings fetched from the backend and exposes their sections as
 * pass-through properties. Init logs, then starts the load on a background task and returns at
 * once. Until that task stores a result, HotelRetailSettings and every section property return
 * null, and Environment reports Development. If the backend returns null, the task throws
 * HotelRetailsSettingsNullException inside the task and the settings field stays null.
 */
using System;
using System.Threading.Tasks;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.Core.Settings
{
    /// <summary>
    /// Class for settings manager
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        private readonly IBackendService backendService;
        private readonly Services.ILoggingService loggingService;
        private readonly ISmartpointEnvironmentInfo smartpointEnvironmentInfo;
        /// <summary>
        /// Written by the background task that Init starts and read by the properties on other
        /// threads; it stays null until a load succeeds.
        /// </summary>
        private IHotelRetailSettings hotelRetailSettings;

        public SettingsManager(
            IBackendService backendService,
            Services.ILoggingService loggingService,
            ISmartpointEnvironmentInfo smartpointEnvironmentInfo)
        {
            this.backendService = backendService;
            this.loggingService = loggingService;
            this.smartpointEnvironmentInfo = smartpointEnvironmentInfo;
        }

        /// <summary>
        /// Gets hotel Retail settings
        /// </summary>
        public IHotelRetailSettings HotelRetailSettings => hotelRetailSettings;

        /// <summary>
        /// Gets advertisement client
        /// </summary>
        public IAdvertisementClientSettings AdvertisementClientSettings => hotelRetailSettings?.AdvertisementClientSettings;

        /// <summary>
        /// Gets geolocation settings.
        /// </summary>
        public IGeolocationSettings GeolocationSettings => hotelRetailSettings?.GeolocationSettings;

        /// <summary>
        /// Gets hads client settings
        /// </summary>
        public IHadsClientSettings HadsClientSettings => hotelRetailSettings?.HadsClientSettings;

        /// <summary>
        /// Gets Hcp client settings
        /// </summary>
        public IHcpClientSettings HcpClientSettings => hotelRetailSettings?.HcpClientSettings;

        /// <summary>
        /// Gets Uapi client settings
        /// </summary>
        public IUapiClientSettings UapiClientSettings => hotelRetailSettings?.UapiClientSettings;

        public IAzureSettings AzureSettings => hotelRetailSettings?.AzureSettings;

        public IGeneralApplicationSettings GeneralApplicationSettings => hotelRetailSettings?.GeneralApplicationSettings;

        /// <summary>
        /// Falls back to Development while settings are unloaded or after a failed load.
        /// </summary>
        public EnvironmentConfiguration Environment => hotelRetailSettings?.Environment ?? EnvironmentConfiguration.Development;

        /// <summary>
        /// Depends only on the injected environment info, not on loaded settings, so it is
        /// available before Init completes; a null info object yields Unknown.
        /// </summary>
        public SmartpointEnvironmentType SmartpointEnvironment => smartpointEnvironmentInfo?.SmartpointEnvironment ?? SmartpointEnvironmentType.Unknown;

        /// <summary>
        /// Inits settings manager
        /// </summary>
        public void Init()
        {
            loggingService.LogInfo();

            // The task is neither awaited nor stored, so callers of Init cannot tell when loading
            // finishes or whether it failed.
            Task.Run(() =>
            {
                var settings = this.backendService.LoadSettings();
                if (settings == null)
                {
                    throw new HotelRetailsSettingsNullException();
                }

                // Assigned only after the null check, so a failed load never replaces settings
                // already stored.
                this.hotelRetailSettings = settings;
            });
        }
    }
}
