using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The program's plug-in loading: a plug-in assembly copied into a plug-ins folder is loaded by
    /// the host container (App.HostContainer) and reached by the commands it answers. The fare
    /// rules plug-in is used; its "ClearFareScheduleRules" command empties the fare rule paragraphs
    /// kept in the general storage.
    /// </summary>
    public class PluginLoadingTests
    {
        private const string FareRulesAssembly = "Fenvato.Smartpoint.Plugins.FareRules.dll";

        private const string ClearFareScheduleRules = "ClearFareScheduleRules";

        [Fact]
        public void A_plugin_in_the_plugins_folder_is_loaded_and_answers_its_command()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith(FareRulesAssembly);
            var container = new HostContainerClass();

            container.LoadPlugins(folder);

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            Assert.Equal("Plugin", plugin.Name);
            Assert.Equal("Fenvato, Inc", plugin.Company);
            string key = SmartpointProgram.FareScheduleRulesKey;
            container.StoreValueInGeneralStorage(key, new List<string> { "FARE RULE PARAGRAPH" });

            container.InvokePluginCommand(ClearFareScheduleRules, new Dictionary<string, object>());

            Assert.Null(container.GetObjectFromGeneralStorage(key));
        }

        [Fact]
        public void A_disabled_plugin_is_not_reached_by_its_command()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith(FareRulesAssembly);
            var container = new HostContainerClass();
            container.LoadPlugins(folder);
            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            List<HostPlugin> others = container.Plugins.OfType<HostPlugin>().Where(p => p != plugin && p.IsEnabled && p.GetType().FullName == plugin.GetType().FullName).ToList();
            others.ForEach(container.DisablePlugin);
            string key = SmartpointProgram.FareScheduleRulesKey;
            container.StoreValueInGeneralStorage(key, new List<string> { "FARE RULE PARAGRAPH" });

            container.DisablePlugin(plugin);
            container.InvokePluginCommand(ClearFareScheduleRules, new Dictionary<string, object>());
            Assert.NotNull(container.GetObjectFromGeneralStorage(key));

            container.EnablePlugin(plugin);
            container.InvokePluginCommand(ClearFareScheduleRules, new Dictionary<string, object>());
            Assert.Null(container.GetObjectFromGeneralStorage(key));
            others.ForEach(container.EnablePlugin);
        }
    }

    /// <summary>The program's build output and what a test needs of it.</summary>
    internal static class SmartpointProgram
    {
        /// <summary>
        /// The <paramref name="subfolder"/> of the program's build output in the test's own build
        /// configuration (126_FenvatoSmartpoint/bin/Debug/<paramref name="subfolder"/>), where the
        /// plug-in and provider projects put their assemblies.
        /// </summary>
        internal static string OutputFolder(string subfolder)
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Fenvato.sln")))
            {
                directory = directory.Parent;
            }

            Assert.NotNull(directory);
            var configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Name;
            return Path.Combine(directory.FullName, "126_FenvatoSmartpoint", "bin", configuration, subfolder);
        }

        /// <summary>The general storage key of the fare rule paragraphs, from the program's non-localizable resources.</summary>
        internal static string FareScheduleRulesKey
        {
            get
            {
                UseOneValueResources(typeof(NonLocalizableResources));
                return NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY;
            }
        }

        /// <summary>
        /// Makes a test resource manager (one value for every name) stand in for the program's
        /// <paramref name="resources"/> manager: their resource names are hidden in this tree and the
        /// program's own resource manager cannot be made without WPF here.
        /// </summary>
        internal static void UseOneValueResources(Type resources)
        {
            FieldInfo manager = resources.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            if (manager.GetValue(null) == null)
            {
                manager.SetValue(null, new OneValueResources());
            }
        }

        /// <summary>A new plug-ins folder holding a copy of the built plug-in <paramref name="assemblyFile"/>.</summary>
        internal static string NewPluginsFolderWith(string assemblyFile)
        {
            string source = Path.Combine(OutputFolder("Plugins"), assemblyFile);
            Assert.True(File.Exists(source), source + " is built by its plug-in project.");
            string folder = Path.Combine(Path.GetTempPath(), "SmartpointPlugins-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(source, Path.Combine(folder, assemblyFile));
            return folder;
        }

        /// <summary>The plug-in the container loaded from <paramref name="folder"/>.</summary>
        internal static HostPlugin LoadedFrom(HostContainerClass container, string folder)
        {
            return container.Plugins.OfType<HostPlugin>().Single(p => p.AssemblyName.StartsWith(folder, StringComparison.Ordinal));
        }

        private sealed class OneValueResources : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                return "SmartpointTestResource";
            }
        }
    }
}
