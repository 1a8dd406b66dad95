/*
 * Loads application settings as IHotelRetailSettings and loyalty data as an XmlDocument from the
 * backend.
 */
using System.Xml;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IBackendService
    {
        IHotelRetailSettings LoadSettings();

        XmlDocument LoadLoyaltyData();
    }
}
