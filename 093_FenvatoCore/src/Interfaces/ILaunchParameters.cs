/*
 * Startup settings: the terminal entry, a ProviderType for each capability so each source is
 * chosen separately, GdsProvider, the startup source and the rate display option.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface ILaunchParameters
    {
        string TerminalEntry { get; set; }
        ProviderType SearchProviderType { get; set; }
        ProviderType HotelDetailsProviderType { get; set; }
        ProviderType RatesProviderType { get; set; }
        ProviderType RateRulesProviderType { get; set; }
        ProviderType BookingProviderType { get; set; }
        ProviderType ReferencesProviderType { get; set; }
        ProviderType SearchParametersProviderType { get; set; }
        ProviderType GeoSearchProviderType { get; set; }
        ProviderType HotelAdvertisementDetailsProviderType { get; set; }
        ProviderType LoyaltyDataProviderType { get; set; }
        ProviderType UserSettingsProviderType { get; set; }
        string GdsProvider { get; set; }
        /// <summary>
        /// Timeout in milliseconds, so 2000 means two seconds.
        /// </summary>
        int FastRatesLoadingTimeoutMs { get; set; }
        ApplicationStartupSource StartupSource { get; set; }
        /// <summary>
        /// Read-only and nullable; null means no test provider mode rather than Save.
        /// </summary>
        TestProviderMode? TestProviderMode { get; }
        bool ShowAverageDailyRates { get; set; }
    }
}
