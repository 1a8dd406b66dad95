using System;
using System.Timers;
using System.Management;
using System.Windows;
using Fenvato.HostAccess.HostSupport.Interface;
using System.Reflection;
using Fenvato.HostAccess;


namespace Fenvato.HostAccess.TerminalModule
{
    /// <summary>
    /// the connection manager used by the 
    /// terminal
    /// </summary>
    internal class TEConnectivityManager
    {
        /// <summary>
        /// Event that is raised when an attempt to connect
        /// to the GDS is successfully completed
        /// </summary>
        internal event EventHandler ConnectedToHost
        {
            add { this.m_evConnectedToHost += value; }
            remove { this.m_evConnectedToHost -= value; }
        }
        /// <summary>
        /// the event handler for the connected to host event
        /// </summary>
        private EventHandler m_evConnectedToHost;
        /// <summary>
        /// the method that handles the raising of the 
        /// connected to host event
        /// </summary>
        /// <param name="e">the event args passed from
        /// the host plugin</param>
        protected virtual void OnConnectedToHost(EventArgs e)
        {
            if (m_evConnectedToHost != null)
                m_evConnectedToHost(this, e);
        }

        /// <summary>
        /// Event that is raised when a user has disconnected 
        /// from the GDS
        /// </summary>
        internal event EventHandler DisconnectedFromHost
        {
            add { this.m_evDisconnectedFromHost += value; }
            remove { this.m_evDisconnectedFromHost -= value; }
        }
        /// <summary>
        /// the event handler for the disconnected from host 
        /// event
        /// </summary>
        private EventHandler m_evDisconnectedFromHost;
        /// <summary>
        /// the method that handles the raising of the host
        /// disconnected event
        /// </summary>
        /// <param name="e">the event args passed from
        /// the host plugin</param>
        protected virtual void OnDisconnectedFromHost(EventArgs e)
        {
            if (m_evDisconnectedFromHost != null)
                m_evDisconnectedFromHost(this, e);
        }

        /// <summary>
        /// event that indicates that data has 
        /// been received from a host
        /// </summary>
        internal event DataEventHandler DataReceivedFromHost
        {
            add { this.m_evDataReceivedFromHost += value; }
            remove { this.m_evDataReceivedFromHost -= value; }
        }
        /// <summary>
        /// the data event handler for the 
        /// data received from host event
        /// </summary>
        private DataEventHandler m_evDataReceivedFromHost;
        /// <summary>
        /// the method that handles the raising of the data
        /// received event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDataReceivedFromHost(DataEventArgs e)
        {
            if (m_evDataReceivedFromHost != null)
                m_evDataReceivedFromHost(this, e);
        }

        /// <summary>
        /// event that indicates that a connection
        /// error has occurred during an attempt
        /// to connect to the GDS
        /// </summary>
        internal event ConnectErrorEventHandler ConnectError
        {
            add { this.m_evConnectError += value; }
            remove { this.m_evConnectError -= value; }
        }
        /// <summary>
        /// the event handler for the connect error event
        /// </summary>
        private ConnectErrorEventHandler m_evConnectError;
        /// <summary>
        /// the method that handles the raising of the 
        /// connect error event
        /// </summary>
        /// <param name="e">the event args that indicate
        /// the reason for the connect error (ie bad password)
        /// </param>
        protected virtual void OnConnectError(ConnectErrorEventArgs e)
        {
            if (m_evConnectError != null)
                m_evConnectError(this, e);
        }

        #region private class methods
        /// <summary>
        /// the method that is bound to the disconnected from host
        /// event raised within the host plugin
        /// </summary>
        /// <param name="sender">the object that raised the event</param>
        /// <param name="e">the event args raised by the host plugin</param>
        private void hostPluginInterface_DisconnectedFromHost(object sender, EventArgs e)
        {
            // The flag is cleared before subscribers run, so handlers see the disconnected state.
            this.Connected = false;
            this.OnDisconnectedFromHost(e);
        }
        /// <summary>
        /// the method that is bound to the raising of the 
        /// DataReceivedFromHost event within the host plugin
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">the event args raised by the host plugin</param>
        private void hostPluginInterface_DataReceivedFromHost(object sender, DataEventArgs e)
        {
            this.OnDataReceivedFromHost(e);
        }
        /// <summary>
        /// the method that is bound to the raising of the connect
        /// error event within the host plugin
        /// </summary>
        /// <param name="sender">the object that raised the event</param>
        /// <param name="e">the event args raised by the host plugin</param>
        private void hostPluginInterface_ConnectError(object sender, ConnectErrorEventArgs e)
        {
            this.Connected = false;
            this.OnConnectError(e);
        }
        /// <summary>
        /// the method that is bound to the raising of the
        /// connected to host event within the host plugin
        /// </summary>
        /// <param name="sender">the object that raised the event</param>
        /// <param name="e">the event args raised by the host plugin</param>
        private void hostPluginInterface_ConnectedToHost(object sender, EventArgs e)
        {
            // The flag is set before subscribers run, so a handler can send requests immediately.
            this.Connected = true;
            this.OnConnectedToHost(e);
        }
        #endregion

