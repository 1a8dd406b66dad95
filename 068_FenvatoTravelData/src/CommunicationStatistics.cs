using System;
using System.Collections.ObjectModel;
using System.Xml.XPath;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents information about travel data communications.
    /// </summary>
    public sealed class CommunicationStatistics {
        /// <summary>
        /// Initializes a new instance of the CommunicationStatistics class.
        /// </summary>
        internal CommunicationStatistics() {
        }

        /// <summary>
        /// Gets the type of communication.
        /// </summary>
        public CommunicationType CommunicationType { get; internal set; }

        /// <summary>
        /// Gets the text of the Terminal Request.
        /// </summary>
        public string TerminalRequest { get; internal set; }

        /// <summary>
        /// Gets the text of the Terminal Response.
        /// </summary>
        public ReadOnlyCollection<string> TerminalResponse { get; internal set; }

        /// <summary>
        /// Gets the Request Document.
        /// </summary>
        public IXPathNavigable RequestDocument { get; internal set; }

        /// <summary>
        /// Gets the root element of the response document returned by the
        /// vendor system.
        /// </summary>
        public IXPathNavigable ResponseElement { get; internal set; }

        /// <summary>
        /// Gets the Response Time.
        /// </summary>
        public TimeSpan ResponseTime { get; internal set; }

        /// <summary>
        /// Gets the type of the vendor system from which the data was retrieved.
        /// </summary>
        public Gds Gds { get; internal set; }

        /// <summary>
        /// Gets the name of the communication factory that retrieved the data.
        /// </summary>
        public string CommunicationFactoryName { get; internal set; }

        /// <summary>
        /// Gets Travcom To XML Conversion Time.
        /// </summary>
        public TimeSpan DirToXMLConversionTIme { get; internal set; }

        /// <summary>
        /// Gets shared Service Time.
        /// </summary>
        /// <remarks>This is the total time spent in SharedServices communication.</remarks>
        public TimeSpan SharedServicesResponseTime { get; internal set; }
    }
}
