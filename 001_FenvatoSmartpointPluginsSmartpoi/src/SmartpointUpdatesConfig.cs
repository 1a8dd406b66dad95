/*
 * Holds the three absolute service URIs read from the plugin's configuration file; an invalid URI
 * is stored as an empty string.
 */
namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates
{
    /// <summary>
    /// Helps to read the config file of the plugin
    /// </summary>
    internal class SmartpointUpdatesConfig
    {
         public string SmartpointUpdatesRequestBaseUri { get; set; }

         public string SmartpointUpdatesPackagesUri { get; set; }

         public string GetMarketplaceStatusUri { get; set; }
    }
}
