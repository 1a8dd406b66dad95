/*
 * Names the control and property that a trigger acts on, read from XML attributes or left empty.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Smartpanel.Enumerations;
using ContentBroker = Fenvato.ContentBrokerProxy.Models;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class TriggerAction : ContentBroker.ITriggerAction
    {
        public string ControlName { get; set; }
        public int ControlId { get; set; }
        public string PropertyName { get; set; }
        public TriggerAction()
        {
            ControlName = string.Empty;
            PropertyName = string.Empty;
        }

        /// <summary>
        /// Each attribute is checked with Any before it is read, so a missing one gives an empty
        /// string instead of a null reference. ControlId is never read from the node and stays 0.
        /// </summary>
        public TriggerAction(XElement node)
        {
            ControlName = node.Attributes().Any(x => x.Name == "ControlName") ?
                    node.Attribute("ControlName").Value : string.Empty;
            PropertyName = node.Attributes().Any(x => x.Name == "PropertyName") ?
                node.Attribute("PropertyName").Value : string.Empty;
        }
    }
}
