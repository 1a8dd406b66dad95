/*
 * Adds nothing of its own; it reads through CounterReader over the given root.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Instrumentation.Smartpoint
{
    public class SmartpointCounterReader:CounterReader
    {
        public SmartpointCounterReader(XElement root) : base(root)
        {
        }
    }
}
