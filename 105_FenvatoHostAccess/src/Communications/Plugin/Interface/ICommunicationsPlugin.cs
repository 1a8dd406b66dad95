/*
 * Defines the contract a communications plugin fulfils: connect to an endpoint with a server name
 * and credentials, send text or raw bytes, disconnect, and report connection changes and incoming
 * data through three events. The two result-code enums list the possible outcomes of connecting
 * and sending.
 */
using System;
using System.Net;

namespace Fenvato.HostAccess.Communications.Plugin.Interface
{
    internal delegate void DataEventHandler(object sender, DataEventArgs e);
  
    internal enum ConnectResultCodes
    {
        CONNECT_OK,
        INVALID_PARAMETER,
        INVALID_ENDPOINT,
        CANNOT_RESOLVE_ENDPOINT, 
        ENDPOINT_NOT_AVAILABLE,
        ENDPOINT_DENIED_CONNECTION,
        SSL_SERVER_CERT_INVALID,
        UNKNOWN_TCP_ERROR,
        UNKNOWN_ERROR
    }

    internal enum SendResultCodes
    {
        SEND_OK,
        INVALID_PARAMETER,
        SSL_NOT_READY, 
        SSL_TERMINATED, 
        UNKNOWN_ERROR
    }

    internal interface ICommunicationsPlugin
    {

        void ConnectToServer(string server, IPEndPoint endpoint, string username, string password);
        void SendAsync(string data);
        void SendAsync(byte[] data);
        void DisconnectFromServer();

        event EventHandler Connected;
        event EventHandler Disconnected;
        event DataEventHandler DataReceived;
    }
}
