/*
 * Supplies the relative file name of the services configuration for service clients.
 */
namespace Fenvato.Marketplace.Client.App.Helpers
{
    internal static class ServicesHelper
    {
        internal static string GetConfigFilePath()
        {
            return "marketplaceServices.config";
        }
    }
}
