namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    using Fenvato.GallaDor.Data.Interfaces;
    using Fenvato.Smartpoint.Enterprise.Properties;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;

    using global::GallaDor.Environment;

    using Newtonsoft.Json;

    /// <summary>
    /// What the agency (tenant) of the current terminal is authorized for. The products'
    /// activation tokens are kept in the program's general storage under the pseudo city (four
    /// characters, zero-padded, upper case) followed by the product's token key (as the smart fee
    /// token is read); a product whose token is missing is not authorized. The tenant's own
    /// switches are read from the tenant of the enterprise data.
    /// </summary>
    public class TenantHelper
    {
        private static readonly TenantHelper TenantHelperInstance = new TenantHelper();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static TenantHelper Instance => TenantHelperInstance;

        /// <summary>
        /// Gets or sets the repository of the enterprise data's current tenant (handed over when the
        /// PNR Assist container is built); while none is set, no tenant switch is on.
        /// </summary>
        public ITenantRepository TenantRepository { get; set; }

        /// <summary>
        /// The activation token of the non-host rail content for the current pseudo city; null when none.
        /// </summary>
        public string RetrieveNonHostContentRailActivationToken()
        {
            return RetrieveToken(NonLocalizableResources.NONHOSTCONTENTRAIL_TOKEN_KEY, null);
        }

        /// <summary>
        /// The activation token of the non-host air content for the current pseudo city; null when none.
        /// </summary>
        public string RetrieveNonHostContentAirActivationToken()
        {
            return RetrieveToken(NonLocalizableResources.NONHOSTCONTENTAIR_TOKEN_KEY, null);
        }

        /// <summary>
        /// A new JSON web token for the non-host rail services, issued by the token service (the
        /// "JWTEndpoint" endpoint) for the rail activation token; empty when there is no activation
        /// token or the service gives none.
        /// </summary>
        public string RetrieveNewNonHostContentRailJsonWebToken()
        {
            var activationToken = this.RetrieveNonHostContentRailActivationToken();
            var endpoints = EnvironmentHelper.Instance.Endpoints;
            if (string.IsNullOrEmpty(activationToken) || endpoints == null || !endpoints.TryGetValue("JWTEndpoint", out string endpoint))
            {
                return string.Empty;
            }

            using (var client = new WebClient())
            {
                client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                var request = JsonConvert.SerializeObject(new Dictionary<string, string> { { "Key", activationToken } });
                return JsonConvert.DeserializeObject<string>(client.UploadString(endpoint + "/GetServiceToken", request)) ?? string.Empty;
            }
        }

        /// <summary>
        /// Whether the non-host rail content is authorized for the current pseudo city.
        /// </summary>
        public bool IsNonHostContentRailAuthorized()
        {
            return !string.IsNullOrEmpty(this.RetrieveNonHostContentRailActivationToken());
        }

        /// <summary>
        /// Whether the policy product is authorized for the current pseudo city.
        /// </summary>
        public bool IsPolicyAuthorized()
        {
            return !string.IsNullOrEmpty(RetrieveToken(NonLocalizableResources.POLICY_TOKEN_KEY, null));
        }

        /// <summary>
        /// Whether the trip quotes product is authorized for the current pseudo city.
        /// </summary>
        public bool IsTripQuotesAuthorized()
        {
            return !string.IsNullOrEmpty(RetrieveToken(NonLocalizableResources.TRIPQUOTES_TOKEN_KEY, null));
        }

        /// <summary>
        /// Whether the PNR builder is authorized for <paramref name="pcc"/> (the current pseudo city when null).
        /// </summary>
        public bool IsPnrBuilderAuthorized(string pcc)
        {
            return !string.IsNullOrEmpty(RetrieveToken(NonLocalizableResources.PNRBUILDER_TOKEN_KEY, pcc));
        }

        /// <summary>
        /// Whether the current tenant has the automatic ZFS entry enabled.
        /// </summary>
        public bool IsAutomaticZfsEnabled()
        {
            var tenant = this.TenantRepository?.GetCurrentTenant();
            return tenant != null && tenant.IsAutomaticZfsEnabled;
        }

        private static string RetrieveToken(string tokenKey, string pcc)
        {
            return CoreHelper.Instance.GetObjectFromGeneralStorage(StorageKey(tokenKey, pcc)) as string;
        }

        private static string StorageKey(string key, string pcc)
        {
            if (pcc == null)
            {
                var terminal = UIHelper.Instance.CurrentTEControl;
                pcc = terminal != null && terminal.Connection != null ? terminal.Connection.HostUserSettings.CurrentPcc : string.Empty;
            }

            return (pcc ?? string.Empty).PadLeft(4, '0').ToUpperInvariant() + key;
        }
    }
}
