/*
 * Moves log files created before today from the trace folder into the archive folder and gives
 * each a timestamped name. Archive gets both folders from TracingHelper, creates the archive
 * folder if it is absent, then renames each qualifying file through GetBackupFileName and
 * RenameFile and moves it. Any exception is logged, and the completion message is logged from
 * finally in every case.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using System.Text.RegularExpressions;

#endregion

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>
    /// provide the functions for log files archive
    /// </summary>
    public class ArchiveLogs
    {
        #region Class level variables and constants

        /// <summary>
        /// Format of the timestamp that replaces a file's base name. MMM gives the abbreviated
        /// month name in the current culture.
        /// </summary>
        private const string FileDateFormat = "yyyy-MMM-dd-hhmmss";
        private const string ExtensionPattern = @".[a-zA-Z]+$";
        private const string DatePattern = "[0-9]{4}-[A-Z]{3}-[0-9]{2}";

        #endregion

        #region Ctor

        public ArchiveLogs()
        {

        }
        #endregion 

        #region public methods

        /// <summary>
        /// Archives the logs.
        /// </summary>
        public void Archive()
        {
            // One exception ends the whole loop, for example File.Move throwing IOException
            // because the target name already exists. Files moved before that point stay in the
            // archive folder.
            try
            {
                Tracing.LogInformation(NonLocalizableResources.ArchiveLogs_Archiving);
                string smartpointLogPath = TracingHelper.GetSmartpointLogPath();

                string smartpointBackupPath = TracingHelper.GetSmartpointArchivePath();

                if (!Directory.Exists(smartpointBackupPath))
                {
                    // CreateDirectory also creates any missing parent folders. The DirectoryInfo
                    // it returns is not used.
                    DirectoryInfo dir = Directory.CreateDirectory(smartpointBackupPath);
                }

                // With no log folder there is nothing to move, so only the completion message is
                // logged.
                if (Directory.Exists(smartpointLogPath))
                {
                    IEnumerable<string> files = Directory.EnumerateFiles(smartpointLogPath);
                    foreach (string file in files)
                    {                      
                        // Only the creation date is compared. A file created yesterday at 23:59 is
                        // moved, while one created today at 00:01 stays where it is.
                        if (File.GetCreationTime(file).Date < DateTime.Today)
                        {
                            string fileName = Path.GetFileName(file);
                            if (fileName != null)
                            {
                                string newName = GetBackupFileName(fileName);
                                string pathToBackup = string.Format("{0}\\{1}", smartpointBackupPath, newName); //create the new file path
                                File.Move(file, pathToBackup);
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, NonLocalizableResources.ArchiveLogs_Error);
            }
            finally
            {
                Tracing.LogInformation(NonLocalizableResources.Archive_Logs_Completed);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// get the backup(new) name of file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetBackupFileName(string fileName)
        {
            string date = FileDateFormat;

            return RenameFile(fileName, date);
        }

        /// <summary>
        /// rename the specified file with specified format.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        private string RenameFile(string fileName, string format)
        {
            // For "trace.log" the match is ".log", so the result is the current time in
            // FileDateFormat followed by ".log", and the base name "trace" is dropped. A name that
            // does not end in letters, such as "trace.1", does not match and comes back unchanged.
            return Regex.Replace(fileName, ExtensionPattern, match =>
            {
                // Group 0 is the whole match, so this is the matched extension text itself.
                string sDate = match.Groups[0].Captures[0].Value;

                return (DateTime.Now.ToString(format) + sDate);

            }, RegexOptions.Compiled);
        }
        #endregion
    }
}
