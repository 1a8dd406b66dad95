using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Turns all plug-ins off (their commands and terminal handlers are skipped) and on again,
    /// for every terminal; used where a host mode does not support them.
    /// </summary>
    public sealed class PluginDisablerHelper
    {
        private static readonly PluginDisablerHelper instance = new PluginDisablerHelper();

        private PluginDisablerHelper()
        {
        }

        public static PluginDisablerHelper Instance
        {
            get { return instance; }
        }

        /// <summary>Whether the plug-ins are turned off.</summary>
        public bool PluginsAreOff { get; private set; }

        /// <summary>Raised when the plug-ins are turned off or on.</summary>
        public event EventHandler PluginsStateChanged;

        public void TurnOffPlugins()
        {
            this.SetPlugins(false);
        }

        public void TurnOnPlugins()
        {
            this.SetPlugins(true);
        }

        private void SetPlugins(bool enabled)
        {
            foreach (HostPlugin plugin in CoreHelper.Instance.Plugins.OfType<HostPlugin>())
            {
                if (enabled)
                {
                    CoreHelper.Instance.EnablePlugin(plugin);
                }
                else
                {
                    CoreHelper.Instance.DisablePlugin(plugin);
                }
            }

            this.PluginsAreOff = !enabled;
            this.PluginsStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Fenvato.Smartpoint.Controls
{
    using Fenvato.Smartpoint.Helpers;

    /// <summary>
    /// Header notice that the plug-ins are turned off (PluginDisablerHelper); hidden while they run.
    /// </summary>
    public class PluginDisablerControl : UserControl
    {
        public PluginDisablerControl()
        {
            this.Content = new TextBlock { Text = "PLUGINS OFF" };
            this.Refresh();
            PluginDisablerHelper.Instance.PluginsStateChanged += (s, e) => this.Dispatcher.Invoke(new Action(this.Refresh));
        }

        private void Refresh()
        {
            this.Visibility = PluginDisablerHelper.Instance.PluginsAreOff ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
    }
}
