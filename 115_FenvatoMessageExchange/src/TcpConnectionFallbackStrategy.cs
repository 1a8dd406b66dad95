/*
 * Holds the callbacks the TCP bus uses when a port fails. It can show an error box, save a new
 * listening port for this process's host, or reread the configuration to learn the peer's current
 * port. host is this process's own endpoint, and client is the peer it sends to.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Fenvato.MessageExchange.ServerConfigurations;

namespace Fenvato.MessageExchange
{
    public class TcpConnectionFallbackStrategy : IConnectionFallbackStrategy
    {
        private readonly MessageBusConfigurations configurations;
        private readonly MessageBusHost host;
        private readonly MessageBusHost client;
        private const int ErrorOption = 0x10;
        private const string NoTcpPortsMessage = "No available ports detected. Please contact your system administrator.";

        public TcpConnectionFallbackStrategy(MessageBusConfigurations configurations, MessageBusHost host, MessageBusHost client)
        {
            this.host = host;
            this.client = client;
            this.configurations = configurations;
        }

        public void FailedToStartListening()
        {
            // A failure in a TmcGui host gets no dialog; only the bus's error log records it.
            if (host != MessageBusHost.TmcGui)
            {
                ShowGlobalError(NoTcpPortsMessage);
            }
        }

        public void ListenerPortChanged(int newPort)
        {
            // This shouldn't happen, but just in case
            TcpSocketMessageBusFactory.GetEndpointForHost(host, configurations.Endpoints).Port = newPort;
            // Saves through MessageBusConfigurations, which writes to the application data file
            // where the peer's next reload will find the new port.
            configurations.SaveConfiguration();
        }

        public int TryToUpdateClientPort(TcpSocketEndpointElement endpoint)
        {
            // Rereads the file, so a port the peer saved through its own ListenerPortChanged
            // becomes visible here.
            configurations.ReloadConfiguration();
            return TcpSocketMessageBusFactory.GetEndpointForHost(client, configurations.Endpoints).Port;
        }

        private static void ShowGlobalError(string message)
        {
            // The dialog uses the process's main window as its owner and blocks the calling thread
            // until it is closed.
            MessageBox(Process.GetCurrentProcess().MainWindowHandle, message, "Error", ErrorOption);
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int MessageBox(IntPtr hWnd, String text, String caption, int options);
    }
}
