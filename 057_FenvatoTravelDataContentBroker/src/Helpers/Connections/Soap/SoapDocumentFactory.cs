using System.Linq;
using System.Xml;

namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap
{
    /// <summary>
    /// This class is used to resolve the Soap document of correct version. Returns the correct version of the soap document. 
    /// </summary>
    public class SoapDocumentFactory
    {
        public static SoapDocument GetDocument(XmlDocument xmlDoc)
        {
            SoapDocument doc = null;
            // An empty document returns null before any namespace removal is attempted.
            if (xmlDoc.OuterXml.Equals(string.Empty)) return null;

            var nouri = SoapHelper.RemoveNamespace(xmlDoc);
            // As in SoapDocument, a missing top-level Body makes bodyNode null, and reading Name
            // throws.
            var bodyNode = nouri.Elements("Body").FirstOrDefault();
            var bodyName = bodyNode.Name;

            return doc;
        }

        public static SoapDocument GetDocument(string xml)
        {
            // A null resolver stops LoadXml from fetching external DTDs or entities.
            var xmlDocument = new XmlDocument {XmlResolver = null};
            xmlDocument.LoadXml(xml);
            return GetDocument(xmlDocument);
        }
    }
}
