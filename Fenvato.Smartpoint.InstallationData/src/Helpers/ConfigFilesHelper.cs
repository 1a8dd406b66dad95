using System.Configuration;

namespace Fenvato.Smartpoint.InstallationData.Helpers
{
    /// <summary>
    /// Access to the configuration file of the running program and to its settings sections,
    /// which are kept once per environment.
    /// </summary>
    public static class ConfigFilesHelper
    {
        /// <summary>appSettings key that names the environment the program runs against.</summary>
        private const string EnvironmentKey = "Environment";

        private const string SettingsSectionName = "Fenvato.Smartpoint.Properties.Settings";

        /// <summary>The configuration of the running executable (its .exe.config).</summary>
        public static Configuration GetAppExeConfiguration()
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        /// <summary>
        /// The environment named in the executable's appSettings; empty when none is set.
        /// </summary>
        public static string GetCurrentEnvironment()
        {
            KeyValueConfigurationElement element = GetAppExeConfiguration().AppSettings.Settings[EnvironmentKey];
            return element == null || element.Value == null ? string.Empty : element.Value.Trim();
        }

        /// <summary>
        /// The name of the applicationSettings section that holds the settings of an environment:
        /// the common settings section, suffixed with the environment when one is given.
        /// </summary>
        public static string GetSectionName(string environment)
        {
            return string.IsNullOrEmpty(environment)
                ? SettingsSectionName
                : SettingsSectionName + "." + environment.ToUpperInvariant();
        }
    }
}
