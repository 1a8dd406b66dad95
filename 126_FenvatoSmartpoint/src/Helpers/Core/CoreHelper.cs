using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Instrumentation;

namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>
    /// The host container of the program: it loads the plug-ins from the plug-ins folder, keeps
    /// them, routes plug-in commands to the plug-in methods marked with
    /// <see cref="PluginInvokedMethodAttribute"/>, holds the general storage the plug-ins share and
    /// raises the notifications the plug-ins subscribe to. <see cref="HostContainerClass"/> is the
    /// same container under its older name (<c>App.HostContainer</c>); both names share one state.
    /// The loading, the storage and the command routing use no WPF type, the terminal work goes
    /// through the terminal controls.
    /// </summary>
    public partial class CoreHelper
    {
        /// <summary>
        /// General storage key under which the PNR viewer plug-in says it is present.
        /// </summary>
        public const string PNRViewerPluginPresent = "IsPNRViewerPluginPressent";

        /// <summary>
        /// General storage key under which the seat map page says it has loaded.
        /// </summary>
        public const string SeatMapPageLoaded = "IsSeatMapPageLoaded";

        /// <summary>
        /// Start of message character of the terminal screens.
        /// </summary>
        private const string StartOfMessage = ">";

        /// <summary>
        /// Tab stop character of the terminal screens.
        /// </summary>
        private const string TabStop = "\u00B7";

        private static readonly CoreHelper instance = new HostContainerClass();

        /// <summary>
        /// The container state; shared by every instance, so App.HostContainer and
        /// CoreHelper.Instance see the same plug-ins, storage and subscribers.
        /// </summary>
        internal static readonly State Shared = new State();

        /// <summary>
        /// Creates a container over the shared state.
        /// </summary>
        protected CoreHelper()
        {
        }

        /// <summary>
        /// Which desktop the program runs in.
        /// </summary>
        public enum DesktopType
        {
            /// <summary>Embedded in the Elsavan (GD) desktop.</summary>
            GD,

            /// <summary>Stand-alone, with its own host connections (GWS).</summary>
            GWS,

            /// <summary>Elsavan host through the desktop.</summary>
            Elsavan,

            /// <summary>Direct connection.</summary>
            Direct,

            /// <summary>The FAA desktop.</summary>
            FAA
        }

        public static CoreHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the version of the running program.
        /// </summary>
        public static string SmartpoinBuildVersion
        {
            get { return typeof(CoreHelper).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Gets or sets the last entry sent to the host.
        /// </summary>
        public static string LastTerminalCommand { get; set; }

        /// <summary>
        /// Gets or sets the time of the last entry sent to the host (the idle timer counts from it).
        /// </summary>
        public static DateTime LastTerminalCommandTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets whether the idle notification has been raised since the last entry.
        /// </summary>
        public static bool IdleTriggered { get; set; }

        #region Events

        public event EventHandler<CoreHelperEventArgs> OnSmartpointReady
        {
            add { Shared.SmartpointReady += value; }
            remove { Shared.SmartpointReady -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnPluginsLoaded
        {
            add { Shared.PluginsLoaded += value; }
            remove { Shared.PluginsLoaded -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnResetToFactoryDefaults
        {
            add { Shared.ResetToFactoryDefaults += value; }
            remove { Shared.ResetToFactoryDefaults -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnIdle
        {
            add { Shared.Idle += value; }
            remove { Shared.Idle -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnSendEntryInTE
        {
            add { Shared.SendEntryInTE += value; }
            remove { Shared.SendEntryInTE -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnReceiveResponseInTE
        {
            add { Shared.ReceiveResponseInTE += value; }
            remove { Shared.ReceiveResponseInTE -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnUserEmulated
        {
            add { Shared.UserEmulated += value; }
            remove { Shared.UserEmulated -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnUserSignedOn
        {
            add { Shared.UserSignedOn += value; }
            remove { Shared.UserSignedOn -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnUserSignedOff
        {
            add { Shared.UserSignedOff += value; }
            remove { Shared.UserSignedOff -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnSignOnWindowOpening
        {
            add { Shared.SignOnWindowOpening += value; }
            remove { Shared.SignOnWindowOpening -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnWorkAreaChanging
        {
            add { Shared.WorkAreaChanging += value; }
            remove { Shared.WorkAreaChanging -= value; }
        }

        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanged
        {
            add { Shared.WorkareaChanged += value; }
            remove { Shared.WorkareaChanged -= value; }
        }

        public event EventHandler<InvokePluginCommandEventArgs> OnInvokePluginCommand
        {
            add { Shared.InvokePluginCommand += value; }
            remove { Shared.InvokePluginCommand -= value; }
        }

        #endregion

        #region Plug-ins

        /// <summary>
        /// Gets the loaded plug-ins, in load order.
        /// </summary>
        public List<IPlugin> Plugins
        {
            get { return Shared.Plugins; }
        }

        /// <summary>
        /// Gets the files of the plug-ins folders that could not be loaded as plug-ins (for
        /// example built against another version of the program), with the reason.
        /// </summary>
        public ReadOnlyCollection<string> OldPluginReferences
        {
            get { return Shared.OldPluginReferences.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the folders the plug-ins were loaded from.
        /// </summary>
        public IEnumerable<string> GetPluginLocations()
        {
            return Shared.PluginLocations.AsReadOnly();
        }

        /// <summary>
        /// Loads every plug-in assembly of <paramref name="pluginsFolder"/>: each public,
        /// non-abstract <see cref="IPlugin"/> class marked with <see cref="SmartPointPluginAttribute"/>
        /// is created, described from its attribute and kept in <see cref="Plugins"/>; its
        /// <see cref="IPlugin.Execute"/> then runs, and OnPluginsLoaded is raised once all are
        /// started. With the marketplace on, a plug-in that carries a marketplace Id loads only when
        /// its license is certified. A plug-in that fails to start is logged and left out.
        /// </summary>
        public void LoadPlugins(string pluginsFolder)
        {
            var started = new List<IPlugin>();
            if (!Directory.Exists(pluginsFolder))
            {
                Tracing.LogWarning(string.Format(CultureInfo.InvariantCulture, "Plugins folder {0} does not exist. No plugins loaded.", pluginsFolder));
            }
            else
            {
                string location = Path.GetFullPath(pluginsFolder);
                if (!Shared.PluginLocations.Contains(location, StringComparer.OrdinalIgnoreCase))
                {
                    Shared.PluginLocations.Add(location);
                }

                foreach (string file in PluginHelper.Instance.FindAllPlugins(new[] { location }))
                {
                    if (!file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    foreach (IPlugin plugin in this.CreatePlugins(file))
                    {
                        started.Add(plugin);
                    }
                }
            }

            foreach (IPlugin plugin in started)
            {
                try
                {
                    plugin.Execute();
                    plugin.SubscribeOnResetToDefaults();
                    Shared.Plugins.Add(plugin);
                    Tracing.LogVerbose("Plugin started: " + plugin.Name);
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, "Plugin {0} could not be started and is not loaded.", plugin.Name);
                }
            }

            Raise(Shared.PluginsLoaded, this);
        }

        /// <summary>
        /// Enables a plug-in: its terminal handlers and commands run again.
        /// </summary>
        public void EnablePlugin(HostPlugin plugin)
        {
            plugin.IsEnabled = true;
        }

        /// <summary>
        /// Disables a plug-in: its terminal handlers and commands are skipped.
        /// </summary>
        public void DisablePlugin(HostPlugin plugin)
        {
            plugin.IsEnabled = false;
        }

        /// <summary>
        /// Runs <paramref name="command"/> on the plug-ins, with no parameters and no calling plug-in.
        /// </summary>
        public Dictionary<string, object> InvokePluginCommand(string command)
        {
            return this.InvokePluginCommand(command, new Dictionary<string, object>(), null);
        }

        /// <summary>
        /// Runs <paramref name="command"/> on the plug-ins, with no calling plug-in.
        /// </summary>
        public Dictionary<string, object> InvokePluginCommand(string command, Dictionary<string, object> parameters)
        {
            return this.InvokePluginCommand(command, parameters, null);
        }

        /// <summary>
        /// Runs <paramref name="command"/> on every enabled plug-in method marked with
        /// <c>[PluginInvokedMethod(Command = command)]</c>, passing the calling plug-in and the
        /// parameters. The answer is the method's dictionary; the answers of several methods are
        /// merged (a later key wins); an empty dictionary when no plug-in answers the command. An
        /// exception of the plug-in method reaches the caller as it was thrown.
        /// </summary>
        public Dictionary<string, object> InvokePluginCommand(string command, Dictionary<string, object> parameters, IPlugin sender)
        {
            if (parameters != null && sender != null && !parameters.ContainsKey("PluginName"))
            {
                parameters["PluginName"] = sender.Name;
            }

            Raise(Shared.InvokePluginCommand, this, new InvokePluginCommandEventArgs(command, parameters));

            Dictionary<string, object> result = null;
            foreach (IPlugin plugin in Shared.Plugins.ToList())
            {
                var hostPlugin = plugin as HostPlugin;
                if (hostPlugin != null && !hostPlugin.IsEnabled)
                {
                    continue;
                }

                foreach (MethodInfo method in GetCommandMethods(plugin.GetType(), command))
                {
                    Dictionary<string, object> answer;
                    try
                    {
                        answer = (Dictionary<string, object>)method.Invoke(method.IsStatic ? null : plugin, new object[] { sender, parameters });
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }

                    if (result == null)
                    {
                        result = answer;
                    }
                    else if (answer != null)
                    {
                        foreach (KeyValuePair<string, object> pair in answer)
                        {
                            result[pair.Key] = pair.Value;
                        }
                    }
                }
            }

            return result ?? new Dictionary<string, object>();
        }

        private static IEnumerable<MethodInfo> GetCommandMethods(Type pluginType, string command)
        {
            return pluginType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.GetCustomAttributes(typeof(PluginInvokedMethodAttribute), true)
                    .OfType<PluginInvokedMethodAttribute>()
                    .Any(a => string.Equals(a.Command, command, StringComparison.Ordinal)));
        }

        private IEnumerable<IPlugin> CreatePlugins(string file)
        {
            var plugins = new List<IPlugin>();
            Type[] types;
            try
            {
                Assembly assembly = Assembly.LoadFrom(file);
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
                if (!types.Any(IsPluginType))
                {
                    Shared.OldPluginReferences.Add(Path.GetFileName(file) + ": " + ex.LoaderExceptions.Select(e => e.Message).FirstOrDefault());
                }
            }
            catch (Exception ex)
            {
                Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, "{0} is not a plugin assembly: {1}", file, ex.Message));
                return plugins;
            }

            foreach (Type type in types.Where(IsPluginType))
            {
                var attribute = type.GetCustomAttributes(typeof(SmartPointPluginAttribute), false).OfType<SmartPointPluginAttribute>().First();
                if (!IsLicensed(attribute, file))
                {
                    Tracing.LogWarning(string.Format(CultureInfo.InvariantCulture, "Plugin {0} in {1} is not certified and is not loaded.", type.FullName, file));
                    continue;
                }

                try
                {
                    var plugin = (IPlugin)Activator.CreateInstance(type);
                    var hostPlugin = plugin as HostPlugin;
                    if (hostPlugin != null)
                    {
                        hostPlugin.Name = type.Name;
                        hostPlugin.AssemblyName = file;
                        hostPlugin.Developer = attribute.Developer;
                        hostPlugin.Company = attribute.Company;
                        hostPlugin.Description = attribute.Description;
                        hostPlugin.Version = attribute.Version;
                        hostPlugin.Build = attribute.Build;
                    }

                    plugins.Add(plugin);
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex, "Plugin {0} could not be created.", type.FullName);
                }
            }

            return plugins;
        }

        private static bool IsPluginType(Type type)
        {
            // The attribute is looked at first: it needs no other type of the assembly loaded.
            return type.IsClass && type.IsPublic && !type.IsAbstract
                && type.GetCustomAttributes(typeof(SmartPointPluginAttribute), false).Any()
                && typeof(IPlugin).IsAssignableFrom(type);
        }

        /// <summary>
        /// With the marketplace on, a plug-in with a marketplace Id needs a certified license.
        /// </summary>
        private static bool IsLicensed(SmartPointPluginAttribute attribute, string file)
        {
            if (!PluginHelper.Instance.IsMarketPlaceEnabled || attribute.Guid == Guid.Empty)
            {
                return true;
            }

            PluginInfo info = PluginHelper.Instance.GetPluginInfo(attribute.Guid);
            if (info == null || !info.IsLicensed || !PluginHelper.Instance.PluginIsCertified(info))
            {
                return false;
            }

            info.AssemblyFileLocation = file;
            info.LoadedBySmartpoint = true;
            return true;
        }

        /// <summary>
        /// Deletes the cached list of loaded plug-ins, so the next start reads the plug-ins folder
        /// again. True when the cache file is gone.
        /// </summary>
        public bool DeletePluginsCache()
        {
            var cache = new FileInfo(Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint", "CachedPlugins.xml"));
            try
            {
                if (cache.Exists)
                {
                    cache.Delete();
                }

                cache.Refresh();
                return !cache.Exists;
            }
            catch (IOException ex)
            {
                Tracing.LogError(ex, "Plugin cache file couldn't be deleted.");
                return false;
            }
        }

        #endregion

        #region General storage

        /// <summary>
        /// Stores a value the plug-ins share under <paramref name="key"/> (an existing value is
        /// replaced); false, and nothing stored, when there is no key.
        /// </summary>
        public bool StoreValueInGeneralStorage(object key, object value)
        {
            if (key == null)
            {
                return false;
            }

            lock (Shared.GeneralStorage)
            {
                Shared.GeneralStorage[key] = value;
            }

            return true;
        }

        /// <summary>
        /// The value stored under <paramref name="key"/>; null when there is none.
        /// </summary>
        public object GetObjectFromGeneralStorage(object key)
        {
            lock (Shared.GeneralStorage)
            {
                object value;
                return key != null && Shared.GeneralStorage.TryGetValue(key, out value) ? value : null;
            }
        }

        public void RemoveGeneralStorageFor(object key)
        {
            lock (Shared.GeneralStorage)
            {
                if (key != null)
                {
                    Shared.GeneralStorage.Remove(key);
                }
            }
        }

        public ReadOnlyCollection<object> GetAllKeysFromGeneralStorage()
        {
            lock (Shared.GeneralStorage)
            {
                return Shared.GeneralStorage.Keys.ToList().AsReadOnly();
            }
        }

        #endregion

        #region Environment

        /// <summary>
        /// Gets the start of message character.
        /// </summary>
        public string SOM
        {
            get { return StartOfMessage; }
        }

        /// <summary>
        /// Gets the tab stop character.
        /// </summary>
        public string TabStopCharacter
        {
            get { return TabStop; }
        }

        /// <summary>
        /// Gets the separator of the two halves of a split-screen entry.
        /// </summary>
        public string SplitScreenSeparator
        {
            get { return ";"; }
        }

        /// <summary>
        /// Gets the number of columns of a terminal screen.
        /// </summary>
        public int MAXCOLUMNS
        {
            get { return 64; }
        }

        /// <summary>
        /// Gets the number of lines of a terminal screen.
        /// </summary>
        public int MAXLINES
        {
            get { return 24; }
        }

        /// <summary>
        /// Gets or sets the local travel data database file.
        /// </summary>
        public FileInfo TravelDataDatabaseFile
        {
            get { return Shared.TravelDataDatabaseFile; }
            set { Shared.TravelDataDatabaseFile = value; }
        }

        /// <summary>
        /// Gets the desktop the program runs in: embedded in the Elsavan desktop when it is set to
        /// start with it, else stand-alone.
        /// </summary>
        public DesktopType GetCurrentDesktopEnvironment
        {
            get { return Properties.Settings.Default.LaunchWithElsavanDesktop ? DesktopType.GD : DesktopType.GWS; }
        }

        /// <summary>
        /// Gets the name of the environment the program runs against.
        /// </summary>
        public string GetCurrentEnvironment
        {
            get { return Properties.Settings.Default.Environment; }
        }

        /// <summary>
        /// Gets whether the program was started by test automation (command line "AUTOMATION").
        /// </summary>
        public bool IsInAutomationMode
        {
            get { return Environment.GetCommandLineArgs().Any(a => a.Equals("AUTOMATION", StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// Gets whether the program was started by the test harness (command line "TESTHARNESS").
        /// </summary>
        public bool IsInTestHarnessMode
        {
            get { return Environment.GetCommandLineArgs().Any(a => a.Equals("TESTHARNESS", StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// Gets whether the program runs in a remote (terminal services) session.
        /// </summary>
        public bool IsRemoteSession
        {
            get { return System.Windows.Forms.SystemInformation.TerminalServerSession; }
        }

        /// <summary>
        /// Gets the counters of this program.
        /// </summary>
        public InstrumentationWrapper Instrumentation
        {
            get
            {
                if (Shared.Instrumentation == null)
                {
                    Shared.Instrumentation = PluginHelper.Instance.IsMarketPlaceEnabled ? new InstrumentationWrapper() : InstrumentationWrapper.NullObject;
                }

                return Shared.Instrumentation;
            }
        }

        /// <summary>
        /// Bytes of memory the program uses.
        /// </summary>
        public long GetSmartpointUsedMemory()
        {
            return Process.GetCurrentProcess().PrivateMemorySize64;
        }

        /// <summary>
        /// Folder of the local reference data (created when missing).
        /// </summary>
        public string GetReferenceDataLocalApplicationFolder()
        {
            string folder = Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Smartpoint", "ReferenceData");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The mark that sends an entry past the plug-ins straight to the host (cut before it is
        /// sent, as the C of "/C"): the PNR viewer's "*R;" and the smart panel's resend of an entry
        /// its plug-in could not take.
        /// </summary>
        public static string GetCurrentDateEntryPrefix()
        {
            return ";";
        }

        public void RemoveReadonlyAttribute(string path)
        {
            var file = new FileInfo(path);
            if (file.Exists && file.IsReadOnly)
            {
                file.IsReadOnly = false;
            }
        }

        public void ForceGC()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        #endregion

        #region Raising

        public void RaiseOnPreSend(object terminal)
        {
            Raise(Shared.SendEntryInTE, terminal);
            Raise(Shared.LegacySendEntryInTE, terminal, new HostContainerEventArgs());
        }

        public void RaiseOnReceiveResponseInTE(object terminal)
        {
            Raise(Shared.ReceiveResponseInTE, terminal);
        }

        public void RaisePluginsExecuted(object terminal)
        {
        }

        public void RaiseOnUserSignedOn(object terminal)
        {
            Raise(Shared.UserSignedOn, terminal);
        }

        public void RaiseOnUserSignedOff(object terminal)
        {
            Raise(Shared.UserSignedOff, terminal);
        }

        public void RaiseOnUserEmulated(object terminal)
        {
            Raise(Shared.UserEmulated, terminal);
        }

        public void RaiseOnWorkareaChanged(object terminal)
        {
            Raise(Shared.WorkareaChanged, terminal);
        }

        /// <summary>
        /// Called before an emulation entry runs; false lets it run.
        /// </summary>
        public bool RaiseOnUserEmulating(object terminal)
        {
            return false;
        }

        /// <summary>
        /// Tells the subscribers a work area change is about to run; false lets it run.
        /// </summary>
        public bool RaiseOnWorkAreaChanging(object terminal)
        {
            Raise(Shared.WorkAreaChanging, terminal);
            return false;
        }

        public void RaiseOnCommandHistoryHasChanged(object terminal)
        {
        }

        public void RaiseOnApplicationSettingsSaved()
        {
        }

        public void RaiseOnWindowsLocationsSaved()
        {
        }

        /// <summary>
        /// Tells the subscribers the program is ready (all windows created, plug-ins loaded).
        /// </summary>
        protected void RaiseSmartpointReady()
        {
            Raise(Shared.SmartpointReady, this);
        }

        protected void RaiseIdle()
        {
            Raise(Shared.Idle, this);
        }

        protected void RaiseResetToFactoryDefaults()
        {
            Raise(Shared.ResetToFactoryDefaults, this);
        }

        protected void RaiseSignOnWindowOpening(object window, SignOnHelperEventArgs arguments)
        {
            Raise(Shared.SignOnWindowOpening, window, (CoreHelperEventArgs)arguments);
        }

        protected static bool AnySmartpointReadySubscribers
        {
            get { return Shared.SmartpointReady != null; }
        }

        private static void Raise(EventHandler<CoreHelperEventArgs> handler, object sender)
        {
            if (handler != null)
            {
                handler(sender, new CoreHelperEventArgs());
            }
        }

        private static void Raise<T>(EventHandler<T> handler, object sender, T arguments) where T : EventArgs
        {
            if (handler != null)
            {
                handler(sender, arguments);
            }
        }

        #endregion

        /// <summary>
        /// The state every container instance shares. Types of the windowing layer are kept out of
        /// it (see CoreHelper.Terminal.cs), so the plug-in host loads without WPF.
        /// </summary>
        internal sealed class State
        {
            internal readonly List<IPlugin> Plugins = new List<IPlugin>();
            internal readonly List<string> OldPluginReferences = new List<string>();
            internal readonly List<string> PluginLocations = new List<string>();
            internal readonly Dictionary<object, object> GeneralStorage = new Dictionary<object, object>();
            internal FileInfo TravelDataDatabaseFile;
            internal InstrumentationWrapper Instrumentation;
            internal TerminalCommunicationHelper Communication;
            internal List<KeyboardMapping> KeyboardMappings = new List<KeyboardMapping>();
            internal EventHandler<HostContainerEventArgs> LegacySmartpointReady;
            internal EventHandler<HostContainerEventArgs> LegacyIdle;
            internal EventHandler<HostContainerEventArgs> LegacySendEntryInTE;
            internal EventHandler<CoreHelperEventArgs> SmartpointReady;
            internal EventHandler<CoreHelperEventArgs> PluginsLoaded;
            internal EventHandler<CoreHelperEventArgs> ResetToFactoryDefaults;
            internal EventHandler<CoreHelperEventArgs> Idle;
            internal EventHandler<CoreHelperEventArgs> SendEntryInTE;
            internal EventHandler<CoreHelperEventArgs> ReceiveResponseInTE;
            internal EventHandler<CoreHelperEventArgs> UserEmulated;
            internal EventHandler<CoreHelperEventArgs> UserSignedOn;
            internal EventHandler<CoreHelperEventArgs> UserSignedOff;
            internal EventHandler<CoreHelperEventArgs> SignOnWindowOpening;
            internal EventHandler<CoreHelperEventArgs> WorkAreaChanging;
            internal EventHandler<CoreHelperEventArgs> WorkareaChanged;
            internal EventHandler<InvokePluginCommandEventArgs> InvokePluginCommand;
        }
    }
}
