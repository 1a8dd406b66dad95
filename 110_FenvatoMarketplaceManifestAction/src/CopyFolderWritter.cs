/*
 * Writes a CopyFolder action as a CopyFolder element; the bool CopySubDirs becomes the text true
 * or false, which CopyFolderReader parses back with Convert.ToBoolean.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CopyFolderWritter : ManifestActionWriterBase<CopyFolder>
    {
        public override XElement GetActionElement(CopyFolder action)
        {
            return new XElement("CopyFolder",
                new XAttribute("FolderOriginPath", action.FolderOriginPath),
                new XAttribute("FolderDestinationPath", action.FolderDestinationPath),
                new XAttribute("CopySubDirs", action.CopySubDirs));
        }
    }
}
