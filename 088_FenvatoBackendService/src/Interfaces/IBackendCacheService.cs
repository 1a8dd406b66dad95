/*
 * Declares saving and loading of the settings response and the loyalty XML document to and from a
 * cache.
 */
using System.Xml;
using Fenvato.BackendService.Models.Response;

namespace Fenvato.BackendService.Interfaces
{
    public interface IBackendCacheService
    {
        void SaveSettingsToCache(BackendServiceResponse response);

        BackendServiceResponse LoadSettingsFromCache();

        void SaveLoyaltyToCache(XmlDocument loyalty);

        XmlDocument LoadLoyaltyFromCache();
    }
}
