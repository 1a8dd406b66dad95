/*
 * Declares the configuration event delegates and the two configuration error kinds.
 */
namespace Fenvato.HostAccess.ConfigServer
{
    internal delegate void ConfigErrorEventHandler(object sender, ConfigErrorEventArgs e);

    internal delegate void ConfigEventHandler(object sender, ConfigEventArgs e);

    internal enum ConfigurationErrors
    {
        AccessDenied,
        Timeout
    };
}
