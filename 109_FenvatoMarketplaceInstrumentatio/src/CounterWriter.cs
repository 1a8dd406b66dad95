/*
 * Serializes Smartpoint counters to XML, adding one "counter" element per call to a root element
 * that the caller supplies. WriteCounter builds that element. GetUpdates turns each update into an
 * "update" child, and each update child holds a header built by GetHeader.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Marketplace.Instrumentation.Smartpoint;

namespace Fenvato.Marketplace.Instrumentation
{
    public class CounterWriter
    {
        /// <summary>
        /// Owned by the caller; each counter that gets written is appended here as a child.
        /// </summary>
        private readonly XElement root;

        public CounterWriter(XElement root)
        {
            this.root = root;
        }

        public void WriteCounter(SmartpointCounter counter)
        {
            // A counter with no updates writes nothing, so the root only gains counters that carry
            // history.
            if (!counter.Updates.Any())
            {
                return;
            }

            // The owner Guid uses format "N", thirty-two hex digits with no hyphens.
            XElement counterElement = new XElement("counter",
                                                   new XAttribute("name", counter.Name),
                                                   new XAttribute("owner",
                                                                  counter.OwnerGuid.ToString("N")),
                                                   GetUpdates(counter).ToArray());

            root.Add(counterElement);
        }

        private XElement GetHeader(SmartpointCounterHeader header)
        {
            return new XElement("header",
                                new XAttribute("clientid", header.ClientId),
                                new XAttribute("gdv", header.GDVersion),
                                new XAttribute("spv", header.SPVersion),
                                new XAttribute("son", header.SON),
                                new XAttribute("gtid", header.Gtid),
                                new XAttribute("pcc", header.Pcc));
        }

        private IEnumerable<XElement> GetUpdates(SmartpointCounter counter)
        {
            // This projection is lazy and runs once, through WriteCounter's ToArray. The "u"
            // format writes "yyyy-MM-dd HH:mm:ssZ" without converting the time zone, so it expects
            // UpdateTimeUtc to already hold UTC.
            return counter.Updates.Select(
                u => new XElement("update",
                                  new XAttribute("from",
                                                 u.OldValue),
                                  new XAttribute("to",
                                                 u.NewValue),
                                  new XAttribute("when",
                                                 u.UpdateTimeUtc.ToString("u")),
                                  GetHeader(u.Header))
                );
        }
    }
}
