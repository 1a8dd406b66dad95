/*
 * Internal states an update moves through, ending as completed or failed.
 */
namespace Fenvato.Marketplace.Updater.Enums
{
    internal enum SmartpointUpdatesState
    {
        None,
        Pending,
        Posponed,
        InProgress,
        Failed,
        Completed
    }
}
