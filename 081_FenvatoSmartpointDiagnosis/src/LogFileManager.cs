/*
 * Writes diagnostics to one append-only text file under the user's roaming application data
 * folder, and posts crash and hang reports as JSON to a remote endpoint. Construction creates the
 * folder and, only when the file is missing, writes a header with system details and the plugin
 * list. Crash and hang reports capture the UI thread's stack, suspending the dispatcher thread
 * when called from another thread, then append it to the file before posting. Each write opens and
 * closes its own StreamWriter in append mode.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows;
using Fenvato.CrypticConverter;
using Newtonsoft.Json;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Diagnosis
{
    class LogFileManager
    {
        /// <summary>
        /// Static, so every instance and every write uses this one path.
        /// </summary>
        private static readonly string LogFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fenvato", "Diagnosys", "Log.txt");

        public LogFileManager() : this(LogFilePath)
        {
        }

        /// <summary>
        /// Directory.Create does nothing if the folder already exists. The header is written only
        /// on a run that finds the file missing.
        /// </summary>
        private LogFileManager(string logFilePath)
        {
            FileInfo fileInfo = new FileInfo(logFilePath);
            fileInfo.Directory.Create();

            if (!File.Exists(logFilePath)) AddHeaderFile();
        }

        private void AddHeaderFile()
        {
            // Append mode creates the file when it does not exist yet.
            using (StreamWriter writer = new StreamWriter(LogFilePath, true))
            {
                writer.WriteLine("========================================================");
                writer.WriteLine("System information");
                writer.WriteLine("========================================================");

                writer.WriteLine(SystemInformation());

                writer.WriteLine("========================================================");
                writer.WriteLine("Start up detected");
                writer.WriteLine("========================================================");

                writer.WriteLine(ListPlugins());

                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Builds a multi-line summary of OS, bitness, system directory, processor count, user and
        /// runtime version. If reading Environment throws, the catch discards it and returns
        /// whatever had been appended.
        /// </summary>
        private string SystemInformation()
        {
            StringBuilder sb = new StringBuilder(string.Empty);
            try
            {
                sb.AppendFormat("Operation System:  {0}{1}", Environment.OSVersion, Environment.NewLine);

                if (Environment.Is64BitOperatingSystem)
                    sb.AppendLine("\t\t  64 Bit Operating System");
                else
                    sb.AppendLine("\t\t  32 Bit Operating System");


                sb.AppendFormat("SystemDirectory:  {0}{1}", Environment.SystemDirectory, Environment.NewLine);
                sb.AppendFormat("ProcessorCount:  {0}{1}", Environment.ProcessorCount, Environment.NewLine);
                sb.AppendFormat("UserDomainName:  {0}{1}", Environment.UserDomainName, Environment.NewLine);
                sb.AppendFormat("UserName: {0}{1}", Environment.UserName, Environment.NewLine);
                sb.AppendFormat("LogicalDrives:{0}", Environment.NewLine);
                sb.AppendFormat("Version:  {0}", Environment.Version);
            }
            catch
            {
                
            }

            return sb.ToString();
        }


        /// <summary>
        /// Runs for first-chance exceptions, before any catch block. Only
        /// UnsupportedCrypticEntryException is written, with a timestamp and the rejected command;
        /// other types are ignored.
        /// </summary>
        internal void LogDomainException(FirstChanceExceptionEventArgs firstChanceExceptionEventArgs)
        {
            if (firstChanceExceptionEventArgs.Exception is UnsupportedCrypticEntryException)
            {
                var exception = (UnsupportedCrypticEntryException)firstChanceExceptionEventArgs.Exception;
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("========================================================");
                sb.AppendFormat("Unsuported entry detected at {0} : {1}", DateTime.Now, exception.Command);
                sb.AppendLine();
                sb.AppendLine("========================================================");

                using (StreamWriter writer = new StreamWriter(LogFilePath, true))
                {
                    writer.Write(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Lists each host plugin with its index, assembly path, file version, creation time and
        /// size in bytes. The index counts every plugin, so if plugin 1's file is missing the
        /// output goes #0 then #2.
        /// </summary>
        private string ListPlugins()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("LIST OF PLUGINS:");
            int iPlugin = 0;
            foreach (var p in CoreHelper.Instance.Plugins)
            {
                var plugin = (Fenvato.Smartpoint.Common.HostPlugin)p;
                // AssemblyName is used as a file path, and plugins whose file is not found are
                // skipped.
                FileInfo info = new FileInfo(plugin.AssemblyName);

                if (info.Exists)
                {
                    FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(plugin.AssemblyName);
                    sb.AppendLine(string.Format("#{0} - \t{1} \n\tV.{2} \n\tDate: {3} \n\tSize: {4} \n", iPlugin.ToString(CultureInfo.InvariantCulture), plugin.AssemblyName, myFileVersionInfo.FileVersion, info.CreationTime.ToString("dd/MM/yy HH:mm", CultureInfo.InvariantCulture), info.Length.ToString(CultureInfo.InvariantCulture)));
                }
                iPlugin++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Records a crash in the file, with the exception text when present and the UI thread
        /// stack, then posts both remotely.
        /// </summary>
        internal void PrintCrashUIThreadStack(UnhandledExceptionEventArgs args)
        {
            string header = "Crash detected at " + DateTime.Now;
            StackTrace stackTrace;
            // On the UI thread the current stack is taken directly. From another thread, a trace
            // of the dispatcher thread needs that thread suspended, so it is suspended only around
            // the capture.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                stackTrace = new StackTrace(true);
            }
            else
            {
                Application.Current.Dispatcher.Thread.Suspend();
                stackTrace = new StackTrace(Application.Current.Dispatcher.Thread, true);
                Application.Current.Dispatcher.Thread.Resume();
            }

            // Stays empty when there is no exception object, so the posted report then carries
            // only the UI stack.
            string argsex = string.Empty;
            using (StreamWriter writer = new StreamWriter(LogFilePath, true))
            {
                writer.WriteLine("========================================================");
                writer.WriteLine(header);
                writer.WriteLine("========================================================");

                if (args != null && args.ExceptionObject != null)
                {
                    argsex = args.ExceptionObject.ToString();
                    // The E001, E002 and E003 prefixes mark the entry kinds in the file: exception
                    // text, UI thread stack, failed post.
                    writer.WriteLine("E001 - Exception detected: " + args.ExceptionObject);
                    writer.WriteLine("****************************");
                }
                writer.WriteLine("E002 - Stack trace UI thread");
                writer.WriteLine(stackTrace.ToString());
            }

            FireBaseLog("CRASH", argsex, stackTrace.ToString());
        }

        /// <summary>
        /// Called from the hang checker's background thread. It always suspends the dispatcher
        /// thread to read its stack, and pauses it only for the capture.
        /// </summary>
        internal void PrintHangUIThreadStack()
        {
            string header = "Hang detected at" + DateTime.Now;
            Application.Current.Dispatcher.Thread.Suspend();
            var stackTrace = new StackTrace(Application.Current.Dispatcher.Thread, true);
            Application.Current.Dispatcher.Thread.Resume();

            using (StreamWriter writer = new StreamWriter(LogFilePath, true))
            {
                writer.WriteLine("========================================================");
                writer.WriteLine(header);
                writer.WriteLine("========================================================");
                writer.WriteLine("E002 - Stack trace UI thread");
                writer.WriteLine(stackTrace.ToString());
            }

            FireBaseLog("HANG", string.Empty, stackTrace.ToString());
        }

        /// <summary>
        /// callStack receives the exception's ToString() text from crashes and an empty string from
        /// hangs.
        /// </summary>
        private static void FireBaseLog(string type, string callStack, string stackTrace)
        {
            SendLogToFireBase(new SmartpointException() { Type = type, ExceptionThreadCallStack = callStack, ExceptionUIThreadCallStack = stackTrace });
        }

        /// <summary>
        /// Serialises the report with Json.NET and POSTs it as UTF-8. The URL is built from the
        /// current session's pcc, sin and the report type, so crash and hang reports go to separate
        /// paths.
        /// </summary>
        private static void SendLogToFireBase(SmartpointException ex)
        {
            try
            {
                var json = JsonConvert.SerializeObject(ex);

                byte[] bytes = Encoding.UTF8.GetBytes(json);
                // These values come from the current terminal control's connection. A failure
                // here, like a network error, ends in the catch.
                var pcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
                var sin = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier;
                var request = WebRequest.Create(string.Format("https://diagnostic-logs.example/Logs/{0}/{1}/{2}/Exceptions.json", pcc, sin, ex.Type));
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                request.Method = "POST";

                request.GetRequestStream().Write(bytes, 0, bytes.Length);
                // The response is requested only to complete the call, and its content is not
                // read.
                request.GetResponse();
            }
            catch (Exception)
            {
                // Any failure becomes one line in the local file, so the crash or hang handler
                // never sees an exception from the post.
                using (StreamWriter writer = new StreamWriter(LogFilePath, true))
                {
                    writer.WriteLine("E003 - Unable to post data to firebase");
                }
            }
        }
    }
}
