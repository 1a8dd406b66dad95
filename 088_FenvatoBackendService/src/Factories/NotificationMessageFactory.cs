/*
 * Converts a notification message response into a notification message. Type is cast directly to
 * NotificationType, with no check that the value is defined. A null or empty version string
 * becomes null. Otherwise System.Version parses it and throws on malformed text such as "1.x".
 */
using Fenvato.BackendService.Interfaces;
using Fenvato.BackendService.Models;
using Fenvato.BackendService.Models.Response;
using Fenvato.Core.Settings;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService.Factories
{
    public class NotificationMessageFactory : INotificationMessageFactory
    {
        public INotificationMessage Create(NotificationMessageResponse response)
        {
            return new NotificationMessage
            {
                NotificationType = (NotificationType) response.Type,
                CreationDate = response.CreationDate,
                ExpirationDate = response.ExpirationDate,
                FromVersion = string.IsNullOrEmpty(response.FromVersion) ? null : new System.Version(response.FromVersion),
                ToVersion = string.IsNullOrEmpty(response.ToVersion) ? null : new System.Version(response.ToVersion),
                Message = response.Message
            };
        }
    }
}
