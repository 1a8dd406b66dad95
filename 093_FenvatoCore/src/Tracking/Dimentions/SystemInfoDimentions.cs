using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for system info dimentions
    /// </summary>
    public class SystemInfoDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets GdsProviderType
        /// </summary>
        public string GdsProviderType { get; set; }

        /// <summary>
        /// Gets or sets HotelRetailVersion
        /// </summary>
        public string HotelRetailVersion { get; set; }

        /// <summary>
        /// Gets or sets OperatingSystem
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Gets or sets DotNetFrameworkVersion
        /// </summary>
        public string DotNetFrameworkVersion { get; set; }

        /// <summary>
        /// Gets or sets SmartpointVersion
        /// </summary>
        public string SmartpointVersion { get; set; }

        /// <summary>
        /// Gets or sets HotelRetailInstallationPath
        /// </summary>
        public string HotelRetailInstallationPath { get; set; }

        /// <summary>
        /// Gets or sets SmartpointInstallationPath
        /// </summary>
        public string SmartpointInstallationPath { get; set; }

        /// <summary>
        /// Gets or sets UserLoginName
        /// </summary>
        public string UserLoginName { get; set; }

        /// <summary>
        /// Gets or sets GettingSystemInfoErrorMessage
        /// </summary>
        public string GettingSystemInfoErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets EnvironmentVariables
        /// </summary>
        public string EnvironmentVariables { get; set; }
    }
}
