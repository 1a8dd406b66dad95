/*
 * A condition, a property condition and the actions to apply. The XML constructor reads both
 * attributes and builds typed actions from Action elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.ContentBrokerProxy.Models;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class TriggerModel
    {
        public string Condition { get; set; }
        public string PropertyCondition { get; set; }
        public List<ITriggerAction> Actions { get; set; }
        public TriggerModel()
        {
            Actions = new List<ITriggerAction>();
        }

        /// <summary>
        /// Keeps the given list reference as is, so later changes by the caller show here, and a
        /// null list stays null.
        /// </summary>
        public TriggerModel(List<ITriggerAction> actions)
        {
            Actions = actions;
        }
        public TriggerModel(XElement node)
        {
            Actions = new List<ITriggerAction>();
            Condition = node.Attributes().Any(x => x.Name == "Condition") ?
                node.Attribute("Condition").Value : string.Empty;
            PropertyCondition = node.Attributes().Any(x => x.Name == "PropertyCondition") ?
                node.Attribute("PropertyCondition").Value : string.Empty;

            // Both attributes must be non-empty; if either is missing, both are cleared and no
            // actions are read. Example: Condition set but no PropertyCondition gives two empty
            // strings and an empty Actions list.
            if(string.IsNullOrEmpty(Condition) || string.IsNullOrEmpty(PropertyCondition))
            {
                PropertyCondition = string.Empty;
                Condition = string.Empty;
                return;
            }

            // Descendants finds Action elements at any depth, not only direct children.
            var elements = node.Descendants("Action");
            foreach (var element in elements)
            {
                // An Action without a PropertyName attribute throws a null reference here.
                // Matching is case-sensitive, so only "isEnabled" and "value" are read and other
                // names are skipped.
                switch (element.Attribute("PropertyName").Value)
                {
                    case ("isEnabled"):
                        Actions.Add(new TriggerActionWithBoolean(element));
                        break;
                    case ("value"):
                        Actions.Add(new TriggerActionWithString(element));
                        break;
                }
            }
        }
    }
}
