/*
 * Creates a DeleteFolder action from the FolderDestinationPath attribute; a missing attribute
 * throws because Value is read from a null reference.
 */
using System;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class DeleteFolderReader : IManifestActionReader
    {
        public IManifestAction ReadNode(System.Xml.Linq.XElement actionNode)
        {
            return new DeleteFolder() 
            {
                FolderDestinationPath = actionNode.Attribute("FolderDestinationPath").Value
            };
        }
    }
}
