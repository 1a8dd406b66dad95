/*
 * Supplies loyalty data as an XmlDocument, alongside Initialize and Release lifecycle calls.
 */
using System.Xml;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface ILoyaltyDataProvider : IProvider
    {
        XmlDocument GetLoyaltyData();
        
        void Release();

        void Initialize();
    }
}
