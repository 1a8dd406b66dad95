/*
 * Serializes a DeleteFolder action to a DeleteFolder element using the same attribute name that
 * DeleteFolderReader expects.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class DeleteFolderWritter : ManifestActionWriterBase<DeleteFolder>
    {
        public override XElement GetActionElement(DeleteFolder action)
        {
            return new XElement("DeleteFolder", new XAttribute("FolderDestinationPath", action.FolderDestinationPath));
        }
    }
}
