/*
 * Creates a CopyFolder action from attributes read through Value, so a missing FolderOriginPath,
 * FolderDestinationPath or CopySubDirs attribute throws. CopySubDirs must be true or false in any
 * letter case, or Convert.ToBoolean throws.
 */
using System;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CopyFolderReader : IManifestActionReader
    {
        public IManifestAction ReadNode(System.Xml.Linq.XElement actionNode)
        {
            return new CopyFolder()
            {
                FolderOriginPath = actionNode.Attribute("FolderOriginPath").Value,
                FolderDestinationPath = actionNode.Attribute("FolderDestinationPath").Value,
                CopySubDirs = Convert.ToBoolean(actionNode.Attribute("CopySubDirs").Value)
            };
        }
    }
}
