/*
 * Specializes ElsavanIPConnection for the plugin: it stores the caller's data and disconnect
 * callbacks and registers its own handler as the connection's receive callback. Each non-empty
 * chunk is forwarded unchanged. A zero-length chunk, which the base class delivers when the host
 * closes or receiving fails, closes the socket and calls the disconnect callback. Sends of
 * zero-length or negative-length data are dropped before reaching the socket.
 */
using System.Net;
using System.Diagnostics;
using Fenvato.HostAccess.Helpers;

using System.Net.Sockets;

namespace Fenvato.HostAccess.ElsavanIP
{
    internal sealed class ElsavanIPTunnel : ElsavanIPConnection
    {
        private bool tunnelIsUDP;

        private ElsavanIPConnection.ResponseCallbackDelegate elsavanIPReceiveData;

        private ElsavanIPConnection.ResponseCallbackDelegate protocolHandlerResponseDelegate;
        private ElsavanIPConnection.EventCallbackDelegate protocolHandlerTunnelDisconnectedDelegate;

        private string connectionId = "";

        internal ElsavanIPTunnel(TraceSource trcsource, bool isForUdp, string connectionId)
        {
            this.tunnelIsUDP = isForUdp;
            this.isUdp = isForUdp;
            this.connectionId = connectionId;
            this.elsavanIPReceiveData = new ResponseCallbackDelegate(ServerResponse_Handler);
            this.traceSource = trcsource;
        }

        /// <summary>
        /// The caller's callbacks must be stored before base.Connect starts reading, because the
        /// first chunk can arrive at once; the empty strings show up only in exception messages.
        /// </summary>
        internal void Connect(string userid, string password, IPEndPoint endpoint, ElsavanIPConnection.ResponseCallbackDelegate callbackDelegate, EventCallbackDelegate disconnectedDelegate)
        {
            this.protocolHandlerResponseDelegate = callbackDelegate;
            this.protocolHandlerTunnelDisconnectedDelegate = disconnectedDelegate;
            bool status = base.Connect("", "", endpoint, elsavanIPReceiveData, this);
        }

        internal void Disconnect()
        {
            Close();
        }


        internal void Send(string data)
        {
            // ASCII encoding turns each non-ASCII character into '?', one byte per character.
            byte[] aryDataBuffer = System.Text.Encoding.ASCII.GetBytes(data);
            Send(aryDataBuffer, aryDataBuffer.Length);
        }

        internal void Send(byte[] data, int datalength)
        {
            // Zero-length and negative-length sends are skipped, so the socket is never written
            // with an empty buffer.
            if (datalength > 0)
            {
                base.Send(data, datalength);
            }
        }

        private void ServerResponse_Handler(byte[] data, int datalength)
        {
            if (datalength > 0)
            {
                protocolHandlerResponseDelegate(data, datalength);
            }
            else
            {
                if (traceSource != null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, (int)TraceEventNumber.ConnectionClosed, "Elsavan host connection has been closed.");
                }
                // The socket is closed first, so the disconnect callback runs with no open
                // connection.
                this.Disconnect();
                protocolHandlerTunnelDisconnectedDelegate();
            }
        }
    }
}
