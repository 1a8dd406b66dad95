/*
 * Serializes a SmartpointFileReplaceOrCreate action as the smartpointFileReplaceOrCreate element
 * shown in that class's sample usage, with FilePath written as filePath.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFileReplaceOrCreateWriter : ManifestActionWriterBase<SmartpointFileReplaceOrCreate>
    {
        public override XElement GetActionElement(SmartpointFileReplaceOrCreate action)
        {
            return new XElement("smartpointFileReplaceOrCreate",
                new XAttribute("filePath", action.FilePath));
        }
    }
}
