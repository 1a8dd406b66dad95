/*
 * Reports every plugin record that PluginHelper returns, grouped by license Guid, in the terminal
 * control given to the constructor. Execute writes the header and groups the records.
 * DisplayLicensesForGuid then writes one block per group into the shared StringBuilder. Finally
 * the text is shown and the control is reformatted.
 */
using System;
using System.Text;
using System.Linq;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class MarketplaceLicensesStatusSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;

        public MarketplaceLicensesStatusSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("*** Marketplace Licensed Plugins ***");
            sb.AppendLine("Licenses are grouped by plugin GUID.");
            sb.AppendLine();

            // Begin by grouping the plugins that Marketplace has returned according to GUID
            var pluginsByGuid = PluginHelper.Instance.GetAllPlugins().GroupBy(p => p.PluginLicense.Guid);

            // Iterate over each group
            foreach (var guidlicenses in pluginsByGuid)
            {
                DisplayLicensesForGuid(guidlicenses, sb);
            }

            UIHelper.Instance.ShowMessageInTerminal(sb.ToString(), teControl, true);

            teControl.FormatTEControl();

            return true;
        }

        /// <summary>
        /// Writes the group header, with the Guid in braces format and the number of entries, then
        /// one block per entry. For example, a Guid with three entries prints License Reference #1
        /// to #3 before the blocks, while a single entry prints no reference line. Data validity
        /// appears only for Certified entries. Loaded plugins show their DLL location, and the
        /// others show their license metadata.
        /// </summary>
        private void DisplayLicensesForGuid(IGrouping<Guid, PluginInfo> guidlicenses, StringBuilder output)
        {
            int licCount = guidlicenses.Count();

            output.AppendLine(
                    string.Format("*** Licenses for GUID {0} ",
                            guidlicenses.Key.ToString("b")) +
                    string.Format(" ({0} references found)***", licCount)
                  );

            int count = 1;
            foreach (var plugin in guidlicenses)
            {
                if (licCount > 1)
                {
                    output.AppendLine("*** License Reference #" + count);
                }
                output.AppendLine("Info driving this LicenseStatus: " + plugin.LicenseSource);
                output.AppendLine("LicenseStatus: " + plugin.CertStatus);
                output.AppendLine("LicenseMode: " + plugin.PluginLicense.Mode);

                if (plugin.CertStatus == PluginInfo.PluginCertStatus.Certified)
                {
                    output.AppendLine("PluginValidData: " + plugin.HasValidData);
                }

                output.AppendLine("PluginLoadedBySmartpoint: " + plugin.LoadedBySmartpoint);

                if (plugin.LoadedBySmartpoint)
                {
                    output.AppendLine("PluginDll: " + plugin.AssemblyFileLocation);
                }
                else
                {
                    output.AppendLine("PluginLicense.Metadata: " + plugin.PluginLicense.Metadata);
                }

                count += 1;
            }

            output.AppendLine("********************************************************************************");
        }
    }
}
