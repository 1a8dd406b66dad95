/*
 * Adapts an ElsavanIPTunnel to the ICommunicationsPlugin contract. Calls from the host side go
 * straight to the tunnel, and the tunnel reports back through two delegates created in the
 * constructor. Those delegates turn received bytes into DataReceived events and a closed
 * connection into a Disconnected event. Connected is raised once Connect returns, and an exception
 * during connect raises Disconnected instead.
 */
using System;
using System.Net;
using Fenvato.HostAccess.Communications.Plugin.Interface;

namespace Fenvato.HostAccess.ElsavanIP
{
    [CommunicationsPlugin()]
    internal class ElsavanIP : ICommunicationsPlugin, IDisposable
    {
        private ElsavanIPTunnel tunnel;
        private ElsavanIPConnection.ResponseCallbackDelegate responseCallback;
        private ElsavanIPConnection.EventCallbackDelegate tunnelDisconnectedCallback;
        
        internal ElsavanIP(bool isUdp, string connectionId)
        {
            // The delegates are kept in fields so the same instances are handed to the tunnel on
            // every connect.
            responseCallback = new ElsavanIPConnection.ResponseCallbackDelegate(ServerResponse_Handler);
            tunnelDisconnectedCallback = new ElsavanIPConnection.EventCallbackDelegate(ServerDisconnected_Handler);
            // A null trace source turns off the tunnel's TraceSource output; HostAccessTracing
            // calls still run.
            tunnel = new ElsavanIPTunnel(null, isUdp, connectionId);
        }
        
        public void ConnectToServer(string sSSLServer, IPEndPoint endpoint, string username, string password)
        {
            try
            {
                 // The sServerSSL argument is not passed on; the tunnel receives only the
                 // endpoint, credentials and callbacks.
                 tunnel.Connect(username, password, endpoint, responseCallback, tunnelDisconnectedCallback);

                // push the connected event		
                OnConnected(new EventArgs());
            }
            catch (Exception e)
            {
                // Authentication and I/O failures rethrown by the connection end up here and are
                // reported only as a Disconnected event.
                OnDisconnected(new EventArgs());
            }

        }

        public void SendAsync(string data)
        {
            // The bytes are written on the caller's thread by the tunnel's synchronous stream
            // write.
            tunnel.Send(data);
        }

        public void SendAsync(byte[] data)
        {
            tunnel.Send(data, data.Length);
        }

        public void DisconnectFromServer()
        {
            tunnel.Disconnect();
          
        }
        public event EventHandler Connected;
        protected virtual void OnConnected(EventArgs e)
        {
            if (Connected != null)
                Connected(this, e);
        
        }

        public event EventHandler Disconnected;
        protected virtual void OnDisconnected(EventArgs e)
        {
            if (Disconnected != null)
                Disconnected(this, e);
        }

        public event DataEventHandler DataReceived;
        protected virtual void OnDataReceived(DataEventArgs e)
        {
            if (DataReceived != null)
                DataReceived(this, e);
        }
        
        /// <summary>
        /// The array already has exactly datalength bytes, so only the array is forwarded.
        /// </summary>
        private void ServerResponse_Handler(byte[] data, int datalength)
        {           
            this.OnDataReceived(new DataEventArgs(data));
        }

        /// <summary>
        /// Called by the tunnel after it has closed its socket because the host ended the
        /// connection or receiving failed.
        /// </summary>
        private void ServerDisconnected_Handler()
        {
             OnDisconnected(new EventArgs());
        }

        /// <summary>
        /// Only managed cleanup happens; the tunnel is disposed and dropped so later calls cannot
        /// reach it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (tunnel != null)
                    tunnel.Dispose();
                tunnel = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
