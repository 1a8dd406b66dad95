/*
 * Stands in for the host's launch parameters service and is also its own parameters object. The
 * constructor sets only GdsProvider. The provider types, timeout, startup source and other values
 * keep their defaults unless a test assigns them. Initialize raises LaunchParametersInitialized,
 * so a client that subscribes before the call gets the same signal the host would send. The search
 * launch point is stored by SetCurrentSearchLaunchPoint and cleared to its default by
 * ResetCurrentSearchLaunchPoint.
 */
using System;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Tests.HotelRetailClients
{
    /// <summary>
    /// The launch parameters the host hands to the hotel retail screens; only the GDS matters to
    /// the clients.
    /// </summary>
    internal sealed class Launch : ILaunchParametersService, ILaunchParameters
    {
        public Launch(string gdsProvider) => GdsProvider = gdsProvider;

        public event EventHandler LaunchParametersInitialized;

        public ILaunchParameters LaunchParameters
        {
            get => this;
            // Assignments are dropped, so the service always returns this same instance as its
            // parameters.
            set { }
        }

        public SearchLaunchPoint SearchLaunchPoint { get; private set; }

        /// <summary>
        /// Only this setter and ResetCurrentSearchLaunchPoint change SearchLaunchPoint; it starts
        /// at the enum default.
        /// </summary>
        public void SetCurrentSearchLaunchPoint(SearchLaunchPoint searchLaunchPoint) => SearchLaunchPoint = searchLaunchPoint;

        public void SetCurrentSearchLaunchPointFromSearchType(SearchTypes searchType)
        {
        }

        public void ResetCurrentSearchLaunchPoint() => SearchLaunchPoint = default(SearchLaunchPoint);

        /// <summary>Raises the event the host raises once the parameters are set.</summary>
        public void Initialize() => LaunchParametersInitialized?.Invoke(this, EventArgs.Empty);

        public string TerminalEntry { get; set; }
        public ProviderType SearchProviderType { get; set; }
        public ProviderType HotelDetailsProviderType { get; set; }
        public ProviderType RatesProviderType { get; set; }
        public ProviderType RateRulesProviderType { get; set; }
        public ProviderType BookingProviderType { get; set; }
        public ProviderType ReferencesProviderType { get; set; }
        public ProviderType SearchParametersProviderType { get; set; }
        public ProviderType GeoSearchProviderType { get; set; }
        public ProviderType HotelAdvertisementDetailsProviderType { get; set; }
        public ProviderType LoyaltyDataProviderType { get; set; }
        public ProviderType UserSettingsProviderType { get; set; }
        public string GdsProvider { get; set; }
        /// <summary>
        /// Stays 0 unless a test sets it, because the constructor assigns only the GDS.
        /// </summary>
        public int FastRatesLoadingTimeoutMs { get; set; }
        public ApplicationStartupSource StartupSource { get; set; }
        /// <summary>
        /// Nullable, so it stays null and reports no test provider mode unless a test assigns one.
        /// </summary>
        public TestProviderMode? TestProviderMode { get; set; }
        public bool ShowAverageDailyRates { get; set; }
    }
}
