namespace Fenvato.TravelData.Helpers
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Class for tracing code in the TravelData assembly.
    /// </summary>
    internal static class TraveldataTracing
    {
        /// <summary>
        /// The TraceSource for the TravelData assembly.
        /// </summary>
        internal static readonly TraceSource traceSource = new TraceSource("Fenvato.TravelData");

        /// <summary>
        /// The Default source switch for the TravelData assembly.
        /// </summary>
        internal static readonly SourceSwitch DefaultSourceSwitch = traceSource.Switch;
        /// <summary>
        /// Used only by PrintXML: a blank line, the REQUEST or RESPONSE label, a blank line, the
        /// indented XML, then a blank line.
        /// </summary>
        private const string ResponseFormat = "\n\n {0} \n\n{1}\n\n";

        /// <summary>
        /// Writes an error raised by the factory.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="error">The error.</param>
        /// <param name="factoryName">Name of the factory.</param>
        internal static void WriteFactoryError(string method, string error, string factoryName)
        {
            // Event id 2000 is also used by WriteFactoryWarning, so listeners must filter on the
            // event type to tell errors from warnings.
            traceSource.TraceEvent(
                TraceEventType.Error,
                2000,
                "The factory {0} generated an error in method {1}: {2}",
                factoryName,
                method,
                error);
            // Flushing after every event pushes the entry to the listeners at once, so it is not
            // lost if the process ends before the source is closed.
            traceSource.Flush();
        }

        /// <summary>
        /// Closes every listener attached to the shared source. Events traced after this call are
        /// not written by those listeners.
        /// </summary>
        internal static void CloseTraceSource()
        {
            traceSource.Close();
        }

        /// <summary>
        /// Writes a failed request.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="request">The request.</param>
        /// <param name="error">The error.</param>
        /// <param name="factoryName">Name of the factory.</param>
        internal static void WriteFactoryFailedRequest(string method, string request, string error, string factoryName)
        {
            // Event id 3000 sets failed requests apart from plain factory errors (2000) in the
            // same log.
            traceSource.TraceEvent(
                TraceEventType.Error,
                3000,
                "The factory {0} generated an error in method {1}: {2} for the following request {3}",
                factoryName,
                method,
                error,
                MaskSensitiveInformationHelper.MaskRequest(request));
            traceSource.Flush();
        }

        /// <summary>
        /// Writes a warning raised by the factory.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="warningMessage">The warning message.</param>
        /// <param name="factoryName">Name of the factory.</param>
        internal static void WriteFactoryWarning(string method, string warningMessage, string factoryName)
        {
            // A warning shares event id 2000 with WriteFactoryError and differs only by its
            // Warning event type.
            traceSource.TraceEvent(
                TraceEventType.Warning,
                2000,
                "The factory {0} generated a warning in method {1}: {2}",
                factoryName,
                method,
                MaskSensitiveInformationHelper.MaskRequest(warningMessage));
            traceSource.Flush();
        }

        /// <summary>
        /// Writes the factory transaction.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="response">The response.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="factoryName">Name of the factory.</param>
        internal static void WriteFactoryTransaction(string request, string response, TimeSpan duration, string factoryName)
        {
            // The duration uses the invariant "g" format, so the log reads the same under any
            // culture. For example, 1.5 seconds is written as 0:00:01.5.
            traceSource.TraceEvent(
                TraceEventType.Information,
                1000,
                "The factory {0} successfully completed a transaction in {1}.",
                factoryName,
                duration.ToString("g", DateTimeFormatInfo.InvariantInfo));

            // The request and response go out as separate Verbose records, so a switch set to
            // Information keeps the summary line and drops the payloads.
            traceSource.TraceData(TraceEventType.Verbose, 1000, MaskSensitiveInformationHelper.MaskRequest(request));
            traceSource.TraceData(TraceEventType.Verbose, 1000, MaskSensitiveInformationHelper.MaskRequest(response));
            traceSource.Flush();

            // The category check stops the counter constructors from failing on a machine where
            // "Fenvato Travel Data" was never installed. The setting lets the counters be
            // switched off even where the category exists.
            if (Properties.Settings.Default.UsePerformanceCounters && PerformanceCounterCategory.Exists("Fenvato Travel Data"))
            {
                // The counters are declared outside the try so the finally block can dispose them.
                PerformanceCounter durationCounter = null;
                PerformanceCounter durationBaseCounter = null;
                PerformanceCounter transactionCounter = null;
                try
                {
                    // averageTransactionDuration
                    durationCounter = new PerformanceCounter("Fenvato Travel Data", "Average transaction duration", false);
                    // An average-timer counter needs a base counter. The value counter takes the
                    // summed ticks and the base counts the samples, so each reading is the ticks
                    // added divided by the samples added.
                    durationBaseCounter = new PerformanceCounter("Fenvato Travel Data", "Average transaction duration base", false);
                    transactionCounter = new PerformanceCounter("Fenvato Travel Data", "Total number of transactions", false);
                    // The value grows by the elapsed ticks and the base by one, so that each
                    // transaction counts as a single sample. For example, a 2-second call adds
                    // 20,000,000 ticks and one sample.
                    durationCounter.IncrementBy(duration.Ticks);
                    durationBaseCounter.Increment();
                    // The total count is a separate counter and is not the base of the average.
                    transactionCounter.Increment();
                }
                finally
                {
                    durationCounter.Dispose();
                    durationBaseCounter.Dispose();
                    transactionCounter.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the indented XML wrapped in ResponseFormat. When the text does not start with
        /// '&lt;' after leading whitespace, or does not parse as XML, the input is returned
        /// unchanged.
        /// </summary>
        private static string PrintXML(string xml, bool isRequest)
        {
            // The builder stays empty on every failing path, and the return statement uses that to
            // fall back to the raw input.
            StringBuilder sb = new StringBuilder();
            try
            {
                // will ignore line breaks and space.
                if (xml.TrimStart().StartsWith("<", StringComparison.Ordinal))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // Load the XmlDocument with the XML.
                        using (XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.Unicode))
                        {
                            XmlDocument document = new XmlDocument();
                            // With a null resolver the document resolves no external DTDs or
                            // entities while it loads.
                            document.XmlResolver = null;

                            // Malformed XML throws an XmlException here. The catch below handles
                            // it and the raw text is returned.
                            document.LoadXml(xml);

                            writer.Formatting = Formatting.Indented;
                            // WriteContentTo writes the child nodes of the document, so the
                            // indented output contains the full XML.
                            document.WriteContentTo(writer);
                            writer.Flush();
                            // The position must be reset to 0 before reading, or the reader would
                            // start at the end of the written data and return nothing.
                            memoryStream.Flush();

                            // Create the XML.
                            memoryStream.Position = 0;
                            // The stream was written with Encoding.Unicode, and the reader detects
                            // the byte-order mark that this encoding writes first.
                            StreamReader sr = new StreamReader(memoryStream);
                            string formattedXML = sr.ReadToEnd();

                            sb.AppendFormat(ResponseFormat, isRequest ? "REQUEST" : "RESPONSE", formattedXML);
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }

            // An empty builder means no formatting took place, so the caller gets the original
            // text back.
            return sb.Length > 0 ? sb.ToString() : xml;
        }
    }
}
