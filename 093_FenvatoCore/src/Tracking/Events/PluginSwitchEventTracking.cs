/*
 * Records a plugin being switched on or off. The new state and switch method are fixed at
 * construction, and GenerateTrackingObject adds the provider name to them in
 * PluginSwitchDimentions with no measurements. The stopwatch is started but not read here.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Fenvato.Core.Domain;
using Fenvato.Tracking.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class PluginSwitchEventTracking : IEventTracking
    {
        private bool pluginEnabled;
        private PluginSwitchMethod pluginSwitchMethod;

        public PluginSwitchEventTracking(bool pluginEnabled, PluginSwitchMethod pluginSwitchMethod)
        {
            WatchTimer = Stopwatch.StartNew();
            this.pluginEnabled = pluginEnabled;
            this.pluginSwitchMethod = pluginSwitchMethod;
        }

        public string EventName => "Plugin Switch Off/On";
        
        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // GdsProvider is ProviderType's enum ToString, so an unset property reports the text
            // for its zero value. The method text comes from ToDescriptionString, with surrounding
            // whitespace trimmed.
            var dimension = new PluginSwitchDimentions
            {
                GdsProvider = ProviderType.ToString(),
                PluginEnabled = pluginEnabled,
                PluginSwitchMethod = pluginSwitchMethod.ToDescriptionString(useOriginalCase: true).Trim()
            };

            return new DynamicTelemetryData(dimension, null);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Returns null; no list form.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
