using System;

namespace Fenvato.HostAccess.HostSupport.Interface
{
    /// <summary>
    ///  This interface has properties and methods to support the plugin interface
    /// </summary>
	internal interface IHostSupportPlugin {		
		/// <summary>
		/// Triggers a call to connect the socket to the host.
		/// </summary>
        void ConnectToHostAsync(string strGTID, string username, string password, string server, string endpoint, string port, string sConnection);

		/// <summary>
		/// Sends data to the host
		/// </summary>
        void SendRequestToHostAsync(string strHostRequest, string strResponseDestinationWindow, bool bMapped);

		/// <summary>
		/// Sends data to the host
		/// </summary>
        void SendRequestToHostAsync(byte[] byHostRequest, string strResponseDestinationWindow);
        
		/// <summary>
		/// Sends data to the host
		/// </summary>
        void SendRequestToHostAsync(byte[] byHostRequest, int iHostRequestLength, string strResponseDestinationWindow);

        /// <summary>
        /// This performs a direct unmapped send to the host, but does not require window handle.  Used for licensing
        /// </summary>
        void SendProgrammaticRequestToHostAsync(string strHostRequest, string strResponseDestinationWindow);

        /// <summary>
        /// Disconnects, stops timers and response queueing services.
        /// </summary>
		void DisconnectFromHostAsync();
        /// <summary>
        /// Identifier of the terminal bound to this connection.
        /// </summary>
        string TerminalIdentifier { get;  }

        event EventHandler ConnectedToHost;

        event EventHandler DisconnectedFromHost;

        event DataEventHandler DataReceivedFromHost;

        event ConnectErrorEventHandler ConnectError;
    }

    /// <summary>
    /// Reasons reported through ConnectError when connecting to the host fails.
    /// </summary>
    internal enum ConnectErrorResult
    {
        DENIED_AT_NETWORK_LEVEL,
        TIMEOUT,
        ENDPOINT_PARAMETER_INVALID,
        UNIDENTIFIED
    }

    internal delegate void ConnectErrorEventHandler(object sender, ConnectErrorEventArgs e);
    internal delegate void DataEventHandler(object sender, DataEventArgs e);    

    /// <summary>
    /// Possible write modes for the SetScreen function
    /// </summary>
	internal enum LineWriteMode
	{
        AFTER_CARET,
        NEXT_LINE,
        SEE_STARTLINE
    } 
}
