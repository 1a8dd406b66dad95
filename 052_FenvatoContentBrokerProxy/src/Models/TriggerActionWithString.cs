/*
 * Adds a string Value to TriggerAction, taken as written from the node's Value attribute and empty
 * when that attribute is missing.
 */
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class TriggerActionWithString : TriggerAction, ITriggerActionWithString, ITriggerAction
    {
        public string Value { get; set; }
        public TriggerActionWithString()
        {
            Value = string.Empty;
        }

        public TriggerActionWithString(XElement node) : base(node)
        {
            Value = node.Attributes().Any(x => x.Name == "Value") ?
                node.Attribute("Value").Value : string.Empty;
        }
    }
}
