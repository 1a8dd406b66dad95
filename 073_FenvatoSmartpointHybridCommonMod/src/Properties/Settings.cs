// The module's settings, in the form the settings designer writes: the ones the agent changes
// (environment, addresses, browser mode, zoom) are saved per user, the others are fixed. The web
// application's addresses (one per environment) point at this machine until a site's configuration
// sets them.
namespace Fenvato.Smartpoint.HybridCommonModule.Properties
{
    using System.Configuration;

    /// <summary>
    /// Every property reads and writes the base class indexer under a string key that must equal
    /// the property name exactly, casing included (e.g. "PNRefDataUrl", "SBXRefDataUrl"); renaming
    /// a property without its key breaks the lookup. Each default is a string that the settings
    /// system converts to the property's type, e.g. "False" to bool and "1" to double.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the instance for thread-safe access and returns it, so the cast
        /// yields the single shared instance behind Default.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Always the same instance, so a value changed through it is seen by every caller in the
        /// process.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The current address pair defaults to the same values as PnUrl and PNRefDataUrl, matching
        /// the default Environment of "PN"; every pair below follows that shape, the reference-data
        /// address being the main one plus "refdata/".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("http://127.0.0.1/pn/")]
        public string Url { get { return (string)this["Url"]; } set { this["Url"] = value; } }

        [UserScopedSetting, DefaultSettingValue("http://127.0.0.1/pn/refdata/")]
        public string RefDataUrl { get { return (string)this["RefDataUrl"]; } set { this["RefDataUrl"] = value; } }

        /// <summary>
        /// A user-scoped value, so a changed environment stays with the agent once the settings are
        /// saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("PN")]
        public string Environment { get { return (string)this["Environment"]; } set { this["Environment"] = value; } }

        /// <summary>
        /// Off unless the agent turns it on.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EmbedBrowser { get { return (bool)this["EmbedBrowser"]; } set { this["EmbedBrowser"] = value; } }

        /// <summary>
        /// These three flags all start off and are stored per user, each separately.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EnvStatus { get { return (bool)this["EnvStatus"]; } set { this["EnvStatus"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UatStatus { get { return (bool)this["UatStatus"]; } set { this["UatStatus"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EnvInternalStatus { get { return (bool)this["EnvInternalStatus"]; } set { this["EnvInternalStatus"] = value; } }

        /// <summary>
        /// Stored per user as a double; 1 is the same starting value as the fixed ZoomLevel below.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public double BrowserZoomLevel { get { return (double)this["BrowserZoomLevel"]; } set { this["BrowserZoomLevel"] = value; } }

        /// <summary>
        /// Starts false, like the flag below, until something sets it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool BrowserZoomLevelAvailable { get { return (bool)this["BrowserZoomLevelAvailable"]; } set { this["BrowserZoomLevelAvailable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsZoomFactorSaved { get { return (bool)this["IsZoomFactorSaved"]; } set { this["IsZoomFactorSaved"] = value; } }

