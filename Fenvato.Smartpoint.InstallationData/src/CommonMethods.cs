using System;

namespace Fenvato.Smartpoint.InstallationData
{
    /// <summary>
    /// Paths shared by the installation and the programs that log.
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// Root folder for a kind of log. Reports go under the per-user local application data
        /// folder, apart from the roaming folder that holds the trace logs.
        /// </summary>
        public static string GetLogFilePath(LogFilePathType pathType)
        {
            switch (pathType)
            {
                case LogFilePathType.ReportFilePath:
                    return InstalledData.LocalAppDataFolder.FullName;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pathType));
            }
        }
    }
}
