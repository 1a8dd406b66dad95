#region Using Directives

using System;
using System.IO;
using System.Configuration;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.InstallationData;

#endregion

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>
    /// provide the simple methods to get trace file name, folder name.
    /// </summary>
    public static class TracingHelper
    {
        #region const fields

        private const string WcfTracingFolderName = "WCFTracing.FolderName";
        private const string WcfTracingFileName = "WCFTracing.FileName";
        private const string TracingFolderName = "Tracing.FolderName";
        private const string TracingFileName = "Tracing.FileName";
        private const string ArchiveFolderName = "Tracing.Archive.FolderName";
        private const string ArchiveFileName = "Tracing.Archive.FileName";
        /// <summary>
        /// Captures the text between double braces, which GetTraceFileName then uses as a DateTime
        /// format string.
        /// </summary>
        private const string FileDatePattern = @"\{\{(.+)\}\}";
        private const string FenvatoPreview = "Fenvato.Preview";
        private const string Fenvato = "Fenvato";

        #endregion

        #region public methods

        /// <summary>
        /// get the trace folder path.
        /// </summary>
        /// <returns></returns>
        public static string GetSmartpointLogPath()
        {
            // The root is roaming ApplicationData plus "Fenvato.Preview" for preview installs or
            // "Fenvato" otherwise, so the two kinds of install log apart. If the setting is
            // missing, Path.Combine throws ArgumentNullException.
            string folder = ConfigurationManager.AppSettings[TracingFolderName];
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), InstalledData.IsPreview ? FenvatoPreview : Fenvato , folder);
        }

        /// <summary>
        /// Uses the same folder as GetSmartpointLogPath. The date placeholder in the configured
        /// file name is expanded on every call, so the result changes with the local date.
        /// </summary>
        public static string GetSmartpointLogFilePath()
        {
            string folder = ConfigurationManager.AppSettings[TracingFolderName];
            string foldername = ConfigurationManager.AppSettings[TracingFileName];
            foldername = GetTraceFileName(foldername);

           return  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), InstalledData.IsPreview ? FenvatoPreview : Fenvato, folder, foldername);
        }

        /// <summary>
        /// get the trace archive folder path.
        /// </summary>
        /// <returns></returns>
        public static string GetSmartpointArchivePath()
        {
            string folder = ConfigurationManager.AppSettings[ArchiveFolderName];
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), InstalledData.IsPreview ? FenvatoPreview : Fenvato, folder);
        }

        /// <summary>
        /// Gets the smartpoint archive file path.
        /// </summary>
        /// <returns></returns>
        public static string GetSmartpointArchiveFilePath()
        {
            // The archive file name is used exactly as configured. No date placeholder is expanded
            // here.
            string folder = ConfigurationManager.AppSettings[ArchiveFolderName];
            string file = ConfigurationManager.AppSettings[ArchiveFileName];
           

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), InstalledData.IsPreview ? FenvatoPreview : Fenvato, folder, file);
        }        

        /// <summary>
        /// get the folder path for WCF message logging.
        /// </summary>
        /// <returns></returns>
        public static string GetWcfLogPath()
        {
            string folder = ConfigurationManager.AppSettings[WcfTracingFolderName];

            // WCF paths are rooted at the ReportFilePath location, not at ApplicationData like the
            // trace paths.
            return Path.Combine(CommonMethods.GetLogFilePath(LogFilePathType.ReportFilePath), InstalledData.IsPreview ? FenvatoPreview : Fenvato, folder);
        }

        public static string GetWcfLogFilePath()
        {
            string folder = ConfigurationManager.AppSettings[WcfTracingFolderName];
            string foldername = ConfigurationManager.AppSettings[WcfTracingFileName];
            foldername = GetTraceFileName(foldername);

            return Path.Combine(CommonMethods.GetLogFilePath(LogFilePathType.ReportFilePath), InstalledData.IsPreview ? FenvatoPreview : Fenvato, folder, foldername);
        }

        #endregion

        #region private methods

        /// <summary>
        /// override the file name with the specific format - {{yyyy-MM-dd}}
        /// </summary>
        /// <param name="traceFile"></param>
        /// <returns></returns>
        private static string GetTraceFileName(string traceFile)
        {
            // A null name throws ArgumentNullException in Regex.Replace. A name without {{...}} is
            // returned unchanged. The date uses local time and the current culture.
            string fileName = traceFile;
            
            ///override the date
            fileName = Regex.Replace(fileName, FileDatePattern, (match) =>
                {
                    string date = match.Groups[1].Captures[0].Value;
                    return DateTime.Now.ToString(date);
                });


            return fileName;
        }

        #endregion
    }
}
