/*
 * Serializes a SmartpointMsiExecute action as a smartpointMsiExecute element whose msiPath
 * attribute matches what SmartpointMsiExecuteReader reads.
 */
using System;

using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    /// <summary>
    /// Action Writer for SmartpointMsiExecute.
    /// </summary>
    public class SmartpointMsiExecuteWriter : ManifestActionWriterBase<SmartpointMsiExecute>
    {
        public override XElement GetActionElement(SmartpointMsiExecute action)
        {
            return new XElement("smartpointMsiExecute",
                new XAttribute("msiPath", action.MsiPath));
        }
    }
}
