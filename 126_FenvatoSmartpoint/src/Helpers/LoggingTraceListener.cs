/*
 * Trace listener that appends trace messages to a collection supplied by the caller, so anything
 * observing that collection sees trace output as it arrives.
 */
namespace Fenvato.Smartpoint.Helpers
{
    using System.Collections.ObjectModel;
    using System.Diagnostics;

    internal class LoggingTraceListener : TraceListener
    {
        private readonly ObservableCollection<string> log;

        public LoggingTraceListener(ObservableCollection<string> log)
        {
            this.log = log;
        }

        public override void Write(string message)
        {
            var currentDateTime = System.DateTime.Now;

            // Write prefixes the current local time in brackets; WriteLine adds no timestamp, only
            // a trailing newline.
            message = currentDateTime.ToString("[dd/MM/yyyy HH:mm:ss.tt]") + message;
            log.Add(message);
        }

        public override void WriteLine(string message)
        {
            message += System.Environment.NewLine;
            log.Add(message);
        }
    }
}
