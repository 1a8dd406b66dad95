using System.Linq;
using System.Windows;
using Fenvato.Marketplace.Common;

namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>
    /// Contains the information about a plugin
    /// </summary>
    public class PluginInfo
    {
        #region enums

        /// <summary>
        /// The plugin license source element
        /// </summary>
        public enum PluginLicenseSource
        {
            /// <summary>
            /// The plugin license is embedded into the plugins catalog resource
            /// </summary>
            Embedded,

            /// <summary>
            /// The plugin is using licenses from xml files in the Licenses folder
            /// </summary>
            External,

            /// <summary>
            /// The plugin is using the plugin license data from the local machine registry
            /// </summary>
            RegistryHKLM,

            /// <summary>
            /// The plugin is using the plugin license data from the current user registry
            /// </summary>
            RegistryHKLU
        }

        /// <summary>
        /// The plugin cert status.
        /// </summary>
        public enum PluginCertStatus
        {
            /// <summary>
            /// the plugin is properly certified
            /// </summary>
            Certified,

            /// <summary>
            /// the plugin license data has been tempered. A reset could be needed.
            /// </summary>
            Tempered,

            /// <summary>
            /// the plugin is duplicated and we are not overriding it by configuration.
            /// </summary>
            Duplicated,

            /// <summary>
            /// the plugin has been duplicated but we are overriding it by configuration.
            /// </summary>
            Overrided
        }

        #endregion

        #region parameterized constructor

        /// <summary>
        /// The license may be one whose signature failed or that was duplicated; CertStatus records
        /// which.
        /// </summary>
        public PluginInfo(License license, PluginCertStatus certStatus)
        {
            this.PluginLicense = license;
            this.CertStatus = certStatus;
        }
        #endregion

        #region properties

        /// <summary>
        ///  Gets the plugin license info
        /// </summary>
        public License PluginLicense { get; private set; }

        /// <summary>
        /// Flag indicating if the plugin implements singleton pattern which is checked when add plugins from file
        /// </summary>
        public bool IsUniqueType { get; set; }

        public bool IsUpdateDownloaded { get; set; }

        /// <summary>
        /// Gets or sets the license source.
        /// </summary>
        /// <value>
        /// The license source.
        /// </value>
        public PluginLicenseSource LicenseSource { get; internal set; }

        /// <summary>
        /// Is the plugin properly licensed?.
        /// </summary>
        public bool IsLicensed
        {
            get
            {
                return (this.CertStatus == PluginCertStatus.Certified) && (this.PluginLicense != null) && this.PluginLicense.IsLicensed;
            }
        }

        /// <summary>
        /// Is the license a permanent one?.
        /// </summary>
        public bool IsPermanentLicense
        {
            get
            {
                return (this.PluginLicense != null) && this.PluginLicense.IsLicensed && (this.PluginLicense.Mode == LicenseMode.Permanent);
            }
        }

        /// <summary>
        /// Indicate if the license data is not empty. PluginLicense is loaded even in cases of error.
        /// </summary>
        public bool HasValidData
        {
            get { return (this.CertStatus == PluginCertStatus.Certified) && (this.PluginLicense != null); }
        }

        /// <summary>
        /// Changed from outside only by PluginHelper, which demotes Certified or Tempered entries
        /// to Overrided when a later source overrides them.
        /// </summary>
        public PluginCertStatus CertStatus { get; internal set; }

        public string AssemblyFileLocation { get; set; }

        public bool LoadedBySmartpoint { get; internal set; }

        #endregion
    }
}