        /// <summary>
        /// The per-environment addresses are application-scoped and have only getters here; their
        /// values come from the application's configuration or these defaults.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/dv1/")]
        public string Dev1Url { get { return (string)this["Dev1Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/dv1/refdata/")]
        public string Dev1RefDataUrl { get { return (string)this["Dev1RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pf1/")]
        public string Perf1Url { get { return (string)this["Perf1Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pf1/refdata/")]
        public string Perf1RefDataUrl { get { return (string)this["Perf1RefDataUrl"]; } }

        /// <summary>
        /// Same values as the user-scoped Url and RefDataUrl defaults above.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pn/")]
        public string PnUrl { get { return (string)this["PnUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pn/refdata/")]
        public string PNRefDataUrl { get { return (string)this["PNRefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pp/")]
        public string PpUrl { get { return (string)this["PpUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pp/refdata/")]
        public string PpRefDataUrl { get { return (string)this["PpRefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pp2/")]
        public string Pp2Url { get { return (string)this["Pp2Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/pp2/refdata/")]
        public string Pp2RefDataUrl { get { return (string)this["Pp2RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/qa1/")]
        public string Qa1Url { get { return (string)this["Qa1Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/qa1/refdata/")]
        public string Qa1RefDataUrl { get { return (string)this["Qa1RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/sbx/")]
        public string SbxUrl { get { return (string)this["SbxUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/sbx/refdata/")]
        public string SBXRefDataUrl { get { return (string)this["SBXRefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx1/")]
        public string Texas1Url { get { return (string)this["Texas1Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx1/refdata/")]
        public string Texas1RefDataUrl { get { return (string)this["Texas1RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx2/")]
        public string Texas2Url { get { return (string)this["Texas2Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx2/refdata/")]
        public string Texas2RefDataUrl { get { return (string)this["Texas2RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx3/")]
        public string Texas3Url { get { return (string)this["Texas3Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx3/refdata/")]
        public string Texas3RefDataUrl { get { return (string)this["Texas3RefDataUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx4/")]
        public string Texas4Url { get { return (string)this["Texas4Url"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/tx4/refdata/")]
        public string Texas4RefDataUrl { get { return (string)this["Texas4RefDataUrl"]; } }

        /// <summary>
        /// The last environment pair; each pair differs from the others only in its path segment.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/uat/")]
        public string UatUrl { get { return (string)this["UatUrl"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1/uat/refdata/")]
        public string UatRefDataUrl { get { return (string)this["UatRefDataUrl"]; } }

        /// <summary>
        /// Fixed terminal entries, held as plain strings for comparison against what the agent
        /// types.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("#HYBRID-ENV-ON")]
        public string EnvEnableCommand { get { return (string)this["EnvEnableCommand"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("#HYBRID-ENV-OFF")]
        public string EnvDisableCommand { get { return (string)this["EnvDisableCommand"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("#HYBRID-ENV-INTERNAL")]
        public string EnvEnableInternalCommand { get { return (string)this["EnvEnableInternalCommand"]; } }

        /// <summary>
        /// The UAT entries follow the same naming as the environment entries above but are named
        /// without "Command".
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("#HYBRID-UAT-ON")]
        public string UatEnable { get { return (string)this["UatEnable"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("#HYBRID-UAT-OFF")]
        public string UatDisable { get { return (string)this["UatDisable"]; } }

        /// <summary>
        /// Fixed text shown when the two environments differ.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("The hybrid environment and the host (TAS) environment differ. Choose the same environment for both.")]
        public string ChooseEnvMessage { get { return (string)this["ChooseEnvMessage"]; } }

        /// <summary>
        /// A route name, held as plain text.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("pnr")]
        public string RouteOptionPnr { get { return (string)this["RouteOptionPnr"]; } }

        /// <summary>
        /// Both titles have the same default but are read under separate keys.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("Smartpoint")]
        public string BrowserTitle { get { return (string)this["BrowserTitle"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("Smartpoint")]
        public string FixedBrowserTitle { get { return (string)this["FixedBrowserTitle"]; } }

        /// <summary>
        /// The sizes are strings, so callers must parse them; the expanded width is 400 wider than
        /// the normal 1000.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("800")]
        public string BrowserHeight { get { return (string)this["BrowserHeight"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("1000")]
        public string BrowserWidth { get { return (string)this["BrowserWidth"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("1400")]
        public string BrowserWidthExpanded { get { return (string)this["BrowserWidthExpanded"]; } }

        /// <summary>
        /// Whole-number percentages, unlike the sizes above, so no parsing is needed.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("80")]
        public int WindowHeightPercentage { get { return (int)this["WindowHeightPercentage"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("80")]
        public int WindowWidthPercentage { get { return (int)this["WindowWidthPercentage"]; } }

        /// <summary>
        /// Held as a string, so a caller must parse it before use.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("30000")]
        public string ConnectionTimeOut { get { return (string)this["ConnectionTimeOut"]; } }

        /// <summary>
        /// A composite format string: formatting it with one argument fills {0}, e.g. a page name
        /// "home" gives "The page home could not be loaded."; formatting with no argument raises
        /// FormatException.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("The page {0} could not be loaded.")]
        public string LoadErrorMessageMask { get { return (string)this["LoadErrorMessageMask"]; } }

        /// <summary>
        /// The fixed starting zoom, distinct from the user-scoped BrowserZoomLevel.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("1")]
        public double ZoomLevel { get { return (double)this["ZoomLevel"]; } }

        /// <summary>
        /// A double, so repeated steps drift, e.g. 1 plus 0.1 three times gives 1.3000000000000003
        /// rather than exactly 1.3; compare zoom values with a tolerance.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("0.1")]
        public double ZoomLevelIncreament { get { return (double)this["ZoomLevelIncreament"]; } }

        /// <summary>
        /// Folder and SubFolder are bare names without separators.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("Fenvato")]
        public string Folder { get { return (string)this["Folder"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("Smartpoint")]
        public string SubFolder { get { return (string)this["SubFolder"]; } }

        /// <summary>
        /// PluginLocations and PluginLocation are two distinct keys whose names differ only by a
        /// final "s".
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("PluginLocations")]
        public string PluginLocations { get { return (string)this["PluginLocations"]; } }

        /// <summary>
        /// A file name only, without any folder part.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("StandardWebPlugins.xml")]
        public string LocationFileName { get { return (string)this["LocationFileName"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("HybridPlugins")]
        public string PluginLocation { get { return (string)this["PluginLocation"]; } }

        /// <summary>
        /// The same default as WebView2EndPoint, but read under its own key.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("WebView2")]
        public string WebView2 { get { return (string)this["WebView2"]; } }

        /// <summary>
        /// The property name is lowercase and must stay equal to its key.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("x86")]
        public string x86 { get { return (string)this["x86"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("WebView2")]
        public string WebView2EndPoint { get { return (string)this["WebView2EndPoint"]; } }

        /// <summary>
        /// A file name held apart from the folder-style names above.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("WebView2Runtime")]
        public string WebView2RuntimeFileName { get { return (string)this["WebView2RuntimeFileName"]; } }
    }
}
