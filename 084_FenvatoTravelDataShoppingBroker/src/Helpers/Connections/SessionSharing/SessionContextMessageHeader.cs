using System;
using System.ServiceModel.Channels;
using System.Xml;

namespace Fenvato.TravelData.ShoppingBroker.Helpers.Connections.SessionSharing
{
    /// <summary>
    /// Class that represents the custom session context header based on a 
    /// session token identifier, to be sent to Servicelayer services
    /// </summary>
    public class SessionContextMessageHeader : MessageHeader
    {
        #region [ Constants ]

        /// <summary>
        /// Header name
        /// </summary>
        private const string HeaderName = "SessionContext";

        /// <summary>
        /// Header namespace
        /// </summary>
        private const string HeaderNamespace = "http://www.fenvato.com/soa/common/security/SessionContext_v1";

        #endregion

        #region [ Fields ]

        /// <summary>
        /// These are the element and attribute names used when writing. The one-argument
        /// constructor sets them to "SessTok" and "id".
        /// </summary>
        private string sessionTokenNodeName;
        private string tokenIdentifierAttributeName;

        /// <summary>
        /// Session token provided by a SAML authentication server
        /// </summary>
        private string sessionToken;

        /// <summary>
        /// For testing purposes.
        /// ID of the header in the message
        /// </summary>
        private Guid id;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the class <see cref="SessionContextMessageHeader"/>
        /// setting it's session token with the provided one
        /// </summary>
        /// <param name="sessionToken">The security token</param>
        public SessionContextMessageHeader(string sessionToken)
        {
            this.id = Guid.NewGuid();
            this.sessionToken = sessionToken;
            // Default names. With token "abc" the contents written are <SessTok id="abc"/>.
            this.sessionTokenNodeName = "SessTok";
            this.tokenIdentifierAttributeName = "id";
        }

        /// <summary>
        /// Lets a caller choose the element and attribute names. They are passed straight to the
        /// writer, so a null or empty element name makes writing throw when the message is
        /// serialized, not here.
        /// </summary>
        public SessionContextMessageHeader(string sessionToken, string sessionTokenNode, string tokenIdentifierAttribute)
        {
            this.id = Guid.NewGuid();
            this.sessionToken = sessionToken;
            this.sessionTokenNodeName = sessionTokenNode;
            this.tokenIdentifierAttributeName = tokenIdentifierAttribute;
        }

        #endregion

        #region [ Private Properties ]

        /// <summary>
        /// Gets the header name
        /// IMPORTANT: Property required by base class MessageHeader
        /// </summary>
        public override string Name
        {
            get
            {
                return HeaderName;
            }
        }

        /// <summary>
        /// Gets the header namespace
        /// IMPORTANT: Property required by base class MessageHeader
        /// </summary>
        public override string Namespace
        {
            get
            {
                return HeaderNamespace;
            }
        }

        /// <summary>
        /// For testing purposes.
        /// Gets the id of the header in the message
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.id;
            }
        }

        #endregion

        #region [ Protected Methods ]

        /// <summary>
        /// Writes the SAML token as part of this custom SOAP message header
        /// IMPORTANT: Required by base class MessageHeader
        /// </summary>
        /// <param name="writer">Xml dictionary writer</param>
        /// <param name="messageVersion">Message version</param>
        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // No namespace argument is passed, so this element does not take HeaderNamespace
            // explicitly.
            writer.WriteStartElement(this.sessionTokenNodeName);
            // The token is written as an attribute value, not as element text, and the element is
            // left empty.
            writer.WriteAttributeString(this.tokenIdentifierAttributeName, this.sessionToken);
            writer.WriteEndElement();

        }

        #endregion
    }
}
