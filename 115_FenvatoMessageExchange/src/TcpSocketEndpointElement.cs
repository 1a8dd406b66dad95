/*
 * A host and port pair kept as a configuration element, which can also read and write itself as
 * XML so XmlSerializer can embed it in the endpoint file. Both properties act as keys, and the
 * declared defaults apply when an attribute is absent.
 */
using System.Configuration;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Fenvato.MessageExchange
{
    public class TcpSocketEndpointElement : ConfigurationElement, IXmlSerializable
    {
        [ConfigurationProperty("host", DefaultValue = "127.0.0.1", IsKey = true)]
        public string Host
        {
            get { return (string)this["host"]; }
            set { this["host"] = value; }
        }

        [ConfigurationProperty("port", DefaultValue = 0, IsRequired = true, IsKey = true)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reading and writing go through ConfigurationElement's own routines, so the XML uses the
        /// host and port attribute names.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }

        public void WriteXml(XmlWriter writer)
        {
            SerializeElement(writer, false);
        }

        #endregion
    }
}
