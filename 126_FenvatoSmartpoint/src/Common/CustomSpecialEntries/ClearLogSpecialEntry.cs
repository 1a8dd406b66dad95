/*
 * Empties the two trace log files whose paths TracingHelper provides and prints one summary
 * message chosen from the per-file outcomes. Execute accepts only the exact text "#CLEARLOG".
 * ClearLog checks and clears each file through ClearLogFile and records a Status per file. It then
 * maps the pair of statuses to a resource message shown in the current terminal.
 */
using System.IO;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Logging;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    public class ClearLogSpecialEntry : ISpecialEntry
    {
        private readonly string entry;

        // COMMAND
        private const string ClearLogEntry = "#CLEARLOG";

        private enum Status
        {
            NoFileFound = -1,
            Success = 0,
            Failure = 1,
            PartialSuccess = 2
        };

        public ClearLogSpecialEntry(string specialEntry)
        {
            this.entry = specialEntry;
        }

        /// <summary>
        /// Perform operations based on Special Entry
        /// </summary>
        public bool Execute()
        {
            // The switch compares case-sensitively, so "#clearlog" or the command with extra
            // spaces falls to default and returns false, leaving the entry unhandled.
            switch (this.entry)
            {
                case ClearLogEntry: // CLEAR LOG
                    this.ClearLog();
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Clear Log Contents
        /// </summary>
        private void ClearLog()
        {
            string smartpointlogPath = TracingHelper.GetSmartpointLogFilePath();
            string soalogPath = TracingHelper.GetWcfLogFilePath();
            string result = string.Empty;
            // Both statuses start as NoFileFound and change only when the file exists, so a
            // missing file never counts as a failure.
            var soaStatus = Status.NoFileFound;
            var smartpointStatus = Status.NoFileFound;

            if (File.Exists(soalogPath)) 
            {
                soaStatus = ClearLogFile(soalogPath) ? Status.Success : Status.Failure;
            }                        

            if (File.Exists(smartpointlogPath))
            { 
                smartpointStatus = ClearLogFile(smartpointlogPath) ? Status.Success : Status.Failure;
            }

            // Outcomes: both missing gives the not-exist message; any mix of Success and
            // NoFileFound gives cleared; any mix of Failure and NoFileFound gives error; the final
            // else is reached only when one file succeeded and the other failed.
            if (soaStatus == Status.NoFileFound && smartpointStatus == Status.NoFileFound)
            {
                result = Properties.Resources.LOG_FILE_NOT_EXIST;
            }
            else if ((soaStatus == Status.Success && smartpointStatus == Status.Success) 
            || (soaStatus == Status.NoFileFound && smartpointStatus == Status.Success)
            || (soaStatus == Status.Success && smartpointStatus == Status.NoFileFound))
            {
                result = Properties.Resources.CLEARED_LOG;
            }
            else if ((soaStatus == Status.Failure && smartpointStatus == Status.Failure) 
            || (soaStatus == Status.NoFileFound && smartpointStatus == Status.Failure)
            || (soaStatus == Status.Failure && smartpointStatus == Status.NoFileFound))
            {
                result = Properties.Resources.ERROR_CLEARING_LOG;
            }
            else
            {
                result = Properties.Resources.CLEARED_LOG_PARTIALLY;
            }

            UIHelper.Instance.ShowMessageInTerminal(result, UIHelper.Instance.CurrentTEControl, true);
        }

        /// <summary>
        /// Clear Log File Contents
        /// </summary>
        /// <param name="path">Log File Path</param>
        /// <returns>true if file clears, false otherwise</returns>
        /// <remarks>If the log is currently being written it will throws an exception.</remarks>
        private static bool ClearLogFile(string path)
        {
            try
            {
                // Resetting attributes clears a read-only flag that would otherwise stop the
                // writer from opening the file.
                File.SetAttributes(path, FileAttributes.Normal);
                // Opening with append set to false truncates the file to zero length; writing an
                // empty string adds nothing.
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    sw.Write(string.Empty);
                }

                return true;
            }
            catch
            {
                // smth bad happened...
                return false;
            }
        }
    }
}
