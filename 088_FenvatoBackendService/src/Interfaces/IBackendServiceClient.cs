/*
 * Declares requests that fetch the settings response and the loyalty XML document from the
 * backend.
 */
using System.Xml;
using Fenvato.BackendService.Models.Response;

namespace Fenvato.BackendService.Interfaces
{
    public interface IBackendServiceClient
    {
        BackendServiceResponse SettingsRequest();

        XmlDocument LoyaltyRequest();
    }
}
