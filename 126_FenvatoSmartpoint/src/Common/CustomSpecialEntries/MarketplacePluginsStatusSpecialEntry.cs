/*
 * Shows a summary of the plugin records PluginHelper reports: counts by license state, then a
 * detailed block for each plugin. The blocks are split into plugins Smartpoint loads itself and
 * the rest. When Marketplace is disabled, a note about where the status comes from is printed
 * first. Every count queries PluginHelper afresh. DisplayAllPluginsInfo writes six lines plus a
 * blank line per plugin into the shared builder, and the text is then shown in the constructor's
 * terminal control.
 */
using System;
using System.Text;
using System.Linq;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class MarketplacePluginsStatusSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;

        public MarketplacePluginsStatusSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("*** Marketplace Plugins Summary ***");

            if (!PluginHelper.Instance.IsMarketPlaceEnabled)
            {
                sb.AppendLine("Marketplace is turned off - status is from Smartpoint.exe.config & Registry entry for plugin settings only!");
                sb.AppendLine("");
            }
            // The first count takes every record and the second only those PluginHelper returns as
            // licensed; the permanent-license count filters that second set further.
            sb.AppendLine("Plugins available (ignoring license status): " + PluginHelper.Instance.GetAllPlugins().Count());
            sb.AppendLine("Plugins available (w/ license status): " + PluginHelper.Instance.GetLicensedPlugins().Count());
            sb.AppendLine("Licensed (w/ permanent license): " + PluginHelper.Instance.GetLicensedPlugins().Where(p => p.IsPermanentLicense).Count());
            sb.AppendLine("Licensed (SIC - subscription ended but still useable): " + PluginHelper.Instance.GetLicensedPluginsWithNoPermanentLicense().Count());
            sb.AppendLine("Tempered: " + PluginHelper.Instance.GetTemperedPlugins().Count());
            // A record counts here whenever HasValidData is false, whatever its certificate
            // status.
            sb.AppendLine("License has invalid data: " + PluginHelper.Instance.GetAllPlugins().Where(p => !p.HasValidData).Count());
            sb.AppendLine("Loaded by Smartpoint: " + PluginHelper.Instance.GetAllPlugins().Where(p => p.LoadedBySmartpoint).Count());

            // Custom plugins info
            sb.AppendLine();
            sb.AppendLine("  *** SMARTPOINT CUSTOM (OLD-STYLE) PLUGINS ***");
            sb.AppendLine("    * These plugins are NOT Marketplace enabled, but are loaded by Smartpoint. *");
            // LoadedBySmartpoint splits the records: true ones are listed here as custom plugins
            // and false ones under the Marketplace heading below, so a record appears in one
            // section or the other.
            DisplayAllPluginsInfo(sb, PluginHelper.Instance.GetAllPlugins().Where(p => p.LoadedBySmartpoint));


            // Marketplace plugins info
            sb.AppendLine();
            sb.AppendLine("*** MARKETPLACE (NEW-STYLE) PLUGINS ***");
            DisplayAllPluginsInfo(sb, PluginHelper.Instance.GetAllPlugins().Where(p => !p.LoadedBySmartpoint));

            UIHelper.Instance.ShowMessageInTerminal(sb.ToString(), teControl, true);

            teControl.FormatTEControl();

            return true;
        }

        /// <summary>
        /// Prints each plugin's license Guid and name, certificate status, data validity, metadata,
        /// assembly location and load flag. An empty sequence adds nothing under its heading.
        /// </summary>
        private void DisplayAllPluginsInfo(StringBuilder output, System.Collections.Generic.IEnumerable<PluginInfo> plugins)
        {
            foreach (var p in plugins)
            {
                output.AppendLine(string.Format("*** Plugin Guid: {0}, Name: {1}", p.PluginLicense.Guid, p.PluginLicense.Name));
                output.AppendLine("Plugin Cert Status: " + p.CertStatus);
                output.AppendLine("Plugin Valid Data: " + p.HasValidData);
                output.AppendLine("Plugin Metadata: " + p.PluginLicense.Metadata);
                output.AppendLine("Plugin Assembly name & location: " + p.AssemblyFileLocation);
                output.AppendLine("Plugin Loaded by Smartpoint: " + p.LoadedBySmartpoint);
                output.AppendLine("");
            }
        }
    }
}
