using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// The session of one or more terminals with a reservation host: the factory that talks to
    /// the host for the configured <see cref="ConnectionType"/>, the user settings read from the
    /// host, and the queue of the entries waiting to be sent.
    /// </summary>
    public class Connection
    {
        public Connection(ConnectionType connectionType)
        {
            if (connectionType == null)
            {
                throw new ArgumentNullException("connectionType", "No connection type is configured for the terminal.");
            }

            this.ConnectionType = connectionType;
            this.Guid = Guid.NewGuid();
            this.CommunicationFactory = connectionType.CreateCommunicationFactory();
            this.HostUserSettings = new HostUserSettings(this.CommunicationFactory, this);
            this.CommandEntriesQueue = new CommandEntriesQueue();
            this.LastResponse = new ReadOnlyCollection<string>(new List<string>());
        }

        /// <summary>
        /// Gets the configured connection this session was opened for.
        /// </summary>
        public ConnectionType ConnectionType { get; private set; }

        /// <summary>
        /// Gets the identity of the configured connection this session was opened for.
        /// </summary>
        public Guid ConnectionTypeGuid
        {
            get { return this.ConnectionType.Guid; }
        }

        /// <summary>
        /// Gets the factory that sends the requests of this connection to the host.
        /// </summary>
        public SessionedCommunicationFactory CommunicationFactory { get; private set; }

        /// <summary>
        /// Gets the user settings (PCC, session, home city) of this connection.
        /// </summary>
        public HostUserSettings HostUserSettings { get; private set; }

        /// <summary>
        /// Gets the identity of this connection.
        /// </summary>
        public Guid Guid { get; private set; }

        /// <summary>
        /// Gets the entries waiting to be sent on this connection.
        /// </summary>
        public CommandEntriesQueue CommandEntriesQueue { get; private set; }

        /// <summary>
        /// Gets or sets the response of the last entry.
        /// </summary>
        public ReadOnlyCollection<string> LastResponse { get; set; }

        /// <summary>
        /// Gets the last entry sent.
        /// </summary>
        public string LastEntry { get; private set; }

        /// <summary>
        /// Gets when the last entry was sent.
        /// </summary>
        public DateTime LastEntrySentAt { get; private set; }

        /// <summary>
        /// Gets or sets the token of the host session open on this connection; empty while none
        /// is open.
        /// </summary>
        public string SessionID { get; set; } = string.Empty;

        /// <summary>
        /// Sends a terminal entry to the host and gives its response lines.
        /// </summary>
        public ReadOnlyCollection<string> SendEntry(string entry)
        {
            this.LastEntry = entry;
            this.LastEntrySentAt = DateTime.Now;
            return this.CommunicationFactory.SendTerminalCommand(entry);
        }

        public override string ToString()
        {
            return this.ConnectionType.Description;
        }
    }

    /// <summary>
    /// A configured connection to a reservation host (from the connections file, or a connection
    /// of the Elsavan desktop).
    /// </summary>
    public class ConnectionType
    {
        public string Id { get; set; }

        public string TypeString { get; set; }

        public string Description { get; set; }

        public Gds Gds { get; set; }

        public bool IsDefault { get; set; }

        public string UniversalApiKey { get; set; }

        public string UniversalApiUsername { get; set; }

        public string UniversalApiPassword { get; set; }

        public string UniversalApiEndpoint { get; set; }

        public string BranchId { get; set; }

        /// <summary>
        /// Gets the identity of the configured connection.
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();

        /// <summary>
        /// Gets the host of the connection (the same as <see cref="Gds"/>).
        /// </summary>
        public Gds GdsCode
        {
            get { return this.Gds; }
        }

        /// <summary>
        /// Creates the factory that talks to the host of this connection; none for a connection
        /// type that names no host connection (a plain one).
        /// </summary>
        internal virtual SessionedCommunicationFactory CreateCommunicationFactory()
        {
            return null;
        }

        public override string ToString()
        {
            return this.Description;
        }
    }

    /// <summary>
    /// A connection of the Elsavan desktop: the host is reached through the desktop.
    /// </summary>
    public class GdConnection : ConnectionType
    {
        public ConnectionName ConnectionName { get; set; }

        public string SourceId { get; set; }

        internal override SessionedCommunicationFactory CreateCommunicationFactory()
        {
            return new ElsavanDesktopFactory(this.SourceId);
        }
    }

    /// <summary>
    /// A connection to the host web services (host access profile, user and password).
    /// </summary>
    public class GwsConnection : ConnectionType
    {
        public string HostAccessProfile { get; set; }

        public string UserName { get; set; }

        public SecureString Password { get; set; }

        public string Url { get; set; }

        internal override SessionedCommunicationFactory CreateCommunicationFactory()
        {
            return new ElsavanWebServicesFactory(this.HostAccessProfile, this.UserName, this.Password.ToNormalString(), new Uri(this.Url));
        }
    }

    /// <summary>
    /// The credentials of the Universal API, by API key, from the connections file.
    /// </summary>
    internal class UniversalApiCredentials
    {
        internal string uAPIKey { get; set; }

        internal string username { get; set; }

        internal string password { get; set; }

        internal string endpoint { get; set; }

        internal string branchId { get; set; }
    }

    /// <summary>
    /// An entry waiting to be sent on a connection, with the terminal it belongs to.
    /// </summary>
    public class QueueEntry
    {
        public string Entry { get; set; }

        public TEControl TerminalControl { get; set; }

        internal TEControl.Enter TypeOfEnter { get; set; }
    }

    /// <summary>
    /// The entries of a connection, sent one after the other, each on its terminal, which is told
    /// whether it is the last one of the batch; an entry added while another is being sent (by a
    /// plug-in handling that one) runs at once, inside it.
    /// </summary>
    public class CommandEntriesQueue
    {
        private readonly Queue<QueueEntry> entries = new Queue<QueueEntry>();

        public int Count
        {
            get { return this.entries.Count; }
        }

        public void Enqueue(QueueEntry entry)
        {
            this.entries.Enqueue(entry);
            while (this.entries.Count > 0)
            {
                QueueEntry next = this.entries.Dequeue();
                next.TerminalControl.ExecuteEntry(next, this.entries.Count == 0);
            }
        }

        public void Clear()
        {
            this.entries.Clear();
        }
    }
}
