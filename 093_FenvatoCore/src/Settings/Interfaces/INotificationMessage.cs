/*
 * Notification text with its type, a FromVersion to ToVersion range, and creation and expiration
 * dates.
 */
using System;

namespace Fenvato.Core.Settings.Interfaces
{
    public interface INotificationMessage
    {
        string Message { get; }

        Version FromVersion { get; }

        Version ToVersion { get; }
        
        DateTime CreationDate { get; }

        DateTime ExpirationDate { get; }

        NotificationType NotificationType { get; }
    }
}
