namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Collection handling PNRRefreshTriggers from files
    /// </summary>
    public class PNRTriggerCollection
    {
        /// <summary>
        /// Gets or sets the Triggers
        /// </summary>
        public Collection<Trigger> RefreshTriggers { get; set; }

        /// <summary>
        /// Initializes a new instance of the PNRTriggerCollection class
        /// </summary>
        public PNRTriggerCollection()
        {
            // The list must exist before loading, since GetTriggersFromXml adds to it; a missing
            // or malformed file throws out of the constructor.
            this.RefreshTriggers = new Collection<Trigger>();
            this.GetTriggersFromXml();
        }

        /// <summary>
        /// Method that reads xml file and loads triggers
        /// </summary>
        private void GetTriggersFromXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // No resolver, so external DTDs and entities in the rules file are never fetched.
            xmlDoc.XmlResolver = null;
            // Relative path, resolved against the process working directory rather than the plugin
            // folder.
            string fileName = "PNRRefreshTriggers.xml";
            xmlDoc.Load(fileName);

            XPathNavigator navigator = xmlDoc.CreateNavigator();

            // Path is relative to the document node, so the root element must be
            // pnrRefreshTriggersSection.
            XPathNodeIterator triggersNode = navigator.Select("pnrRefreshTriggersSection/Trigger");

            foreach (XPathNavigator triggerNode in triggersNode)
            {
                Trigger trigger = new Trigger();

                // A missing attribute yields an empty string, not null.
                trigger.Entry = triggerNode.GetAttribute("Entry", string.Empty);

                string startWith = triggerNode.GetAttribute("StartsWith", string.Empty);
                bool startsWith = false;

                // Absent or unparsable values leave the Trigger default untouched instead of
                // throwing.
                if (bool.TryParse(startWith, out startsWith))
                {
                    trigger.StartsWith = startsWith;
                }

                trigger.NotFollowedBy = triggerNode.GetAttribute("NotFollowedBy", string.Empty);
                trigger.Event = triggerNode.GetAttribute("Event", string.Empty);

                string clearResponseString = triggerNode.GetAttribute("ClearResponseIfPnr", string.Empty);
                bool clearResponse = false;

                if (bool.TryParse(clearResponseString, out clearResponse))
                {
                    trigger.ClearResponseIfPnr = clearResponse;
                }

                RefreshTriggers.Add(trigger);
            }
        }

        /// <summary>
        /// Method that gets a regular expression based on the type of events
        /// </summary>
        /// <param name="typeEvent">Event used to refresh</param>
        /// <returns>Regular expression</returns>
        public string GetRegularExpresion(string typeEvent)
        {
            List<Trigger> triggers = new List<Trigger>();
            string regularExpression = "^(";

            // Null or empty selects every trigger regardless of Event.
            if (string.IsNullOrEmpty(typeEvent))
            {
                triggers = this.RefreshTriggers.ToList();
            }
            else
            {
                // Same filter and order as GetTriggerMatched, so alternative i here matches index
                // i there.
                triggers = this.RefreshTriggers.Where(p => p.Event == typeEvent).ToList();
            }

            // Alternatives join with "|"; two triggers give "^(A|B)$". With no triggers the result
            // is "^()$", matching only an empty command.
            for (int i = 0; i < triggers.Count; i++)
            {
                Trigger trigger = triggers[i];

                if (i > 0)
                {
                    regularExpression += "|";
                }

                regularExpression += trigger.GetRegex();
            }

            regularExpression += ")$";

            return regularExpression;
        }

        /// <summary>
        /// Method that gets a trigger based on the type of event
        /// </summary>
        /// <param name="typeEvent">Type of event used</param>
        /// <param name="index">Index of macth in collection</param>
        /// <returns>Trigger based on the event</returns>
        public Trigger GetTriggerMatched(string typeEvent, int index)
        {
            // Throws ArgumentOutOfRangeException when index is not below the count of triggers for
            // that event.
            Trigger trigger = this.RefreshTriggers.Where(p => p.Event == typeEvent).ToList()[index];

            return trigger;
        }

        /// <summary>
        /// Method that indicates if the command is part of the NotFollowedBy parameter of the trigger
        /// </summary>
        /// <param name="triggerMatched">Trigger used</param>
        /// <param name="command">Command entered</param>
        /// <returns>Indicates if the command is part of the NotFollowedBy parameter of the trigger</returns>
        public bool IsNotFollowedBy(Trigger triggerMatched, string command)
        {
            string[] notFollowedBy;
            bool isNotFollowedBy = false;

            // Values are pipe-separated; each is tested as a prefix directly after Entry, so "X|Y"
            // with Entry "AB" catches commands starting "ABX" or "ABY".
            if (!string.IsNullOrEmpty(triggerMatched.NotFollowedBy))
            {
                notFollowedBy = triggerMatched.NotFollowedBy.Split('|');

                for (int i = 0; i < notFollowedBy.Length; i++)
                {
                    // Ordinal-by-culture StartsWith on the raw command; case must match as the
                    // culture compares.
                    if (command.StartsWith(triggerMatched.Entry + notFollowedBy[i]))
                    {
                        isNotFollowedBy = true;
                    }
                }
            }

            return isNotFollowedBy;
        }
    }
}
