/*
 * Appends one "value" element per call to the given root, with the same attributes that
 * InstrumentationValueReader reads back.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Instrumentation
{
    public class InstrumentationValueWriter
    {
        private readonly XElement root;

        public InstrumentationValueWriter(XElement root)
        {
            this.root = root;
        }

        public void WriteValue(InstrumentationValue value)
        {
            var valueEl = new XElement("value",
                                new XAttribute("name", value.Name),
                                new XAttribute("typename", value.ValueType),
                                new XAttribute("value", value.GetValueRepresentation()),
                                new XAttribute("user", value.UserName)
                            );
            // clientid is written only when it is non-empty, matching the reader's treatment of it
            // as optional.
            if (!string.IsNullOrEmpty(value.ClientId))
            {
                valueEl.SetAttributeValue("clientid",value.ClientId);
            }
            root.Add(valueEl);
        }
    }
}
