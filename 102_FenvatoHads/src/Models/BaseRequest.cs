using System.Xml.Serialization;
using Fenvato.Core.Domain;

namespace Fenvato.Hads.Models
{
    /// <summary>
    /// The SOAP envelope an availability request is posted in: the session's security context
    /// token in the header, the request in the body.
    /// </summary>
    [XmlRoot("Envelope", Namespace = SoapNamespace)]
    public class BaseRequest
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        public BaseRequest()
        {
        }

        /// <summary>
        /// The token's two parts ("TOKEN/AUTH") become the identifier and the instance of the
        /// security context token.
        /// </summary>
        public BaseRequest(HS3_HotelAvailRQ request, ZToken zToken)
        {
            Header = new SoapHeader
            {
                SecurityContextToken = new SecurityContextToken { Identifier = zToken.Token, Instance = zToken.Auth }
            };
            Body = new SoapBody { HotelAvailRQ = request };
        }

        [XmlElement(Namespace = SoapNamespace)]
        public SoapHeader Header { get; set; }

        [XmlElement(Namespace = SoapNamespace)]
        public SoapBody Body { get; set; }

        public class SoapHeader
        {
            [XmlElement(Namespace = SecurityContextToken.WscNamespace)]
            public SecurityContextToken SecurityContextToken { get; set; }
        }

        public class SoapBody
        {
            [XmlElement("HS3_HotelAvailRQ", Namespace = "http://www.fenvato.com/HS3")]
            public HS3_HotelAvailRQ HotelAvailRQ { get; set; }
        }

        public class SecurityContextToken
        {
            internal const string WscNamespace = "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html";

            [XmlElement(Namespace = WscNamespace)]
            public string Identifier { get; set; }

            [XmlElement(Namespace = WscNamespace)]
            public string Instance { get; set; }
        }
    }
}
