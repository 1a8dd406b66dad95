/*
 * Serializes a SmartpointFolderCreate action as a SmartpointFolderCreate element whose FolderPath
 * attribute matches what the reader expects.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
      public class SmartpointFolderCreateWritter : ManifestActionWriterBase<SmartpointFolderCreate>
      {
         public override XElement GetActionElement(SmartpointFolderCreate action)
         {
            return new XElement("SmartpointFolderCreate",
                  new XAttribute("FolderPath", action.FolderPath));
         }
      }
   }
