/*
 * Declares creation of a notification message from its response model.
 */
using Fenvato.BackendService.Models.Response;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService.Interfaces
{
    public interface INotificationMessageFactory
    {
        INotificationMessage Create(NotificationMessageResponse response);
    }
}
