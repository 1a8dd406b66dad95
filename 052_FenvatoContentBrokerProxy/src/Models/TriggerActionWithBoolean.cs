/*
 * Adds a boolean Value to TriggerAction, which is false when the Value attribute is absent.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class TriggerActionWithBoolean : TriggerAction, ITriggerActionWithBoolean, ITriggerAction
    {
        public bool Value { get; set; }
        public TriggerActionWithBoolean()
        {
            Value = false;
        }

        public TriggerActionWithBoolean(XElement node) : base(node)
        {
            // Convert.ToBoolean accepts "true" or "false" in any case; any other text throws
            // FormatException.
            Value = node.Attributes().Any(x => x.Name == "Value") ?
                Convert.ToBoolean(node.Attribute("Value").Value) : false;
        }
    }
}
