/*
 * Serializes a SmartpointFolderCopy action as a SmartpointFolderCopy element. The paths are
 * written as stored, still relative to the core install location, and CopySubDirs becomes true or
 * false text.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
      public class SmartpointFolderCopyWritter : ManifestActionWriterBase<SmartpointFolderCopy>
      {
         public override XElement GetActionElement(SmartpointFolderCopy action)
         {
            return new XElement("SmartpointFolderCopy",
                  new XAttribute("FolderOriginPath", action.FolderOriginPath),
                  new XAttribute("FolderDestinationPath", action.FolderDestinationPath),
                  new XAttribute("CopySubDirs", action.CopySubDirs));
         }
      }
   }
