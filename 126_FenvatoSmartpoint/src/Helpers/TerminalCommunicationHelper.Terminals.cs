using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The terminal registrations and the names the older plug-ins use for the terminal
    /// notifications (TerminalPreSend is OnTerminalPreSend, and so on).
    /// </summary>
    public partial class TerminalCommunicationHelper
    {
        /// <summary>
        /// The connection each terminal is registered with (keyed by the terminal control).
        /// </summary>
        private readonly Dictionary<object, Connection> terminalConnections = new Dictionary<object, Connection>();

        public event EventHandler<TerminalEventArgs> TerminalPreSend
        {
            add { this.OnTerminalPreSend += value; }
            remove { this.OnTerminalPreSend -= value; }
        }

        public event EventHandler<TerminalEventArgs> TerminalPreResponse
        {
            add { this.OnTerminalPreResponse += value; }
            remove { this.OnTerminalPreResponse -= value; }
        }

        public event EventHandler<TerminalEventArgs> TerminalResponse
        {
            add { this.OnTerminalResponse += value; }
            remove { this.OnTerminalResponse -= value; }
        }

        public event EventHandler<TerminalEventArgs> TerminalConnectionSuccessful
        {
            add { this.OnTerminalConnectionSuccessful += value; }
            remove { this.OnTerminalConnectionSuccessful -= value; }
        }

        /// <summary>
        /// Gets whether <paramref name="terminal"/> has been registered with a connection.
        /// </summary>
        public bool ExistsConnectionTE(TEControl terminal)
        {
            return this.terminalConnections.ContainsKey(terminal);
        }

        /// <summary>
        /// Registers <paramref name="terminal"/> with <paramref name="connection"/> (and the
        /// connection itself when it is new).
        /// </summary>
        public void RegisterConnection(TEControl terminal, Connection connection)
        {
            this.terminalConnections[terminal] = connection;
            if (!this.ExistsConnection(connection))
            {
                this.RegisterConnection(connection);
            }
        }

        /// <summary>
        /// Raises the terminal notification of <paramref name="status"/>.
        /// </summary>
        public void TerminalConnectionRaiseEvent(TerminalConnectionStatus status, TerminalEventArgs e)
        {
            this.RaiseTerminalConnectionEvent(status, e);
        }

        /// <summary>
        /// A Garrino (PARS) connection through the CDS concentrator.
        /// </summary>
        public class GarrinoConnection : ConnectionType
        {
            public string CDSVIP { get; set; }

            public string SIDID { get; set; }

            public string FactoryName { get; set; }

            internal override SessionedCommunicationFactory CreateCommunicationFactory()
            {
                return new GarrinoFactory(this.SIDID, this.CDSVIP, this.FactoryName);
            }
        }

        /// <summary>
        /// A Worldspan connection through the CDS concentrator (same PARS session as Garrino).
        /// </summary>
        public class WorldspanConnection : GarrinoConnection
        {
        }
    }

    /// <summary>
    /// What happened on a terminal connection.
    /// </summary>
    public enum TerminalConnectionStatus
    {
        Connected,
        Error,
        DataReceived
    }
}
