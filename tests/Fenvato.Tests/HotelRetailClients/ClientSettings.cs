/*
 * Builds a settings manager for tests from a ready HotelRetailSettings object. A backend stub
 * hands that object back from LoadSettings, and an environment stub reports the chosen
 * environment. Load then initialises the manager and waits for it to expose the settings, so
 * callers get the manager in the state the program reaches after loading.
 */
using System.Threading;
using System.Xml;
using Fenvato.BackendService.Models;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.HotelRetail.Logging;

namespace Fenvato.Tests.HotelRetailClients
{
    /// <summary>
    /// Settings for the hotel retail clients, loaded the way the program loads them: through the
    /// settings manager from what the backend service hands back.
    /// </summary>
    internal static class ClientSettings
    {
        private sealed class Backend : IBackendService
        {
            private readonly IHotelRetailSettings settings;

            public Backend(IHotelRetailSettings settings) => this.settings = settings;

            public IHotelRetailSettings LoadSettings() => settings;

            /// <summary>
            /// No loyalty document is served, so the manager gets null whenever it asks for loyalty
            /// data.
            /// </summary>
            public XmlDocument LoadLoyaltyData() => null;
        }

        private sealed class Environment : ISmartpointEnvironmentInfo
        {
            public Environment(SmartpointEnvironmentType type) => SmartpointEnvironment = type;

            public SmartpointEnvironmentType SmartpointEnvironment { get; }
        }

        public static ISettingsManager Load(HotelRetailSettings settings, SmartpointEnvironmentType environment = SmartpointEnvironmentType.Prod)
        {
            var manager = new SettingsManager(new Backend(settings), new LoggingService(), new Environment(environment));
            manager.Init();
            // Polls HotelRetailSettings for at most 10 seconds. The boolean result of the wait is
            // discarded, so after a timeout the manager is returned as it stands.
            SpinWait.SpinUntil(() => manager.HotelRetailSettings != null, 10000);
            return manager;
        }
    }
}