        /// <summary>
        /// the identifier that uniquely identifies a given
        /// terminal
        /// </summary>
        internal string TerminalIdentifier
        {
            get
            {
                if (this.hostPluginInterface != null)
                    return this.hostPluginInterface.TerminalIdentifier;
                else
                    return "No Terminal Identifier";
            }
        }
        
        /// <summary>
        /// the method used to convert a GdsHost enumeration
        /// value to a code that the DataLink API can understand
        /// </summary>
        /// <param name="host">the host to convert to a code</param>
        /// <returns>the code in the form of a string value</returns>
        internal static string ConvertGdsHostToGdsCode(Enumerations.GdsHost host)
        {
            // Unknown hosts map to an empty code.
            string returnCode = String.Empty;

            switch (host)
            {
                case Enumerations.GdsHost.APOLLO:
                    returnCode = "A";
                    break;
                case Enumerations.GdsHost.ELSAVAN:
                    returnCode = "W";
                    break;
                case Enumerations.GdsHost.WORLDSPAN:
                    returnCode = "T";
                    break;
                case Enumerations.GdsHost.AMADEUS:
                    returnCode = "R";
                    break;
                case Enumerations.GdsHost.SABRE:
                    returnCode = "G";
                    break;
            }

            return returnCode;

        }
        /// <summary>
        /// Constructor that creates a new instance of the TEConnectivityManager class.
        /// </summary>
        /// <param name="Gds">the host that the interface is 
        /// going to connect to</param>
        /// <param name="gdsenvironment">the environment that is 
        /// going to be connected to</param>
        internal TEConnectivityManager(Enumerations.GdsHost Gds, Enumerations.GdsEnvironment gdsenvironment)
        {

            this.TerminalID = string.Empty;
            this.HostAlias = string.Empty;
            this.Username = string.Empty;
            this.ClientID = string.Empty;
            this.Password = string.Empty;
            this.Gds = Gds;
            this.GdsEnvironment = gdsenvironment;

            // The Elsavan/Apollo plugin is always created, whatever the Gds argument is.
            this.hostPluginInterface = new Fenvato.HostAccess.ElsavanApolloHostPlugin.ElsavanApolloHostPlugin();

            // hook up events to handle once the connection has
            // been established
            this.hostPluginInterface.ConnectedToHost += new EventHandler(hostPluginInterface_ConnectedToHost);
            this.hostPluginInterface.ConnectError += new ConnectErrorEventHandler(hostPluginInterface_ConnectError);
            this.hostPluginInterface.DataReceivedFromHost += new DataEventHandler(hostPluginInterface_DataReceivedFromHost);
            this.hostPluginInterface.DisconnectedFromHost += new EventHandler(hostPluginInterface_DisconnectedFromHost);
        }

        /// <summary>
        /// The identifier(s) with which the terminal will connect to a
        /// GDS host
        /// </summary>
        internal string TerminalID;

        /// <summary>
        /// Not used.
        /// Identifier available to that can be used by the plugin
        /// to connect to the GDS by alias instead of Terminal ID
        /// </summary>
        internal string HostAlias;

        /// <summary>
        /// The username (seat or agent) with which the interface 
        /// will connect to a GDS
        /// </summary>
        internal string Username;

        /// <summary>
        /// The password associated with the username with 
        /// which the interface will connect to a GDS
        /// </summary>
        internal string Password;

        internal string ConnectionName;

        internal bool Connected;

        internal bool bMappedCharacters;

        internal string ClientID;

