/*
 * Contract for items that import string pairs and convert to and from XML.
 */
using System.Collections.Generic;

namespace Fenvato.Marketplace.Common
{
    public interface ISmartpointInfoItem
    {
        void Import(Dictionary<string, string> data);
        string ToXml();
        object FromXml(string xml);
    }
}
