/*
 * Serializes a CreateFolder action to a CreateFolder element carrying its FolderDestinationPath
 * attribute; a null path throws.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CreateFolderWritter : ManifestActionWriterBase<CreateFolder>
    {
        public override XElement GetActionElement(CreateFolder action)
        {
            return new XElement("CreateFolder", new XAttribute("FolderDestinationPath", action.FolderDestinationPath));
        }
    }
}
