namespace Fenvato.SmartpointSetup
{
    /// <summary>
    /// Names of the application domain data slots in which the setup hands on the SSL proxy
    /// settings.
    /// </summary>
    internal static class MetaData
    {
        internal const string SSLProxyIP = "SSLProxyIP";
        internal const string SSLProxyPort = "SSLProxyPort";
        internal const string SSLProxyUserName = "SSLProxyUserName";
        internal const string SSLProxyPassword = "SSLProxyPassword";
    }
}
