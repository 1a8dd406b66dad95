/*
 * This is the shape of the JSON settings document. BackendCacheService writes and reads it as-is
 * with JsonConvert. The per-client values sit in nested section objects, while the other keys are
 * flat at the top level. Any section or key missing from the JSON stays null, or 0 for the int, so
 * readers must check each section before they use it.
 */
using System.Collections.Generic;

namespace Fenvato.BackendService.Models.Response
{
    /// <summary>
    /// The settings document the backend service returns (JSON); each client has its section.
    /// </summary>
    public class BackendServiceResponse
    {
        /// <summary>
        /// The JSON key comes from the property name, not the type name, so this section is read
        /// from AdvertisementClientSettings and not from AdvertisementSettings.
        /// </summary>
        public AdvertisementSettings AdvertisementClientSettings { get; set; }
        public ApplicationInsightsSettings ApplicationInsightsSettings { get; set; }
        public GoogleApiSettings GoogleApiSettings { get; set; }
        public HadsSettings HadsSettings { get; set; }
        public HcpMiniBridgeSettings HcpMiniBridgeSettings { get; set; }
        public UApiSettings UApiSettings { get; set; }
        public string BingApiKey { get; set; }
        public string InstallationLogsBlobConnectionString { get; set; }
        public string LoyaltyBlobContainerName { get; set; }
        public string AzureStorageConnectionString { get; set; }
        public string BookingOptionalFieldsSettings { get; set; }
        public List<string> BrandsRequireCorporateDiscountWhenRacSet { get; set; }
        public List<string> BrandsRequireCorporateDiscountWhenRacSetWorldspan { get; set; }
        /// <summary>
        /// Newtonsoft writes each KeyValuePair as an object with Key and Value members and reads
        /// that same form back, so the cached file keeps the pairs and their order.
        /// </summary>
        public List<KeyValuePair<int, int>> CrypticCommandMap { get; set; }
        public List<string> TripleAClubPseudoCityCodes { get; set; }
        /// <summary>
        /// A document without this key leaves it at 0.
        /// </summary>
        public int ZTokenExpirationInSeconds { get; set; }
        public string HelpDocumentLink { get; set; }
    }

    public class AdvertisementSettings
    {
        public string AdvertisementClientEndpoint { get; set; }
        public string AdvertisementClientLogin { get; set; }
        public string AdvertisementClientPassword { get; set; }
    }

    public class ApplicationInsightsSettings
    {
        public string ApplicationInsightsTrackingId { get; set; }
    }

    public class GoogleApiSettings
    {
        public string GoogleApiKey { get; set; }
    }

    public class HadsSettings
    {
        public string HadsEndpoint { get; set; }
        public string HadsApiPath { get; set; }
        public string HadsCopyEndpoint { get; set; }
        public string HadsCopyApiPath { get; set; }
    }

    public class HcpMiniBridgeSettings
    {
        public string HcpLogin { get; set; }
        public string HcpPassword { get; set; }
        public string HcpEndpoint { get; set; }
        public string HcpDefaultImageSizeCode { get; set; }
        public string HcpGeoSearchApiPath { get; set; }
        public string HcpPropertyApiPath { get; set; }
        public string HcpSearchApiPath { get; set; }
    }

    public class UApiSettings
    {
        public string UApiLogin { get; set; }
        public string UApiPassword { get; set; }
        public string UApiEndpoint { get; set; }
        public string UApiApolloTargetBranch { get; set; }
        public string UApiElsavanTargetBranch { get; set; }
        public string UApiWorldSpanTargetBranch { get; set; }
    }
}
