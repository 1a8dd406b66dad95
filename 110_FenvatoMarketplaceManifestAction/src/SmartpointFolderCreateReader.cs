/*
 * Creates a SmartpointFolderCreate action from the FolderPath attribute; a missing attribute
 * throws because Value is read from null.
 */
using System;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFolderCreateReader : IManifestActionReader
    {
        public IManifestAction ReadNode(System.Xml.Linq.XElement actionNode)
        {
            return new SmartpointFolderCreate() 
            {
                FolderPath = actionNode.Attribute("FolderPath").Value
            };
        }
    }
}
