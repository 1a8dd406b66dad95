using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Xml;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// The factory of an Elsavan desktop connection: terminal entries and structured requests go
    /// to the reservation host through the desktop's host access connection
    /// (<see cref="Fenvato.HostAccess.HostAccess"/>), the one named, or else its default one.
    /// </summary>
    public class ElsavanDesktopFactory : ElsavanFactory
    {
        private const int EntryTimeoutInSeconds = 30;

        private readonly string connectionName;

        /// <summary>Whether an entry or a structured request is waiting for the host's answer.</summary>
        private volatile bool isTransactionInProgress;

        /// <summary>Initializes a factory on the default connection of the desktop.</summary>
        /// <param name="sourceId">The source (client) id the desktop knows this program by.</param>
        public ElsavanDesktopFactory(string sourceId)
            : this(sourceId, string.Empty, false, false, string.Empty)
        {
        }

        /// <summary>Initializes a factory on a connection of the desktop.</summary>
        /// <param name="sourceId">The source (client) id the desktop knows this program by.</param>
        /// <param name="connectionName">The connection to use; empty for the desktop's default one.</param>
        /// <param name="apolloMode">Whether the host is Apollo.</param>
        /// <param name="emulation">Whether the terminal entries are sent as emulated entries of the connection.</param>
        /// <param name="transactionSource">The code of the program that makes the transactions.</param>
        public ElsavanDesktopFactory(string sourceId, string connectionName, bool apolloMode, bool emulation, string transactionSource)
        {
            if (string.IsNullOrEmpty(sourceId))
            {
                throw new ArgumentNullException("sourceId");
            }

            this.SourceId = sourceId;
            this.connectionName = connectionName;
            this.ApolloMode = apolloMode;
            this.Emulation = emulation;
            this.TransactionSource = transactionSource;
        }

        public override string Name
        {
            get { return "ElsavanDesktopFactory"; }
        }

        /// <summary>The source (client) id the desktop knows this program by.</summary>
        public string SourceId { get; private set; }

        /// <summary>Whether an entry or a structured request of this factory is waiting for the host's answer.</summary>
        public bool IsTransactionInProgress
        {
            get { return this.isTransactionInProgress; }
        }

        /// <summary>Whether the terminal entries are sent as emulated (formatted) entries.</summary>
        public bool Emulation { get; private set; }

        /// <summary>
        /// The line of the desktop's terminal screen the last answer starts at ("A" is the top);
        /// empty while none is known.
        /// </summary>
        public string LineAddress { get; internal set; }

        /// <summary>The host access connection the factory uses.</summary>
        public string ConnectionName
        {
            get { return string.IsNullOrEmpty(this.connectionName) ? HostAccessConnection.GetDefaultConnection() : this.connectionName; }
        }

        /// <summary>The "pillow" character the Elsavan terminal shows between the items of an entry.</summary>
        public string PillowCharacter
        {
            get { return "\u00A4"; }
        }

        private static Fenvato.HostAccess.HostAccess HostAccessConnection
        {
            get { return Fenvato.HostAccess.HostAccess.Instance; }
        }

        /// <summary>The identity the desktop checks a structured request against.</summary>
        private string Identity
        {
            get { return "<ConnectionDefinition><type>SMARTPOINT</type><id>" + SecurityElement.Escape(this.SourceId) + "</id></ConnectionDefinition>"; }
        }

        /// <summary>
        /// Sends one terminal entry and returns the lines of its answer; with move-down characters
        /// the next pages are asked for until one holds <paramref name="stopAtThisValue"/> or no
        /// longer shows <paramref name="moreIndicator"/>.
        /// </summary>
        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
        {
            OnSendingTerminalCommand(new SendingTerminalCommandEventArgs(terminalEntry));
            Stopwatch time = Stopwatch.StartNew();
            var lines = new List<string>();
            List<string> page = this.SendEntry(terminalEntry);
            lines.AddRange(page);
            if (!string.IsNullOrEmpty(moveDownCharacters))
            {
                List<string> previous = null;
                while (!IsLastPage(page, stopAtThisValue, moreIndicator))
                {
                    page = this.SendEntry(moveDownCharacters);
                    if (removeDuplicateLines && previous != null)
                    {
                        page = page.Where(line => !previous.Contains(line)).ToList();
                    }

                    if (page.Count == 0)
                    {
                        break;
                    }

                    lines.AddRange(page);
                    previous = page;
                }
            }

            Statistics = new CommunicationStatistics
            {
                CommunicationType = CommunicationType.TerminalEntry,
                TerminalRequest = terminalEntry,
                TerminalResponse = lines.AsReadOnly(),
                ResponseTime = time.Elapsed,
                CommunicationFactoryName = Name,
                Gds = this.ApolloMode ? Gds.Apollo : Gds.Elsavan
            };
            ReadOnlyCollection<string> response = lines.AsReadOnly();
            OnReceivedTerminalResponse(new ReceivedTerminalResponseEventArgs(terminalEntry, response));
            return response;
        }

        private static bool IsLastPage(List<string> page, string stopAtThisValue, string moreIndicator)
        {
            if (!string.IsNullOrEmpty(stopAtThisValue) && page.Any(line => line.Contains(stopAtThisValue)))
            {
                return true;
            }

            return string.IsNullOrEmpty(moreIndicator) || !page.Any(line => line.Contains(moreIndicator));
        }

        /// <summary>Sends the entry on the connection and reads the lines of the answer (RESPONSE/LINE).</summary>
        private List<string> SendEntry(string entry)
        {
            string request = "<entry>" + SecurityElement.Escape(entry) + "</entry>";
            this.isTransactionInProgress = true;
            try
            {
                if (this.Emulation)
                {
                    HostAccessConnection.MakeEntryFmtOn(this.ConnectionName, request, EntryTimeoutInSeconds);
                }
                else
                {
                    HostAccessConnection.MakeEntryOn(this.ConnectionName, request, EntryTimeoutInSeconds);
                }
            }
            finally
            {
                this.isTransactionInProgress = false;
            }

            var lines = new List<string>();
            string answer = HostAccessConnection.ResponseXML;
            if (!string.IsNullOrEmpty(answer))
            {
                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(answer);
                lines.AddRange(document.SelectNodes("/RESPONSE/LINE").Cast<XmlNode>().Select(line => line.InnerText));
            }

            return lines;
        }

        /// <summary>
        /// Sends a structured request on the connection and returns the host's answer.
        /// </summary>
        /// <exception cref="InvalidOperationException">The host gave no answer, or the connection refused the request.</exception>
        protected override XmlNode SendXmlRequest(XmlNode request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            OnSendingXmlRequest(new SendingXmlRequestEventArgs(null, request));
            Stopwatch time = Stopwatch.StartNew();
            string answer;
            this.isTransactionInProgress = true;
            try
            {
                answer = HostAccessConnection.ExecuteXMLQueryOn(this.ConnectionName, request.OuterXml, this.Identity);
            }
            finally
            {
                this.isTransactionInProgress = false;
            }

            time.Stop();
            if (string.IsNullOrEmpty(answer))
            {
                throw new InvalidOperationException("The host gave no answer on connection " + this.ConnectionName + ".");
            }

            var document = new XmlDocument { XmlResolver = null };
            document.LoadXml(answer);
            if (document.DocumentElement.Name == "ERROR")
            {
                throw new InvalidOperationException(document.DocumentElement.InnerText);
            }

            Statistics = new CommunicationStatistics
            {
                CommunicationType = CommunicationType.StructuredData,
                RequestDocument = request,
                ResponseElement = document.DocumentElement,
                ResponseTime = time.Elapsed,
                CommunicationFactoryName = Name,
                Gds = this.ApolloMode ? Gds.Apollo : Gds.Elsavan
            };
            OnReceivedXmlResponse(new ReceivedXmlResponseEventArgs(null, request, document.DocumentElement));
            return document.DocumentElement;
        }
    }
}
