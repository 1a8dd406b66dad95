/*
 * Carries MessageBus traffic over loopback TCP: each bus listens for peers and also connects out
 * to every configured client endpoint. A dedicated accept thread gives each accepted socket its
 * own receive thread. That thread first sends a 4-byte handshake value, then reads frames made of
 * a 4-byte length followed by that many BSON bytes, and passes each frame to HandleMessage.
 * Outgoing messages go through ClientConnection, which reconnects when needed, checks the peer's
 * handshake and writes the same frame format. A shared cancellation token, set in Dispose, stops
 * the loops.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Fenvato.Core.Services;

namespace Fenvato.MessageExchange
{
    public class TcpSocketMessageBus : MessageBus, IDisposable
    {
        // Should be user-configurable, but there is no UI for this and end-users
        // can be expected to fiddle with the configuration file.
        private const int ReceiveTimeout = 1000;

        // This should be a big number to prevent data loss between the TMC and the Plugin
        private const int DataPollTimeout = 200000;

        // What the client expects to receive after connecting.
        private const int HandshakeDataID = 0xABCD;

        /// <summary>
        /// Every receive thread is kept so Dispose can join it; finished threads stay in the bag.
        /// </summary>
        private readonly ConcurrentBag<Thread> clientThreads = new ConcurrentBag<Thread>();
        private readonly ClientConnection[] clientConnections;
        private readonly Thread acceptThread;
        private readonly IConnectionFallbackStrategy connectionFallbackStrategy;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Checked by the accept, receive and read loops; Dispose cancels it to make them exit.
        /// </summary>
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        /// <summary>
        /// Lets the constructor wait until the accept thread is running before it connects out.
        /// </summary>
        private readonly AutoResetEvent startAcceptEvent = new AutoResetEvent(false);

        private TcpListener listener;

        public TcpSocketMessageBus(TcpSocketMessageBusConfiguration configuration, 
            IConnectionFallbackStrategy connectionFallbackStrategy = null, ILoggingService loggingService = null)
        {
            if (configuration == null)
            {
                throw new InvalidOperationException("tcpSocketMessageBus configuration section cannot be found!");
            }

            this.connectionFallbackStrategy = connectionFallbackStrategy;
            this.loggingService = loggingService;

            // A background thread, so a bus that is never disposed does not keep the process
            // alive.
            acceptThread = new Thread(AcceptThread)
            {
                IsBackground = true
            };

            // The listener must exist before the accept thread starts, because that thread calls
            // AcceptSocket on it straight away.
            StartListener(configuration.ServerPort);

            acceptThread.Start();
            // Waits only for the accept thread to start, not for a connection. Then one
            // ClientConnection is built per endpoint, and each tries to connect once in its
            // constructor.
            startAcceptEvent.WaitOne();

            clientConnections = configuration.ClientEndpoints
                .Cast<TcpSocketEndpointElement>()
                .Select(e => new ClientConnection(e, this))
                .ToArray();
        }

        public void Dispose()
        {
            // Stopping the listener makes a blocked AcceptSocket throw a SocketException, which
            // ends the accept thread.
            listener.Stop();
            cancellation.Cancel();

            foreach (var client in clientConnections)
            {
                client.Close();
            }

            // Receive threads exit when their loop next checks cancellation, about one
            // ReceiveTimeout (1000 ms) later, or as soon as the peer closes.
            acceptThread.Join();
            foreach (var thread in clientThreads)
            {
                thread.Join();
            }
        }

        protected override void SendMessage(byte[] data)
        {
            foreach (var client in clientConnections)
            {
                // Sent to each client in turn; a failure is logged inside TrySend and does not
                // stop the other sends.
                client.TrySend(data);
            }
        }

        /// <summary>
        /// Returns this source file's path, which CallerFilePath fills in, for use in log entries.
        /// </summary>
        private static string SourceFilePath([CallerFilePath] string path = "")
        {
            return path;
        }

        /// <summary>
        /// Starts listening on the loopback address only and returns the bound port. If the port is
        /// in use or access is denied, it tries once more with port 0 so the system picks a free
        /// port, and reports that port through ListenerPortChanged so peers can find it. A failure
        /// on port 0 is logged and reported through FailedToStartListening.
        /// </summary>
        private int StartListener(int port)
        {
            var localPort = 0;

            try
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                // With port 0, the real port is known only after Start, so it is read back from
                // LocalEndpoint.
                localPort = (listener.LocalEndpoint as IPEndPoint)?.Port ?? 0;
                loggingService?.LogInfo($"TcpMessageBus started on port {localPort}");
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.AddressAlreadyInUse || e.SocketErrorCode == SocketError.AccessDenied)
                {
                    if (port > 0)
                    {
                        // If zero then we're trying to generate a random port to use
                        var newLocalPort = StartListener(0);
                        // Example: the configured port is busy, the retry binds whatever free port
                        // the system picks, and the fallback strategy writes that number into the
                        // endpoint file.
                        connectionFallbackStrategy?.ListenerPortChanged(newLocalPort);
                    }
                }

                // Listening on a generated port has failed as well
                // Notify the connectionFallbackStrategy
                if (port == 0)
                {
                    loggingService?.LogError(new Exception("TcpMessageBus listening failed"));
                    connectionFallbackStrategy?.FailedToStartListening();
                }
            }
            catch (Exception e)
            {
                // Other exceptions are only logged, and the constructor carries on.
                loggingService?.LogError(e, SourceFilePath(), nameof(StartListener), $"TcpMessageBus listening failed: { e.Message }");
            }

            return localPort;
        }

        private void AcceptThread()
        {
            // Signalled before the first AcceptSocket, so the constructor can go on while this
            // thread blocks.
            startAcceptEvent.Set();

            try
            {
                do
                {
                    // Blocks until a peer connects. Cancellation is checked only after a
                    // connection arrives, so Dispose depends on listener.Stop to break this wait.
                    var socket = listener.AcceptSocket();
                    var receiveThread = new Thread(() => Receive(socket));
                    receiveThread.IsBackground = true;
                    receiveThread.Start();
                    clientThreads.Add(receiveThread);
                } while (!cancellation.IsCancellationRequested);
            }
            catch (SocketException)
            {
                // happens on close
            }
            catch (Exception e)
            {
                loggingService?.LogError(e, SourceFilePath(), nameof(AcceptThread), $"TcpMessageBus accept thread exception: { e.Message }");
            }
        }

        private void Receive(Socket socket)
        {
            try
            {
                // The logged number comes from the socket's local endpoint, which is this bus's
                // listening port.
                var localPort = (socket.LocalEndPoint as IPEndPoint)?.Port ?? 0;
                loggingService?.LogInfo($"TcpMessageBus incoming connection from {localPort}");

                // Send the handshake
                socket.Send(BitConverter.GetBytes(HandshakeDataID));

                // The timeout makes Receive throw TimedOut every second, so the loops below get a
                // chance to check cancellation.
                socket.ReceiveTimeout = ReceiveTimeout;
                do
                {
                    bool timedout;
                    // A timeout before any length byte simply loops again; null with no timeout
                    // means the peer closed.
                    var messageLengthBytes = ReceiveData(socket, sizeof(int), out timedout);
                    if (timedout)
                    {
                        continue;
                    }

                    if (messageLengthBytes == null)
                    {
                        return;
                    }

                    // The length prefix uses BitConverter's machine byte order, as TrySend writes
                    // it. A negative length makes the array allocation in ReceiveData throw, and
                    // the catch below then ends this connection.
                    var messageLength = BitConverter.ToInt32(messageLengthBytes, 0);
                    byte[] messageBytes;
                    // Once the length has been read, the body is awaited across timeouts until
                    // cancellation, so the next read never starts in the middle of a frame.
                    do
                    {
                        messageBytes = ReceiveData(socket, messageLength, out timedout);
                    }
                    while (timedout && !cancellation.IsCancellationRequested);
                    if (timedout)
                    {
                        continue;
                    }

                    if (messageBytes == null)
                    {
                        return;
                    }

                    // Dispatch only queues handlers on the thread pool, so this loop goes straight
                    // back to reading.
                    HandleMessage(messageBytes);
                }
                while (!cancellation.IsCancellationRequested);
            }
            catch (Exception)
            {
                // Nothing much we can do at this point.
            }
            finally
            {
                // An ObjectDisposedException from Shutdown or Close is swallowed.
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Reads exactly length bytes and loops because Receive can return fewer. It returns null
        /// with timedout false when the peer closes. It returns null with timedout true when a
        /// timeout hits before this call got any byte, or after cancellation. Other socket errors
        /// are rethrown. Example: with length 4, if 2 bytes arrive and then a timeout hits, it
        /// keeps waiting for the other 2 unless cancellation was requested.
        /// </summary>
        private byte[] ReceiveData(Socket socket, int length, out bool timedout)
        {
            var receivedBytes = 0;
            var data = new byte[length];
            timedout = false;

            do
            {
                var currentlyReceived = 0;

                try
                {
                    currentlyReceived = socket.Receive(data, receivedBytes, length - receivedBytes, SocketFlags.None);
                }
                catch (SocketException e)
                {
                    if (e.SocketErrorCode == SocketError.TimedOut)
                    {
                        if (receivedBytes > 0 && !cancellation.IsCancellationRequested)
                        {
                            // Inside a do-while, continue jumps to the length check, which is
                            // still unmet, so the read is retried.
                            continue;
                        }
                        timedout = true;
                        return null;
                    }
                    throw;
                }

                // Receive returning 0 means the peer has closed its side.
                if (currentlyReceived == 0)
                {
                    return null;
                }

                receivedBytes += currentlyReceived;
            }
            while (receivedBytes != length);

            return data;
        }

        // Handles the client side of the protocol, which is to (1) attempt to connect and
        // maintain that connection and (2) send messages over it
        private class ClientConnection : IDisposable
        {
            private readonly TcpSocketEndpointElement endpoint;
            private readonly TcpSocketMessageBus tcpBus;
            /// <summary>
            /// Replaced on every reconnect and set to null after a failed one; TrySend holds
            /// clientLock while it uses this field.
            /// </summary>
            private TcpClient client;
            private readonly object clientLock = new object();

            public ClientConnection(TcpSocketEndpointElement endpoint, TcpSocketMessageBus tcpBus)
            {
                this.endpoint = endpoint;
                this.tcpBus = tcpBus;

                // The first attempt runs while the bus is still being built; a failure is only
                // logged, and the next send tries again.
                TryToConnect();
            }

            public void TrySend(byte[] data)
            {
                lock (clientLock)
                {
                    try
                    {
                        // Each send reconnects first if needed. A message sent while the peer is
                        // unreachable is logged as a failure and dropped, not queued.
                        if (TryToConnect())
                        {
                            var stream = client.GetStream();
                            // Frame: a 4-byte length in BitConverter's byte order, then the BSON
                            // data, matching what Receive reads on the other side.
                            var messageLength = BitConverter.GetBytes(data.Length);
                            stream.Write(messageLength, 0, messageLength.Length);
                            stream.Write(data, 0, data.Length);
                            stream.Flush();
                        }
                    }
                    catch (Exception e)
                    {
                        tcpBus.loggingService?.LogError(e, SourceFilePath(), nameof(TrySend), $"TcpMessageBus failed to send to {endpoint.Port}: { e.Message }");
                    }
                }
            }

            public void Close()
            {
                client?.Close();
            }

            /// <summary>
            /// A connected socket that polls readable either has unread data or was closed by the
            /// peer. Peeking one byte tells the two apart, with 0 meaning closed, and the peek
            /// leaves any data in place.
            /// </summary>
            private static bool IsConnected(TcpClient client)
            {
                if (client != null && client.Client != null && client.Client.Connected)
                {
                    try
                    {
                        if (client.Client.Poll(0, SelectMode.SelectRead))
                        {
                            var buffer = new byte[1];
                            return client.Client.Receive(buffer, SocketFlags.Peek) != 0;
                        }
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                    // Not readable means no pending data and no close seen, so the client is
                    // treated as connected.
                    return true;
                }

                return false;
            }

            private bool TryToConnect()
            {
                try
                {
                    // Initially client will be null, but if a client has 
                    // disconnected but the GC hasn't cleaned up the Client
                    // object yet it will not be connected

                    if (!IsConnected(client))
                    {
                        // Clean up resources of the current client.
                        client?.Close();

                        // This TcpClient constructor connects synchronously and throws
                        // SocketException if the connection fails.
                        client = new TcpClient(endpoint.Host, endpoint.Port);
                        tcpBus.loggingService?.LogInfo($"TcpMessageBus connected to {endpoint.Port}");                   

                        // Check if we got the right service by reading the initial data
                        var response = new byte[sizeof(int)];
                        // Waits up to DataPollTimeout microseconds (200000, so 0.2 s) for the
                        // handshake; if nothing arrives, response stays all zero and the
                        // comparison below fails.
                        if (client.Client.Poll(DataPollTimeout, SelectMode.SelectRead))
                        {
                            client.Client.Receive(response);
                        }
                        // Any other value means a different service answered on this port. The
                        // SocketException thrown here goes to the catch below, which gives it the
                        // same cleanup as a failed connect.
                        if (BitConverter.ToInt32(response, 0) != HandshakeDataID)
                        {
                            throw new SocketException(10061);
                        }
                        tcpBus.loggingService?.LogInfo("TcpMessageBus handshake OK");
                    }
                    return true;
                }
                catch (SocketException e)
                {
                    // Clearing client makes the next IsConnected check fail, so the next send
                    // connects again from scratch.
                    client = null;

                    // Only refused connections consult the fallback strategy, which rereads the
                    // endpoint file for the peer's current port.
                    if (e.SocketErrorCode == SocketError.ConnectionRefused)
                    {
                        // Use the connectionFallbackStrategy to see if the current client port is 
                        // up to date, update it if required (i.e. a new port's been chosen)
                        var currentClientPort = tcpBus.connectionFallbackStrategy?.TryToUpdateClientPort(endpoint);

                        // Retries only when the port actually changed, so an unchanged port ends
                        // the recursion. Example: the file now says 3301 while the endpoint says
                        // 3300, so the port becomes 3301 and the connect is tried again.
                        if (currentClientPort != null && currentClientPort != endpoint.Port)
                        {
                            // This changes the shared endpoint element, so every later reconnect
                            // uses the new port.
                            endpoint.Port = (int)currentClientPort;
                            return TryToConnect();
                        }
                    }

                    tcpBus.loggingService?.LogError(e, SourceFilePath(), nameof(TryToConnect), $"TcpMessageBus failed to connect to {endpoint.Port}: { e.Message }. Error code: {e.SocketErrorCode}");
                }
                catch (Exception e)
                {
                    tcpBus.loggingService?.LogError(e, SourceFilePath(), nameof(TryToConnect), $"TcpMessageBus failed to connect to {endpoint.Port}: { e.Message }");
                }
                return false;
            }

            #region IDisposable Members

            public void Dispose()
            {
                Close();
            }

            #endregion
        }
    }
}
