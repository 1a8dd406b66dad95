/*
 * Builds one telemetry record describing the host machine. It records the GDS provider, the
 * executing assembly's version and folder, the OS name, the highest .NET Framework version, the
 * Smartpoint version and install path, the user name, and environment variable names. Registry
 * lookups go through RegistryHklmGetString, which turns a missing key or a read error into an
 * empty string. Any other exception during collection replaces the whole record with one holding
 * only the exception text. The stopwatch starts at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using System.IO;
using System.Text;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Tracking.Dimentions;

namespace Fenvato.Core.Tracking.Events
{
    /// <summary>
    /// Class for sending System info event to ai
    /// </summary>
    public class SystemInfoEventTracking : IEventTracking
    {
        /// <summary>
        /// Sent as GdsProviderType and also decides whether the Smartpoint registry values are read
        /// at all.
        /// </summary>
        private readonly string gdsProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInfoEventTracking"/> class.
        /// </summary>
        public SystemInfoEventTracking(string gdsProvider)
        {
            this.gdsProvider = gdsProvider;
            this.WatchTimer = Stopwatch.StartNew();
        }

        /// <summary>
        /// Gets event name
        /// </summary>
        public string EventName => "System Information";

        /// <summary>
        /// Gets watch timer
        /// </summary>
        public Stopwatch WatchTimer { get; }

        /// <summary>
        /// Gets or sets search parameters
        /// </summary>
        public ISearchParameters SearchParameters { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether is 1P provider or SmActive
        /// </summary>
        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            // Version and location come from the assembly containing this class, not from the host
            // process.
            var assembly = Assembly.GetExecutingAssembly();
            SystemInfoDimentions dimentions;

            // A single try covers every field, so one failing lookup discards all the others.
            try
            {
                dimentions = new SystemInfoDimentions
                {
                    GdsProviderType = this.gdsProvider,
                    HotelRetailVersion = assembly.GetName().Version.ToString(),
                    OperatingSystem = GetOsFullName(),
                    DotNetFrameworkVersion = GetHighestInstalledDotNetVersion(),
                    SmartpointVersion = GetSmartpointRegistryVar(gdsProvider, "Version"),
                    HotelRetailInstallationPath = Path.GetDirectoryName(assembly.Location),
                    SmartpointInstallationPath = GetSmartpointRegistryVar(gdsProvider, "InstallDir"),
                    UserLoginName = Environment.UserName,
                    EnvironmentVariables = GetEnvironmentVariables(),
                };
            }
            catch (Exception e)
            {
                // Fallback record: every field except the error message stays null.
                dimentions = new SystemInfoDimentions
                {
                    GettingSystemInfoErrorMessage = e.ToString(),
                };
            }

            return new DynamicTelemetryData(dimentions);
        }

        /// <summary>
        /// No multi-record form exists for this event.
        /// </summary>
        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        /// <summary>
        /// Restart watch timer
        /// </summary>
        public void Restart()
        {
            this.WatchTimer.Restart();
        }

        /// <summary>
        /// Joins every variable name as "name;" followed by two spaces, e.g. "PATH;  TEMP;  ".
        /// The order follows the dictionary's enumeration order and is not sorted.
        /// </summary>
        private static string GetEnvironmentVariables()
        {
            System.Collections.IDictionary environmentVariables = Environment.GetEnvironmentVariables();

            StringBuilder sb = new StringBuilder(256);

            foreach (System.Collections.DictionaryEntry de in environmentVariables)
            {
                sb.AppendFormat("{0};  ", de.Key);
            }

            return sb.ToString();
        }

        private static string GetSmartpointRegistryVar(string gdsProvider, string varName)
        {
            // For "1P" a fixed placeholder is returned without touching the registry.
            if (gdsProvider == "1P")
                return "<not applicable>";

            return RegistryHklmGetString("SOFTWARE\\Fenvato\\Smartpoint", varName);
        }

        private static string GetOsFullName()
        {
            var productName = RegistryHklmGetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
            var csdVersion = RegistryHklmGetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CSDVersion");

            if (!string.IsNullOrEmpty(productName))
            {
                // Example: productName "Windows 10 Pro", empty CSDVersion, 64-bit OS gives
                // "Microsoft Windows 10 Pro(x64) (" + OSVersion.VersionString + ")"; note there is
                // no space before "(x64)", and "Microsoft " is prefixed only when the name lacks
                // it.
                return (productName.StartsWith("Microsoft") ? string.Empty : "Microsoft ") +
                       productName +
                       (!string.IsNullOrEmpty(csdVersion) ? " " + csdVersion : string.Empty) +
                       (Environment.Is64BitOperatingSystem ? "(x64)" : "(x86)") +
                       string.Format(" ({0})", Environment.OSVersion.VersionString);
            }

            return string.Empty;
        }

        private static string RegistryHklmGetString(string path, string value)
        {
            try
            {
                using (var rk = Registry.LocalMachine.OpenSubKey(path))
                {
                    // A missing key yields an empty string. A missing value yields null, because
                    // GetValue returns null. A non-string value fails the cast and lands in the
                    // catch below.
                    return (rk == null) ? string.Empty : (string)rk.GetValue(value);
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        private static string GetHighestInstalledDotNetVersion()
        {
            var output = new List<Version>();

            // First tries the Release value under v4\Full in the 32-bit registry view.
            using (var ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // The cast expects a DWORD; any other value type throws, which the caller's
                    // catch turns into the error-only record.
                    var releaseKey = (int)ndpKey.GetValue("Release");

                    // Thresholds are tested from highest to lowest, so the first hit is the
                    // version reported. Example: a release of 394802 fails the 460798 test and
                    // passes the next one, giving "4.6.2".
                    if (releaseKey >= 460798)
                    {
                        output.Add(new Version("4.7"));
                    }
                    else if (releaseKey >= 394802)
                    {
                        output.Add(new Version("4.6.2"));
                    }
                    else if (releaseKey >= 394254)
                    {
                        output.Add(new Version("4.6.1"));
                    }
                    else if (releaseKey >= 393295)
                    {
                        output.Add(new Version("4.6"));
                    }
                    else if (releaseKey >= 379893)
                    {
                        output.Add(new Version("4.5.2"));
                    }
                    else if (releaseKey >= 378675)
                    {
                        output.Add(new Version("4.5.1"));
                    }
                    else if (releaseKey >= 378389)
                    {
                        output.Add(new Version("4.5"));
                    }
                }
            }

            // At most one version was added above, so it is returned directly. A Release below
            // 378389, or no Release value, falls through to the subkey scan.
            if (output.Count > 0)
            {
                return output[0].ToString();
            }

            // The fallback opens HKLM through OpenRemoteBaseKey with an empty machine name, which
            // targets the local machine, and scans the NDP subkeys.
            using (var ndpKey = RegistryKey.OpenRemoteBaseKey(
                RegistryHive.LocalMachine,
                string.Empty).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
            {
                foreach (var versionKeyName in ndpKey.GetSubKeyNames())
                {
                    // Only key names beginning with "v4" are considered. Their subkeys are
                    // examined only when the v4 key has no Version value of its own, and each
                    // subkey is added when its Install value is "1".
                    if (versionKeyName.StartsWith("v4"))
                    {
                        var versionKey = ndpKey.OpenSubKey(versionKeyName);
                        var name = (string)versionKey.GetValue("Version", string.Empty);
                        var install = versionKey.GetValue("Install", string.Empty).ToString();

                        if (string.IsNullOrEmpty(name))
                        {
                            foreach (var subKeyName in versionKey.GetSubKeyNames())
                            {
                                var subKey = versionKey.OpenSubKey(subKeyName);
                                name = (string)subKey.GetValue("Version", string.Empty);
                                if (subKey.GetValue("Install", string.Empty).ToString() == "1")
                                {
                                    output.Add(Version.Parse(name));
                                }
                            }
                        }
                    }
                }
            }

            // Version sorts component by component, so the last element is the highest; for
            // example, 4.0 and 4.5.1 yield "4.5.1". An empty list gives an empty string.
            output.Sort();

            return output.LastOrDefault()?.ToString() ?? string.Empty;
        }
    }
}
