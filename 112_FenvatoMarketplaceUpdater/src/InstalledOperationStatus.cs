/*
 * Outcome of an operation; StatusImageConverter turns it into an icon.
 */
namespace Fenvato.Marketplace.Updater
{
    public enum InstalledOperationStatus
    {
        Ok,
        Error,
    }
}
