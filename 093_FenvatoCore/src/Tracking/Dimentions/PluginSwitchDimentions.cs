/*
 * Holds the new plugin state, how the switch was made, and the provider name for a plugin-switch
 * event.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class PluginSwitchDimentions : ICustomDimentions
    {
        public bool PluginEnabled { get; set; }

        public string PluginSwitchMethod { get; set; }

        public string GdsProvider { get; set; }
    }
}
