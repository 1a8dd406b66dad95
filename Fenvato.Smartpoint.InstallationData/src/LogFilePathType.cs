namespace Fenvato.Smartpoint.InstallationData
{
    /// <summary>
    /// The kinds of root folder that <see cref="CommonMethods.GetLogFilePath"/> gives.
    /// </summary>
    public enum LogFilePathType
    {
        /// <summary>The per-user local folder where reports and message logs are written.</summary>
        ReportFilePath
    }
}
