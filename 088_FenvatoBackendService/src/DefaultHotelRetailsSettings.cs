using System.Collections.Generic;
using Fenvato.BackendService.Models;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService
{
    /// <summary>
    /// The settings used when neither the backend service nor the cache supplied any: no client
    /// is configured, and the general settings are empty.
    /// </summary>
    public static class DefaultHotelRetailsSettings
    {
        /// <summary>The help document link used when the service gives none.</summary>
        public static readonly string HelpDocumentLink = Properties.Settings.Default.HelpDocumentLink;

        public static IHotelRetailSettings Instance { get; } = new HotelRetailSettings
        {
            GeneralApplicationSettings = new GeneralApplicationSettings
            {
                TrpileAClubPseudoCityCodes = new List<string>(),
                CrypticCommandMap = new List<KeyValuePair<int, int>>(),
                BrandsRequireCorporateDiscountWhenRacSet = new List<string>(),
                BrandsRequireCorporateDiscountWhenRacSetWorldspan = new List<string>(),
                HelpDocumentLink = HelpDocumentLink
            },
            Environment = EnvironmentConfiguration.Development
        };
    }
}
