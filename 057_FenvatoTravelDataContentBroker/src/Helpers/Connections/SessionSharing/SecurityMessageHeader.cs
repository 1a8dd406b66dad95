/*
 * Builds a WS-Security SOAP header named Security that carries the given token in the Identifier
 * child of a SecurityContextToken element. Each instance gets a new Guid, exposed as Id and never
 * written into the XML. The Id attribute that is written is always SecurityTokenId1.
 */
using System;
using System.ServiceModel.Channels;
using System.Xml;


namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.SessionSharing
{
    /// <summary>
    /// This class is used to make Security SOAP header.
    /// </summary>
    public class SecurityMessageHeader : MessageHeader
    {
        private const string HeaderName = "Security";
        private const string HeaderNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        Guid id;
        string securityToken;

        public SecurityMessageHeader(string securityToken)
        {
            id = Guid.NewGuid();
            this.securityToken = securityToken;
        }

        public override string Name { get { return HeaderName; } }
        public override string Namespace { get { return HeaderNamespace; } }
        public Guid Id { get { return id; } }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("SecurityContextToken", "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html");
            // This overload takes local name, namespace and value, so wsu is passed as the
            // attribute's namespace, not as a prefix.
            writer.WriteAttributeString("Id", "wsu", "SecurityTokenId1");
            writer.WriteElementString("Identifier", "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html", securityToken);
            writer.WriteEndElement();
        }
    }
}
