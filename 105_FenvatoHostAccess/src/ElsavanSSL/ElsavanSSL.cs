/*
 * Adapts ElsavanSSLTunnel to the communications plugin contract: connect, send and disconnect pass
 * straight to the tunnel, and the tunnel's callbacks come back as the Connected, Disconnected and
 * DataReceived events. The two callback delegates are created once in the constructor and handed
 * to the tunnel on every Connect. Dispose releases the tunnel and must be the last call, as the
 * other methods use the tunnel without a null check.
 */
using System;
using System.Net;
using Fenvato.HostAccess.Communications.Plugin.Interface;

namespace Fenvato.HostAccess.ElsavanSSL
{
    /// <summary>
    /// Communications plugin that reaches the host endpoint through the SSL tunnel server.
    /// </summary>
    [CommunicationsPlugin()]
    internal class ElsavanSSL : ICommunicationsPlugin, IDisposable
    {
        private ElsavanSSLTunnel tunnel;
        /// <summary>
        /// Kept in fields so the same delegate instances live as long as this object.
        /// </summary>
        private readonly ServerConnection.ResponseCallbackDelegate responseCallback;
        private readonly ServerConnection.EventCallbackDelegate tunnelDisconnectedCallback;

        internal ElsavanSSL(bool isUdp, string connectionId)
        {
            responseCallback = new ServerConnection.ResponseCallbackDelegate(ServerResponse_Handler);
            tunnelDisconnectedCallback = new ServerConnection.EventCallbackDelegate(ServerDisconnected_Handler);
            tunnel = new ElsavanSSLTunnel(isUdp, connectionId);
        }

        /// <summary>
        /// Connects to the SSL server and asks it for the endpoint; Connected follows once the
        /// tunnel is authenticated, Disconnected when the connect fails.
        /// </summary>
        public void ConnectToServer(string sSSLServer, IPEndPoint endpoint, string username, string password)
        {
            // The Authenticated check follows Connect directly, so the result is known when
            // Connect returns. Any exception becomes a Disconnected event and is not rethrown to
            // the caller.
            try
            {
                tunnel.Connect(sSSLServer, username, password, endpoint, responseCallback, tunnelDisconnectedCallback);
                if (tunnel.Authenticated())
                {
                    OnConnected(EventArgs.Empty);
                }
                else
                {
                    OnDisconnected(EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                OnDisconnected(EventArgs.Empty);
            }
        }

        public void SendAsync(string data)
        {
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
            Connected?.Invoke(this, e);
        }

        public event EventHandler Disconnected;
        protected virtual void OnDisconnected(EventArgs e)
        {
            Disconnected?.Invoke(this, e);
        }

        public event DataEventHandler DataReceived;
        protected virtual void OnDataReceived(DataEventArgs e)
        {
            DataReceived?.Invoke(this, e);
        }

        private void ServerResponse_Handler(byte[] data, int datalength)
        {
            // Copies exactly datalength bytes, so listeners get an array of the data's own size
            // that is separate from the one the tunnel passed, for example 100 bytes out of a
            // 4096-byte buffer.
            byte[] received = new byte[datalength];
            Array.Copy(data, received, datalength);
            OnDataReceived(new DataEventArgs(received));
        }

        private void ServerDisconnected_Handler()
        {
            OnDisconnected(EventArgs.Empty);
        }

        public void Dispose()
        {
            if (tunnel != null)
            {
                tunnel.Dispose();
                tunnel = null;
            }

            GC.SuppressFinalize(this);
        }
    }
}
