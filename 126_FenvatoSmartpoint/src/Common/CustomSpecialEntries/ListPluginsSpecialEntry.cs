/*
 * Builds a plain-text report of the loaded plugins and any old plugin references, writes it to
 * debug output and shows it in the terminal control given to the constructor. For each plugin in
 * CoreHelper's list it prints the file version, creation time and size. It reads the file at the
 * stored assembly name when that file exists, and otherwise searches the plugin locations for a
 * file of the same name. A plugin found that way has its assembly loaded to read its
 * SmartPointPluginAttribute, whose Guid is used to look up Marketplace license details through
 * PluginHelper. Old references are listed afterwards with their own numbering.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class ListPluginsSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Terminal control that receives the report; it is reformatted after the text is shown.
        /// </summary>
        private TEControl teControl;

        public ListPluginsSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine("*** Loaded Plugins ***");
            // An empty list still gets the header and this line, and the loop below then adds
            // nothing.
            if (CoreHelper.Instance.Plugins.Count == 0)
            {
                sb.AppendLine("No plugins were loaded.");
            }

            // Zero-based number printed before each entry. It advances for every plugin, even
            // those for which no line is written, so the printed numbers can skip.
            int count = 0;
            foreach (HostPlugin p in CoreHelper.Instance.Plugins)
            {
                // AssemblyName may be a full path or a bare name. FileInfo resolves a bare name
                // against the current directory, so Exists tells whether that exact path holds the
                // file.
                FileInfo fi = new FileInfo(p.AssemblyName);

                if (fi.Exists == true)
                {
                    var fileVersionInfo = FileVersionInfo.GetVersionInfo(p.AssemblyName);
                    sb.AppendLine(string.Format("{0}) {1} Version: {2} Created: {3} Size: {4}", count.ToString(CultureInfo.InvariantCulture), p.AssemblyName, fileVersionInfo.FileVersion, fi.CreationTime.ToString("dd-MMM-yyyy hh:mm", CultureInfo.InvariantCulture), fi.Length.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    var locations = CoreHelper.Instance.GetPluginLocations();
                    // SingleOrDefault gives null when no location holds a file of that name, and
                    // throws if more than one location does.
                    string location = locations.SingleOrDefault(p1 => File.Exists(Path.Combine(p1, fi.Name)));

                    if (location != null)
                    {
                        // The assembly is loaded to find the first public class deriving from
                        // HostPlugin and read its plugin attribute; the Guid in that attribute
                        // keys the license lookup below.
                        Assembly assembly = Assembly.LoadFrom(Path.Combine(location, fi.Name));
                        Type hostPluginType = assembly.GetTypes().FirstOrDefault(ct => ct.IsClass && ct.IsPublic && ct.IsSubclassOf(typeof (HostPlugin)));
                        var attr = hostPluginType.GetCustomAttributes(typeof (SmartPointPluginAttribute), true).OfType<SmartPointPluginAttribute>().FirstOrDefault();

                        // A plugin whose class lacks the attribute gets no line at all.
                        if (attr != null)
                        {
                            // The plugin's AssemblyName is overwritten with the bare file name, so
                            // any later reader of it sees the name without a directory.
                            p.AssemblyName = fi.Name;
                            var pluginFi = new FileInfo(Path.Combine(location, fi.Name));
                            var pluginFileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(location, fi.Name));

                            var installedPluginVersion = PluginHelper.Instance.GetPluginInfo(attr.Guid);

                            // Stays empty when Marketplace is off or no license info exists for
                            // the Guid, which leaves the last placeholder of the output line
                            // blank.
                            var marketplaceInfo = string.Empty;

                            if (PluginHelper.Instance.IsMarketPlaceEnabled && installedPluginVersion != null)
                            {
                                // Tech-mode licenses print no expiration date, only the
                                // certificate status and whether the plugin is enabled.
                                if (installedPluginVersion.PluginLicense.Mode != Fenvato.Marketplace.Common.LicenseMode.Tech)
                                {
                                    marketplaceInfo = string.Format("{0}, (License Status: {1} and Plugin is {2})",
                                                                    string.Format("License:{0}",
                                                                                  string.Format("Expires {0}",
                                                                                                installedPluginVersion.
                                                                                                    PluginLicense.
                                                                                                    ExpirationDate.
                                                                                                    ToString("dd-MMM-yyyy hh:mm",
                                                                                                             CultureInfo.
                                                                                                                 InvariantCulture))),
                                                                    installedPluginVersion.CertStatus,
                                                                    p.IsEnabled);
                                }
                                else
                                {
                                    marketplaceInfo = string.Format("(License Status: {0} and Plugin is {1})",
                                                                    installedPluginVersion.CertStatus, 
                                                                    p.IsEnabled);
                                }
                            }

                            sb.AppendLine(string.Format("{0}) {1} Version: {2} Created: {3} Size: {4} {5}", count.ToString(CultureInfo.InvariantCulture), p.AssemblyName, 
                                pluginFileVersionInfo.FileVersion, pluginFi.CreationTime.ToString("dd-MMM-yyyy hh:mm", CultureInfo.InvariantCulture), pluginFi.Length.ToString(CultureInfo.InvariantCulture),
                                PluginHelper.Instance.IsMarketPlaceEnabled && installedPluginVersion != null ? marketplaceInfo : string.Empty));

                        }
                    }   
                }

                count++;
            }

            // The old-reference section appears only when that list has entries, and its numbering
            // restarts at zero.
            if (CoreHelper.Instance.OldPluginReferences.Any())
            {
                sb.AppendLine("*** Old Plugin References ***");

                count = 0;
                foreach (string oldRef in CoreHelper.Instance.OldPluginReferences)
                {
                    var oldFi = new FileInfo(oldRef);
                    if (oldFi.Exists == true)
                    {
                        sb.AppendLine(string.Format("{0}) {1} - Created: {2} Size: {3}", 
                            count.ToString(CultureInfo.InvariantCulture), oldFi.Name,
                            oldFi.CreationTime.ToString("dd-MMM-yyyy hh:mm", CultureInfo.InvariantCulture), oldFi.Length.ToString(CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        // Takes the part after the last backslash. For a value with no backslash,
                        // LastIndexOf returns -1, so the start index is 0 and the whole string is
                        // shown.
                        string fileName = oldRef.Substring(oldRef.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                        sb.AppendLine(string.Format("{0}) {1} Info not available - File doesn't exist.", count.ToString(CultureInfo.InvariantCulture), fileName));
                    }

                    count++;
                }
            }

            // The debug copy is written before the trailing empty line is added, so only the
            // terminal text ends with it.
            CoreHelper.Instance.DebugWrite(sb.ToString());

            sb.AppendLine("");
            UIHelper.Instance.ShowMessageInTerminal(sb.ToString(), teControl, true);
            teControl.FormatTEControl();

            // Always returns true; anything that fails above propagates as an exception rather
            // than a false result.
            return true;
        }
    }
}
