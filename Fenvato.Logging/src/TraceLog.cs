using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Fenvato.Logging
{
    /// <summary>
    /// A plain text log of a program's steps: each call appends one line (time, where, what,
    /// details) to "&lt;program&gt;.log" in the Fenvato Smartpoint log folder of the user's roaming
    /// application data (…\Fenvato\Smartpoint\Logs).
    /// </summary>
    public static class TraceLog
    {
        private static readonly object SyncRoot = new object();

        /// <summary>The file the lines are appended to.</summary>
        public static string LogFilePath
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fenvato", "Smartpoint", "Logs");
                return Path.Combine(folder, Process.GetCurrentProcess().ProcessName + ".log");
            }
        }

        /// <summary>Appends "time | source | message | details" as one line.</summary>
        public static void WriteLog(string message, string details, string source)
        {
            string line = string.Join(" | ",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                source, message, details);
            string path = LogFilePath;
            lock (SyncRoot)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
    }
}
