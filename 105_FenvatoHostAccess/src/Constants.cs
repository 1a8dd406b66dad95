/*
 * Gathers the text constants of the SSL tunnel link: the names its settings are looked up under,
 * fixed setting values, the packet and connection type tags, and the trace messages.
 */
namespace Fenvato.HostAccess
{
    /// <summary>
    /// Setting names, packet tags and trace texts of the SSL tunnel to the host.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Setting names for the proxy the tunnel may pass through, and for the packet type and
        /// server redirect choices.
        /// </summary>
        internal const string ConfigParamNameSSLProxyIP = "SSLProxyIP";
        internal const string ConfigParamNameSSLProxyPort = "SSLProxyPort";
        internal const string ConfigParamNameSSLProxyUserName = "SSLProxyUserName";
        internal const string ConfigParamNameSSLProxyPassword = "SSLProxyPassword";
        internal const string ConfigParamNameSSLPacketType = "SSLPacketType";
        internal const string ConfigParamNameSSLServerRedirect = "SSLServerRedirect";
        internal const string SSLServerRedirectDisable = "disable";
        internal const string GDSRedirectUrl = "DataLink_GDSRedirectUrl";
        /// <summary>
        /// Prefix in the SRV form of service then protocol, ending with a dot so a domain name can
        /// follow.
        /// </summary>
        internal const string SslServerDiscoveryPrefix = "_sslproxy._tcp.";
        /// <summary>
        /// Port 443, the standard HTTPS port, kept as a string.
        /// </summary>
        internal const string SSLTunnelProtocolHandlerPort = "443";

        /// <summary>
        /// Four-letter packet type tags, then one-letter tags for TCP and UDP connections.
        /// </summary>
        internal const string SSLPacketTypeUFLM = "UFLM";
        internal const string SSLPacketTypeConfigUFJR = "UFJR";
        internal const string SSLConnectionTypeTCP = "T";
        internal const string SSLConnectionTypeUDP = "U";

        /// <summary>
        /// Trace texts. Those with {0} are format strings taking one argument, and those ending in
        /// a space or colon expect detail, such as an address or exception text, to be appended.
        /// </summary>
        internal const string AuthenticatingThroughTunnelTrace = "Authenticating through the SSL tunnel.";
        internal const string SSlForwardedTrace = "Forwarded through the SSL tunnel: {0}";
        internal const string ReceiveResponseFromSslServerTrace = "Response from the SSL server: {0}";
        internal const string TRACE_CONNECTING_SSLHANDLER = "Connecting to the SSL handler at ";
        internal const string TRACE_READ_ZERO_BYTES = "Zero bytes read from the SSL server.";
        internal const string TRACE_SSL_ENCRYPTED = "Encrypted data sent: ";
        internal const string ReceivedResetCommandMessage = "Reset command received, redirect to ";
        internal const string ReceivedServerDataHandlerEvent = "Failed to handle data from the SSL server: ";
        internal const string ReceiveFailedHostDisconnected = "Receive failed, the host disconnected.";
        internal const string SSLForcedDisconnectMessage = "The SSL server closed the connection.";
        internal const string SSLObjectDisposed = "The SSL stream was closed: ";
        internal const string SSLConnectionFailed = "Connection to the SSL server failed: ";
        internal const string SSLAuthenticationFailed = "SSL authentication failed: ";
        /// <summary>
        /// The proxy message is completed as STR_ProxyConnectionFailedTesterMessage + target +
        /// STR_ProxyConnectionFailedTesterMessage2, giving "Connection through the proxy to
        /// host:8080 failed."
        /// </summary>
        internal const string SSLAuthenticationFailedTesterError = "SSL authentication with ";
        internal const string STR_ProxyConnectionFailedTesterMessage = "Connection through the proxy to ";
        internal const string STR_ProxyConnectionFailedTesterMessage2 = " failed.";
        internal const string STR_ServerConnectionIOException = "I/O error on the server connection: ";
        internal const string ProxyConnectionEvStringTesterMessage = "Proxy answered: ";
        internal const string ServerConnectionCertificateAccepted = "Server certificate accepted.";
        internal const string ServerConnectionCertificateError = "Server certificate error: ";
        internal const string ServerConnectionGeneralException = "Server connection error: ";
        internal const string ValidateServerCertificateException = "Server certificate check failed: ";
        /// <summary>
        /// Send failure prefixes, one per exception type named, each followed by the exception
        /// detail.
        /// </summary>
        internal const string ObjectDisposedExceptionWhileSendingToHost = "Send failed, connection closed: ";
        internal const string IOExceptionWhileSendingToHost = "Send failed, I/O error: ";
        internal const string NotSupportedExceptionWhileSendingToHost = "Send failed, not supported: ";
        internal const string ArgumentNullExceptionWhileSendingToHost = "Send failed, no data: ";
        internal const string ArgumentExceptionWhileSendingToHost = "Send failed, bad data: ";
    }
}
