/*
 * Result of reading update information: Ok, or invalid manifest data.
 */
namespace Fenvato.Marketplace.Updater
{
    public enum SmartpointUpdateInfoStatus
    {
        Ok,
        InvalidManifestData
    }

}
