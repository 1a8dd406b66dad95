/*
 * Builds the SessionContext SOAP header, which holds one empty element with the session token in
 * an attribute. The one-argument constructor names them SessTok and id, so token T1 gives a
 * SessTok element whose id attribute is T1. The three-argument constructor lets callers choose
 * both names instead. Each instance gets a new Guid, exposed as Id and never written to the XML.
 */
using System;
using System.ServiceModel.Channels;
using System.Xml;


namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.SessionSharing
{
    /// <summary>
    /// This class is used to make SessionContext SOAP header.
    /// </summary>
    public class SessionContextMessageHeader : MessageHeader
    {
        private const string HeaderName = "SessionContext";
        private const string HeaderNamespace = "http://www.fenvato.com/soa/common/security/SessionContext_v1";
        private string sessionTokenNodeName;
        private string tokenIdentifierAttributeName;
        private string sessionToken;
        Guid id;

        public SessionContextMessageHeader(string sessionToken)
        {
            id = Guid.NewGuid();
            this.sessionToken = sessionToken;
            this.sessionTokenNodeName = "SessTok";
            this.tokenIdentifierAttributeName = "id";
        }

        public SessionContextMessageHeader(string sessionToken, string sessionTokenNode, string tokenIdentifierAttribute)
        {
            id = Guid.NewGuid();
            this.sessionToken = sessionToken;
            this.sessionTokenNodeName = sessionTokenNode;
            this.tokenIdentifierAttributeName = tokenIdentifierAttribute;
        }
        public override string Name { get { return HeaderName; } }
        public override string Namespace { get { return HeaderNamespace; } }
        public Guid Id { get { return id; } }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement(sessionTokenNodeName);
            // The token is written as the attribute value, so an empty token still produces the
            // element with an empty attribute.
            writer.WriteAttributeString(tokenIdentifierAttributeName, sessionToken);
            writer.WriteEndElement();
        }
    }
}
