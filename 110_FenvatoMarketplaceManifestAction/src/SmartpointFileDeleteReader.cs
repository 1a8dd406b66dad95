/*
 * Creates a SmartpointFileDelete action from the filePath attribute, the name
 * SmartpointFileDeleteWriter emits; a missing attribute throws on Value.
 */
using System;
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFileDeleteReader : IManifestActionReader
    {
        #region IManifestActionReader Members

        public IManifestAction ReadNode(XElement actionNode)
        {
            SmartpointFileDelete act = new SmartpointFileDelete()
            {
                FilePath = actionNode.Attribute("filePath").Value
            };            
            return act;
        }


        #endregion
    }
}
