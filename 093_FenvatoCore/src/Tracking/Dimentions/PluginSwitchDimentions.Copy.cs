using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for PluginSwitch dimentions
    /// </summary>
    public class PluginSwitchDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets GdsProvider
        /// </summary>
        public string GdsProvider { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether PluginEnabled
        /// </summary>
        public bool PluginEnabled { get; set; }

        /// <summary>
        /// Gets or sets PluginSwitchMethod
        /// </summary>
        public string PluginSwitchMethod { get; set; }
    }
}
