namespace Fenvato.Marketplace.Updater
{
    using Smartpoint.InstallationData;
    using System;
    using System.Text;
    using System.IO;
    using System.Diagnostics;

    /// <summary>
    /// Appends lines to one log file per user. Any failure while logging is swallowed, so logging
    /// can never stop the updater.
    /// </summary>
    internal static class UpdaterLogger
    {
        static string currentProcessId;
        /// <summary>
        /// The process id is cached as text on first use. Every line starts with it, so lines from
        /// updater processes writing the same file can be told apart.
        /// </summary>
        static string CurrentProcessId
        {
            get
            {
                if (string.IsNullOrEmpty(currentProcessId))
                {
                    currentProcessId = Process.GetCurrentProcess().Id.ToString();
                }

                return currentProcessId;
            }
        }

        internal static void Log(string msg)
        {
            StreamWriter writer = null;

            try
            {
                writer = GetLogFile();
                // Timestamps are UTC in day-month-two-digit-year order with a 24-hour clock.
                writer.WriteLine("[{0}] UTC {1} - {2}", CurrentProcessId, DateTime.UtcNow.ToString("dd-MM-yy HH:mm:ss"), msg);

                // Closing after every line releases the file so the next call, or another process,
                // can open it.
                writer.Close();
            }
            catch (Exception)
            {
                // do not throw any expcetion since this is the last code that needs to throw exceptions
                // but make sure you close the writer!
                if (writer != null)
                {
                    writer.Dispose();
                }

                // swallow error
            }
        }
        /// <summary>
        /// title becomes the header line. Below it each exception in the InnerException chain gets
        /// one line.
        /// </summary>
        internal static void LogException(Exception exc, string title = "")
        {
            StreamWriter writer = null;

            try
            {
                // Only an exact AggregateException is split. Each flattened inner exception is
                // logged on its own with its message as title, and the aggregate itself writes
                // nothing.
                if (exc.GetType() == typeof(AggregateException))
                {
                    foreach (var innerExc in (exc as AggregateException).Flatten().InnerExceptions)
                    {
                        LogException(innerExc, innerExc.Message);
                    }

                    return;
                }

                writer = GetLogFile();
                StringBuilder builder = new StringBuilder();
                // Each level is written as "[TypeName] message", outermost first.
                for (; exc != null; exc = exc.InnerException)
                {
                    builder.AppendLine(string.Format("[{0}] {1}", exc.GetType().Name, exc.Message));
                }
                writer.WriteLine("[{0}] UTC {1} - {2}\r\n{3}", CurrentProcessId, DateTime.UtcNow.ToString("dd-MM-yy HH:mm:ss"), title, builder.ToString());
                writer.Close();
            }
            catch (Exception)
            {
                // do not throw any expcetion since this is the last code that needs to throw exceptions
                // but make sure you close the writer!
                if (writer != null)
                {
                    writer.Dispose();
                }

                // swallow error
            }
        }

        private static StreamWriter GetLogFile()
        {
            // Preview installs log under Fenvato.Preview instead of Fenvato in the roaming
            // application data folder, so the two logs stay apart.
            var logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), InstalledData.IsPreview ? "Fenvato.Preview" : "Fenvato", "Smartpoint", "Logs");
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }

            var logFile = Path.Combine(logPath, "Fenvato.Marketplace.Updater.Log.txt");
            // The file is created when absent and appended to otherwise. It grows across runs with
            // no size limit.
            if (!File.Exists(logFile))
            {
                return new StreamWriter(logFile);
            }
            else
            { 
                return File.AppendText(logFile);
            }
        }
    }
}
