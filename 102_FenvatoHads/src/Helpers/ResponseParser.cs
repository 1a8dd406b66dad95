using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenvato.Hads.Models;

namespace Fenvato.Hads.Helpers
{
    /// <summary>
    /// Reads the availability response out of the SOAP envelope the service answers with.
    /// </summary>
    public static class ResponseParser
    {
        private const string Hs3Namespace = "http://www.fenvato.com/HS3";
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(HS3_HotelAvailRS));

        /// <summary>
        /// A SOAP fault becomes a UserMessageException carrying the fault text; content without an
        /// HS3_HotelAvailRS element becomes a HadsClientException.
        /// </summary>
        public static HS3_HotelAvailRS ParseResponse(string content)
        {
            var document = XDocument.Parse(content ?? string.Empty);

            var fault = document.Descendants().FirstOrDefault(e => e.Name.LocalName == "Fault");
            if (fault != null)
            {
                var faultText = fault.Elements().FirstOrDefault(e => e.Name.LocalName == "faultstring")?.Value;
                throw new UserMessageException(string.IsNullOrWhiteSpace(faultText) ? fault.Value : faultText);
            }

            var responseElement = document.Descendants(XName.Get("HS3_HotelAvailRS", Hs3Namespace)).FirstOrDefault();
            if (responseElement == null)
            {
                throw new HadsClientException("The response holds no HS3_HotelAvailRS.");
            }

            using (var reader = responseElement.CreateReader())
            {
                return (HS3_HotelAvailRS)Serializer.Deserialize(reader);
            }
        }
    }
}
