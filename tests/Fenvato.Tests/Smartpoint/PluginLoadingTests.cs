using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        private const string CalculatorAssembly = "Fenvato.Smartpoint.Calculator.dll";

        [Fact]
        public void A_plugin_in_the_plugins_folder_is_loaded_and_answers_its_command()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith(FareRulesAssembly);
            var container = new HostContainerClass();

            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            Assert.Equal("Plugin", plugin.Name);
            Assert.Equal("Fenvato, Inc", plugin.Company);
            string key = NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY;
            container.StoreValueInGeneralStorage(key, new List<string> { "FARE RULE PARAGRAPH" });

            container.InvokePluginCommand(ClearFareScheduleRules, new Dictionary<string, object>());

            Assert.Null(container.GetObjectFromGeneralStorage(key));
        }

        [Fact]
        public void With_the_marketplace_on_as_shipped_a_plugin_with_a_marketplace_id_is_refused()
        {
            // The fare rules plug-in has a marketplace Id, the calculator none; no licence ships.
            string folder = SmartpointProgram.NewPluginsFolderWith(FareRulesAssembly);
            File.Copy(Path.Combine(SmartpointProgram.OutputFolder("Plugins"), CalculatorAssembly), Path.Combine(folder, CalculatorAssembly));
            var container = new HostContainerClass();

            container.LoadPlugins(folder);

            Assert.True(Settings.Default.MarketplaceEnabled);
            Assert.Equal(Path.Combine(folder, CalculatorAssembly), SmartpointProgram.LoadedFrom(container, folder).AssemblyName);
        }

        [Fact]
        public void The_program_finds_its_resources_as_it_ships_them()
        {
            Assert.Equal("ConnectionTypes.xml", Resources.FILE_CONNECTION_FILE_NAME);
            Assert.True(File.Exists(SmartpointProgram.OutputFolder(Resources.FILE_CONNECTION_FILE_NAME)));
            Assert.Equal("FareScheduleRulesParagraphs", NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY);
        }

        [Fact]
        public void A_disabled_plugin_is_not_reached_by_its_command()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith(FareRulesAssembly);
            var container = new HostContainerClass();
            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            List<HostPlugin> others = container.Plugins.OfType<HostPlugin>().Where(p => p != plugin && p.IsEnabled && p.GetType().FullName == plugin.GetType().FullName).ToList();
            others.ForEach(container.DisablePlugin);
            string key = NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY;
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

        /// <summary>
        /// Turns the program's marketplace (the licence gate of plug-ins with a marketplace Id) off
        /// until the result is disposed.
        /// </summary>
        internal static IDisposable MarketplaceOff()
        {
            Settings.Default.MarketplaceEnabled = false;
            return new MarketplaceOn();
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

        private sealed class MarketplaceOn : IDisposable
        {
            public void Dispose()
            {
                Settings.Default.MarketplaceEnabled = true;
            }
        }
    }
}
