/*
 * Serializes a SmartpointFileDelete action as a smartpointFileDelete element holding FilePath in
 * its filePath attribute.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFileDeleteWriter : ManifestActionWriterBase<SmartpointFileDelete>
    {
        public override XElement GetActionElement(SmartpointFileDelete action)
        {
            return new XElement("smartpointFileDelete",
                new XAttribute("filePath", action.FilePath));
        }
    }
}
