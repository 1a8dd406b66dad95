/*
 * Loads hotel retail settings and loyalty XML through the backend client and falls back to the
 * cache when the client returns null. Both loads follow the same order: a tracking event object is
 * created, the client is called, and the result is settled. A fresh result overwrites the cache,
 * while a null result is replaced by the cached copy. The event goes to the statistics service
 * just before returning. Settings also pass through the settings factory, and a shared default
 * instance is used when the factory yields null.
 */
using Fenvato.BackendService.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using System.Xml;
using Fenvato.Core.Tracking.Events;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.BackendService
{
    public class BackendService : IBackendService
    {
		public const string LoyaltyResponseLoggingMessage = "Response *Attached";

        private readonly IBackendServiceClient backendServiceClient;
        private readonly IHotelRetailSettingsFactory hotelRetailSettingsFactory;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILoggingService loggingService;
        private readonly IBackendCacheService backendCacheService;

        public BackendService(IBackendServiceClient backendServiceClient, IHotelRetailSettingsFactory hotelRetailSettingsFactory, IStatisticTrackingService statisticTrackingService, ILoggingService loggingService, IBackendCacheService backendCacheService)
        {
            this.backendServiceClient = backendServiceClient;
            this.hotelRetailSettingsFactory = hotelRetailSettingsFactory;
            this.statisticTrackingService = statisticTrackingService;
            this.loggingService = loggingService;
            this.backendCacheService = backendCacheService;
        }

        public IHotelRetailSettings LoadSettings()
        {
            loggingService.LogInfo();

            var settingsLoadingEventTracking = new SettingsLoadingEventTracking();

            var backendServiceResponse = backendServiceClient.SettingsRequest();
			if (backendServiceResponse != null)
			{
				// Only a non-null response is written to the cache, so a failed request never
				// replaces the last good copy.
				backendCacheService.SaveSettingsToCache(backendServiceResponse);
			}
			else
			{
				// The cached response then goes through the same factory call as a fresh one.
				backendServiceResponse = backendCacheService.LoadSettingsFromCache();
			}
            var hotelRetailSettings = hotelRetailSettingsFactory.Create(backendServiceResponse);
            if (hotelRetailSettings == null)
            {
                // This keeps the return value non-null whenever the factory produces nothing.
                hotelRetailSettings = DefaultHotelRetailsSettings.Instance;
            }

            statisticTrackingService.TrackEvent(settingsLoadingEventTracking);

            return hotelRetailSettings;
        }

        public XmlDocument LoadLoyaltyData()
        {
            loggingService.LogInfo();

            var loyaltyLoadingEventTracking = new LoyaltyLoadingEventTracking();

			var xmlDocumentLoyalty = backendServiceClient.LoyaltyRequest();
			if (xmlDocumentLoyalty != null)
			{
				backendCacheService.SaveLoyaltyToCache(xmlDocumentLoyalty);
			}
			else
			{
				// Unlike settings, loyalty data has no default, so whatever the cache returns,
				// including null, goes to the caller.
				xmlDocumentLoyalty = backendCacheService.LoadLoyaltyFromCache();
			}

			statisticTrackingService.TrackEvent(loyaltyLoadingEventTracking);

			return xmlDocumentLoyalty;
        }
    }
}
