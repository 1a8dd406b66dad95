using System;
using System.ServiceModel.Channels;
using System.Xml;

namespace Fenvato.TravelData.ShoppingBroker.Helpers.Connections.SessionSharing
{
    /// <summary>
    /// Class that represents the custom security message header based on a
    /// SAML token identifier, to be sent to Servicelayer services
    /// </summary>
    public class SecurityMessageHeader : MessageHeader
    {
        #region [ Constants ]

        /// <summary>
        /// Header name
        /// </summary>
        private const string HeaderName = "Security";

        /// <summary>
        /// Header namespace
        /// </summary>
        private const string HeaderNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        #endregion

        #region [ Fields ]

        /// <summary>
        /// For testing purposes.
        /// ID of the header in the message
        /// </summary>
        private Guid id;

        /// <summary>
        /// Security token provided by a SAML authentication server
        /// </summary>
        private string securityToken;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the class <see cref="SecurityMessageHeader"/>
        /// setting it's security token with the provided one
        /// </summary>
        /// <param name="securityToken">The security token</param>
        public SecurityMessageHeader(string securityToken)
        {
            // Each instance gets a new Guid, so two headers built from the same token still have
            // different Ids. The Id is only exposed through the property and is never written into
            // the XML.
            this.id = Guid.NewGuid();
            this.securityToken = securityToken;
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
                // Name and Namespace together name the outer element that the base class writes
                // around the contents: Security in the WS-Security namespace.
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
            // SecurityContextToken and its Identifier child use the same namespace, and the token
            // becomes the Identifier's element text.
            writer.WriteStartElement("SecurityContextToken", "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html");
            writer.WriteAttributeString("Id", "wsu", "SecurityTokenId1");
            writer.WriteElementString("Identifier", "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html", this.securityToken);
            // This closes only SecurityContextToken. The outer Security element is opened and
            // closed by the base class around this method.
            writer.WriteEndElement();
        }

        #endregion
    }
}
