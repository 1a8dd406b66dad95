/*
 * Lazily turns each child of a values element into an InstrumentationValue, using its typename,
 * name, value and user attributes and an optional clientid.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Fenvato.Marketplace.Instrumentation
{
    public class InstrumentationValueReader
    {
        private readonly XElement root;
        public InstrumentationValueReader(XElement root)
        {
            this.root = root;
        }
        public IEnumerable<InstrumentationValue> ReadAll()
        {
            // Every child element is read, whatever its name.
            foreach (XElement element in root.Elements())
            {
                var type = element.Attribute("typename").Value;
                var name = element.Attribute("name").Value;
                var value = InstrumentationValueFactory.GetInstrumentationValueFromTypeName(type, name);
                // An element whose type name the factory rejects is silently skipped, so one bad
                // record does not stop the others.
                if (value == null) continue;
                // The value, user, typename and name attributes are required; a missing one
                // throws.
                value.SetValueFromRepresentation(element.Attribute("value").Value);
                value.UserName = element.Attribute("user").Value;
                if (element.Attribute("clientid") != null)
                {
                    value.ClientId = element.Attribute("clientid").Value;
                }
                yield return value;
            }
        }
    }
}
