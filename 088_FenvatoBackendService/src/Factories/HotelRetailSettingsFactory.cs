/*
 * Builds the hotel retail settings object from a backend service response. Create maps each
 * section of the response into its own client settings object through a private builder. Every
 * builder except the general application one returns null when its source section is absent, so
 * that property is left null instead of failing the build. Any exception is logged and swallowed,
 * so callers get null both for a null response and for a failed build. Environment is not read
 * from the response; it is parsed from the local application settings.
 */
using System;
using Fenvato.BackendService.Interfaces;
using Fenvato.BackendService.Models;
using Fenvato.BackendService.Models.Response;
using Fenvato.BackendService.Properties;
using Fenvato.Core.Services;
using System.Linq;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService.Factories
{
    public class HotelRetailSettingsFactory : IHotelRetailSettingsFactory
    {
        private readonly ILoggingService loggingService;

        public HotelRetailSettingsFactory(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        public IHotelRetailSettings Create(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            // Stays null when the response is null or when any builder throws. The object
            // initializer assigns to this variable only after every property is set, so a partly
            // filled object never escapes.
            HotelRetailSettings hrSettings = null;

            try
            {
                if (response != null)
                {
                    // Builders run in initializer order. Enum.Parse is case-sensitive here and
                    // throws for a name that is not a member of EnvironmentConfiguration. Such a
                    // failure lands in the catch below like any builder failure.
                    hrSettings = new HotelRetailSettings
                    {
                        AdvertisementClientSettings = CreateAdvertisementClientSettings(response.AdvertisementClientSettings),
                        AzureSettings = CreateAzureSettings(response),
                        GeneralApplicationSettings = CreateGeneralApplicationSettings(response),
                        GeolocationSettings = CreateGeolocationSettings(response),
                        HadsClientSettings = CreateHadsClientSettings(response),
                        HcpClientSettings = CreateHcpClientSettings(response),
                        UapiClientSettings = CreateUapiClientSettings(response),
                        Environment = (EnvironmentConfiguration) Enum.Parse(typeof(EnvironmentConfiguration), Settings.Default.Environment)
                    };
                }
            }
            catch (Exception exc)
            {
                // The exception is not rethrown, so callers must treat a null result as a failed
                // build.
                loggingService.LogError(exc);
            }

            return hrSettings;
        }

        /// <summary>
        /// Takes the advertisement section itself rather than the whole response. A null section
        /// yields null.
        /// </summary>
        private IAdvertisementClientSettings CreateAdvertisementClientSettings(AdvertisementSettings settings)
        {
            loggingService.LogInfo();

            if (settings == null)
            {
                return null;
            }

            return new AdvertisementClientSettings
            {
                Endpoint = settings.AdvertisementClientEndpoint,
                Login = settings.AdvertisementClientLogin,
                Password = settings.AdvertisementClientPassword
            };
        }

        /// <summary>
        /// Only ApplicationInsightsSettings is checked. The blob and storage connection strings
        /// come from the top level of the response, so they are dropped too when the insights
        /// section is missing.
        /// </summary>
        private IAzureSettings CreateAzureSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            if (response.ApplicationInsightsSettings == null)
            {
                return null;
            }

            return new AzureSettings
            {
                ApplicationInsightsTrackingId = response.ApplicationInsightsSettings.ApplicationInsightsTrackingId,
                InstallationLogsBlobConnectionString = response.InstallationLogsBlobConnectionString,
                LoyalityBlobContainerName = response.LoyaltyBlobContainerName,
                AzureStorageConnectionString = response.AzureStorageConnectionString
            };
        }

        /// <summary>
        /// Has no null guard and always returns an object. If TripleAClubPseudoCityCodes is null,
        /// Distinct throws, and Create then returns null for the whole settings.
        /// </summary>
        private IGeneralApplicationSettings CreateGeneralApplicationSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            return new GeneralApplicationSettings
            {
                BookingOptionalFields = response.BookingOptionalFieldsSettings,
                BrandsRequireCorporateDiscountWhenRacSet = response.BrandsRequireCorporateDiscountWhenRacSet,
                BrandsRequireCorporateDiscountWhenRacSetWorldspan = response.BrandsRequireCorporateDiscountWhenRacSetWorldspan,
                CrypticCommandMap = response.CrypticCommandMap,
                TrpileAClubPseudoCityCodes = response.TripleAClubPseudoCityCodes.Distinct().Select(x => x.Trim()).ToList(),
                ZTokenExpirationInSeconds = response.ZTokenExpirationInSeconds,
                HelpDocumentLink = string.IsNullOrWhiteSpace(response.HelpDocumentLink) ? DefaultHotelRetailsSettings.HelpDocumentLink : response.HelpDocumentLink
            };
        }

        /// <summary>
        /// Gated on GoogleApiSettings only. BingApiKey is read from the top level but is dropped as
        /// well when the Google section is missing.
        /// </summary>
        private IGeolocationSettings CreateGeolocationSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            if (response.GoogleApiSettings == null)
            {
                return null;
            }

            return new GeolocationSettings
            {
                BingApiKey = response.BingApiKey,
                GoogleApiKey = response.GoogleApiSettings.GoogleApiKey
            };
        }

        /// <summary>
        /// Copies the main and copy endpoint/API path pairs from the HADS section, or returns null
        /// when that section is absent.
        /// </summary>
        private IHadsClientSettings CreateHadsClientSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            if (response.HadsSettings == null)
            {
                return null;
            }

            return new HadsClientSettings
            {
                Endpoint = response.HadsSettings.HadsEndpoint,
                ApiPath = response.HadsSettings.HadsApiPath,
                CopyEndpoint = response.HadsSettings.HadsCopyEndpoint,
                CopyApiPath = response.HadsSettings.HadsCopyApiPath
            };
        }

        /// <summary>
        /// Copies the credentials, endpoint, default image size code and the three API paths from
        /// the HCP section, or returns null when that section is absent.
        /// </summary>
        private IHcpClientSettings CreateHcpClientSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            if (response.HcpMiniBridgeSettings == null)
            {
                return null;
            }

            return new HcpClientSettings
            {
                Login = response.HcpMiniBridgeSettings.HcpLogin,
                Password = response.HcpMiniBridgeSettings.HcpPassword,
                Endpoint = response.HcpMiniBridgeSettings.HcpEndpoint,
                DefaultImageSizeCode = response.HcpMiniBridgeSettings.HcpDefaultImageSizeCode,
                GeoSearchApiPath = response.HcpMiniBridgeSettings.HcpGeoSearchApiPath,
                PropertyApiPath = response.HcpMiniBridgeSettings.HcpPropertyApiPath,
                SearchApiPath = response.HcpMiniBridgeSettings.HcpSearchApiPath
            };
        }

        /// <summary>
        /// Copies login, password, endpoint and the three target branch values from the UAPI
        /// section, or returns null when that section is absent.
        /// </summary>
        private IUapiClientSettings CreateUapiClientSettings(BackendServiceResponse response)
        {
            loggingService.LogInfo();

            if (response.UApiSettings == null)
            {
                return null;
            }

            return new UapiClientSettings
            {
                Login = response.UApiSettings.UApiLogin,
                Password = response.UApiSettings.UApiPassword,
                Endpoint = response.UApiSettings.UApiEndpoint,
                ApolloTargetBranch = response.UApiSettings.UApiApolloTargetBranch,
                ElsavanTargetBranch = response.UApiSettings.UApiElsavanTargetBranch,
                WorldSpanTargetBranch = response.UApiSettings.UApiWorldSpanTargetBranch
            };
        }
    }
}
