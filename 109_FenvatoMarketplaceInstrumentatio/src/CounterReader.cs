/*
 * Parses a counters XML element into SmartpointCounter objects. Each "counter" child supplies a
 * name, an owner id and a list of updates, and each update comes from its from/to/when attributes
 * plus an optional header element. ReadAll is lazy, so parsing happens only as the caller
 * enumerates the sequence. A missing required attribute throws a NullReferenceException from
 * .Value, and a malformed number or date throws from Parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Marketplace.Instrumentation.Smartpoint;

namespace Fenvato.Marketplace.Instrumentation
{
    public class CounterReader
    {
        private readonly XElement root;

        public CounterReader(XElement root)
        {
            this.root = root;
        }

        public IEnumerable<SmartpointCounter> ReadAll()
        {
            // Select is deferred, so every enumeration of the result re-reads and re-parses the
            // counter elements.
            return root.Elements("counter").Select(e => this.GetCounterData(e));
        }

        private SmartpointCounter GetCounterData(XElement counterElement)
        {
            string name = counterElement.Attribute("name").Value;
            string ownerId = counterElement.Attribute("owner").Value;
            var updates = new List<SmartpointCounterUpdate>();

            foreach (XElement element in counterElement.Elements("update"))
            {
                int from = int.Parse(element.Attribute("from").Value);
                int to = int.Parse(element.Attribute("to").Value);
                // AdjustToUniversal converts any offset in the text to UTC; for example 10:00 at
                // +02:00 is stored as 08:00 UTC.
                DateTime updateTime = DateTime.Parse(element.Attribute("when").Value,
                                                     CultureInfo.InvariantCulture,
                                                     DateTimeStyles.AdjustToUniversal);

                // A header is always created, even without a header element, so its properties
                // then read as empty strings.
                var header = new SmartpointCounterHeader();
                this.ReadHeader(element, header);
                var update = new SmartpointCounterUpdate(header, @from, to)
                                 {
                                     UpdateTimeUtc = updateTime
                                 };
                updates.Add(update);
            }

            // An owner that does not parse as a GUID becomes Guid.Empty instead of throwing.
            Guid ownerGuid = Guid.TryParse(ownerId, out ownerGuid) ? ownerGuid : Guid.Empty;
            var counter = new SmartpointCounter(ownerGuid, name, updates);

            return counter;
        }

        private void ReadHeader(XElement counterElement, SmartpointCounterHeader header)
        {
            XElement headerElement = counterElement.Element("header");
            // The header element is optional, but when it is present all six attributes must
            // exist.
            if (headerElement == null) return;
            header.ClientId = headerElement.Attribute("clientid").Value;
            header.GDVersion = headerElement.Attribute("gdv").Value;
            header.SPVersion = headerElement.Attribute("spv").Value;
            header.SON = headerElement.Attribute("son").Value;
            header.Gtid = headerElement.Attribute("gtid").Value;
            header.Pcc = headerElement.Attribute("pcc").Value;
        }
    }
}
