/*
 * Plain settable classes implement the core settings interfaces, one per client plus a
 * notification message, and HotelRetailSettings groups them. They only hold values and have no
 * defaults, checks or conversion. Strings and lists start null and numbers start at zero until
 * they are filled. Their property names differ from those in BackendServiceResponse, for example
 * Login against HcpLogin, and BookingOptionalFields against BookingOptionalFieldsSettings. Filling
 * them from that document therefore takes an explicit copy for each property.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService.Models
{
    // The client settings built from the backend service's settings document.

    public class HotelRetailSettings : IHotelRetailSettings
    {
        public IAdvertisementClientSettings AdvertisementClientSettings { get; set; }
        public IGeolocationSettings GeolocationSettings { get; set; }
        public IHadsClientSettings HadsClientSettings { get; set; }
        public IHcpClientSettings HcpClientSettings { get; set; }
        public IUapiClientSettings UapiClientSettings { get; set; }
        public IAzureSettings AzureSettings { get; set; }
        public IGeneralApplicationSettings GeneralApplicationSettings { get; set; }
        /// <summary>
        /// Environment is the only member typed by a concrete class rather than an interface.
        /// </summary>
        public EnvironmentConfiguration Environment { get; set; }
    }

    public class AdvertisementClientSettings : IAdvertisementClientSettings
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string Endpoint { get; set; }
    }

    public class AzureSettings : IAzureSettings
    {
        public string InstallationLogsBlobConnectionString { get; set; }
        public string AzureStorageConnectionString { get; set; }
        public string LoyalityBlobContainerName { get; set; }
        public string ApplicationInsightsTrackingId { get; set; }
    }

    public class GeneralApplicationSettings : IGeneralApplicationSettings
    {
        /// <summary>
        /// Lists start null, not empty, so readers must check before they enumerate them.
        /// </summary>
        public List<string> TrpileAClubPseudoCityCodes { get; set; }
        /// <summary>
        /// Int pairs kept in a list rather than a dictionary keep their order and allow duplicate
        /// keys, so a lookup by key must decide which match wins.
        /// </summary>
        public List<KeyValuePair<int, int>> CrypticCommandMap { get; set; }
        public List<string> BrandsRequireCorporateDiscountWhenRacSetWorldspan { get; set; }
        public List<string> BrandsRequireCorporateDiscountWhenRacSet { get; set; }
        public string BookingOptionalFields { get; set; }
        /// <summary>
        /// A count of seconds that stays 0 when unset.
        /// </summary>
        public int ZTokenExpirationInSeconds { get; set; }
        public string HelpDocumentLink { get; set; }
    }

    public class GeolocationSettings : IGeolocationSettings
    {
        public string BingApiKey { get; set; }
        public string GoogleApiKey { get; set; }
    }

    public class HadsClientSettings : IHadsClientSettings
    {
        public string Endpoint { get; set; }
        public string ApiPath { get; set; }
        public string CopyEndpoint { get; set; }
        public string CopyApiPath { get; set; }
    }

    public class HcpClientSettings : IHcpClientSettings
    {
        public string PropertyApiPath { get; set; }
        public string SearchApiPath { get; set; }
        public string DefaultImageSizeCode { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Endpoint { get; set; }
        public string GeoSearchApiPath { get; set; }
    }

    public class UapiClientSettings : IUapiClientSettings
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string ElsavanTargetBranch { get; set; }
        public string ApolloTargetBranch { get; set; }
        public string Endpoint { get; set; }
        public string WorldSpanTargetBranch { get; set; }
    }

    public class NotificationMessage : INotificationMessage
    {
        public string Message { get; set; }
        /// <summary>
        /// FromVersion and ToVersion are System.Version values, so they compare component by
        /// component: 1.10 ranks above 1.9, although the string "1.10" sorts below "1.9".
        /// </summary>
        public Version FromVersion { get; set; }
        public Version ToVersion { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// An unset CreationDate or ExpirationDate holds DateTime.MinValue, which compares as
        /// earlier than any real date.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        public NotificationType NotificationType { get; set; }
    }
}
