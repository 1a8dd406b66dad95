/*
 * Serializes a SmartpointFolderDelete action as a SmartpointFolderDelete element with its
 * FolderPath, which stays relative to the core install location.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    /// <summary>
    /// Writer to create XML for SmartpointFolderDelete action
    /// </summary>
    public class SmartpointFolderDeleteWritter : ManifestActionWriterBase<SmartpointFolderDelete>
    {
        public override XElement GetActionElement(SmartpointFolderDelete action)
        {
            return new XElement("SmartpointFolderDelete", new XAttribute("FolderPath", action.FolderPath));
        }
    }
}
