/*
 * Turns loyalty XML into flow-document blocks, with one block list per string key.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using System.Xml;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface ILoyaltyTabContentFactory
    {
        Dictionary<string, List<Block>> CreateContent(XmlDocument loyaltyData);
    }
}