        private Assembly hostPluginAssembly;
        private IHostSupportPlugin hostPluginInterface;
        private bool bHostPluginIsValid;
        private Type HostPluginType;
        private Enumerations.GdsHost Gds;
        private Enumerations.GdsEnvironment GdsEnvironment;


        /// <summary>
        /// Initiates an asynchronous connect to a GDS
        /// </summary>
        /// <param name="terminalId">The GDS Identifier</param>
        /// <param name="username">The username used to connect to the GDS</param>
        /// <param name="password">The password used to connect to the GDS</param>
        internal void ConnectToHostAsync(string terminalId, 
            string username, 
            string password,
            string server,
            string endpoint,
            string port )
        {
            this.TerminalID = terminalId;
            this.HostAlias = string.Empty;

            this.Username = username;

            this.Password = password;

            // A call made while already connected only updates the stored credentials and does not
            // reconnect.
            if (!this.Connected)
            {
                // A disconnect removes the plugin's handlers, so they are attached again here;
                // each is removed first so that a handler is never attached twice.
                this.hostPluginInterface.ConnectedToHost -= new EventHandler(hostPluginInterface_ConnectedToHost);
                this.hostPluginInterface.ConnectedToHost += new EventHandler(hostPluginInterface_ConnectedToHost);
                this.hostPluginInterface.ConnectError -= new ConnectErrorEventHandler(hostPluginInterface_ConnectError);
                this.hostPluginInterface.ConnectError += new ConnectErrorEventHandler(hostPluginInterface_ConnectError);
                this.hostPluginInterface.DataReceivedFromHost -= new DataEventHandler(hostPluginInterface_DataReceivedFromHost);
                this.hostPluginInterface.DataReceivedFromHost += new DataEventHandler(hostPluginInterface_DataReceivedFromHost);
                this.hostPluginInterface.DisconnectedFromHost -= new EventHandler(hostPluginInterface_DisconnectedFromHost);
                this.hostPluginInterface.DisconnectedFromHost += new EventHandler(hostPluginInterface_DisconnectedFromHost);
                this.hostPluginInterface.ConnectToHostAsync(this.TerminalID, this.Username, this.Password,server, endpoint, port, this.ConnectionName);
            }
        }

        /// <summary>
        /// Sends a request to the GDS
        /// and will specify the specific object
        /// that is going to handle the response
        /// </summary>
        /// <param name="strHostRequest">the host GDS command to execute</param>
        /// <param name="strResponseDestinationWindow">the undelying type of
        /// the control that is to handle the response, such as the pure terminal,
        /// crs or sell window</param>
        internal void SendRequestToHostAsync(string strHostRequest, string strResponseDestinationWindow)
        {
            this.hostPluginInterface.SendRequestToHostAsync(strHostRequest, strResponseDestinationWindow,this.bMappedCharacters);
   
        }

        internal void SendProgrammaticRequestToHostAsync(string strHostRequest, string strResponseDestinationWindow)
        {
            this.hostPluginInterface.SendProgrammaticRequestToHostAsync(strHostRequest, strResponseDestinationWindow);
        }

        /// <summary>
        /// Disconnects from a host
        /// </summary>
        internal void DisconnectFromHostAsync()
        {
            // Does nothing when not connected. After a disconnect the plugin's handlers are
            // detached until the next ConnectToHostAsync attaches them again.
            if (this.Connected)
            {
                this.hostPluginInterface.DisconnectFromHostAsync();
                // once the connection has been disconnected, 
                // remove event handlers
                this.Connected = false;
                // Removing a new delegate works because delegate equality compares the target and
                // the method.
                this.hostPluginInterface.ConnectedToHost -= new EventHandler(hostPluginInterface_ConnectedToHost);
                this.hostPluginInterface.ConnectError -= new ConnectErrorEventHandler(hostPluginInterface_ConnectError);
                this.hostPluginInterface.DataReceivedFromHost -= new DataEventHandler(hostPluginInterface_DataReceivedFromHost);
                this.hostPluginInterface.DisconnectedFromHost -= new EventHandler(hostPluginInterface_DisconnectedFromHost);

            }
        }

        /// <summary>
        /// returns a formatted string with the connection id 
        /// in it
        /// </summary>
        /// <returns>string with connection id</returns>
        public override string ToString()
        {
            // With a null ConnectionName the result is "()".
            return string.Format("({0})", this.ConnectionName).Trim();
        }
    }
}
