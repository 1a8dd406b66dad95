/*
 * Category of a notification message: update, maintenance or plain message.
 */
namespace Fenvato.Core.Settings
{
    public enum NotificationType
    {
        Update,
        Maintenance,
        Message
    }
}
