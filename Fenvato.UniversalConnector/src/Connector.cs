/*
 * Builds a SOAP 1.1 request from WSRequestParameters, posts it with WebClient, and turns every
 * answer node named by WSResponseParameters into a DataTable row. CreateEnvelope and SoapAction
 * shape the request, and ReadAnswer maps the answer to columns. GetData reports an unreachable
 * service, an HTTP error status such as a SOAP fault, or unparseable XML as null; other exceptions
 * propagate.
 */
namespace Fenvato.UniversalConnector
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// The answer of a web service call, one row per repeated node.
    /// </summary>
    public class ConnectorResponse
    {
        public DataTable CollectionResponse { get; set; }
    }

    /// <summary>
    /// Calls a SOAP web service described by <see cref="WSRequestParameters"/> and reads its answer
    /// as <see cref="WSResponseParameters"/> say.
    /// </summary>
    public class Connector
    {
        /// <summary>
        /// SOAP 1.1 envelope namespace, used for the Envelope and Body elements and their soap
        /// prefix.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public WSRequestParameters WSRequestParameters { get; set; }

        public WSResponseParameters WSResponseParameters { get; set; }

        /// <summary>
        /// Sends the request and gives its answer; null when the service cannot be reached or
        /// answers with an error.
        /// </summary>
        public ConnectorResponse GetData()
        {
            try
            {
                string answer;
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    // SOAP 1.1 expects the action to be quoted in this header.
                    client.Headers["SOAPAction"] = "\"" + this.SoapAction() + "\"";
                    // UploadString sends a POST and returns the response body decoded as UTF-8.
                    answer = client.UploadString(this.WSRequestParameters.URL, this.CreateEnvelope().ToString(SaveOptions.DisableFormatting));
                }

                return new ConnectorResponse { CollectionResponse = this.ReadAnswer(XDocument.Parse(answer)) };
            }
            catch (WebException)
            {
                return null;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        private string SoapAction()
        {
            var request = this.WSRequestParameters;
            // Example: an empty SoapNamespace, NameSpace urn:svc and method Get give urn:svc/Get.
            // urn:svc/ also gives urn:svc/Get, and no namespace at all gives Get.
            var actionNamespace = string.IsNullOrEmpty(request.SoapNamespace) ? request.NameSpace ?? string.Empty : request.SoapNamespace;
            return actionNamespace.EndsWith("/", StringComparison.Ordinal) || actionNamespace.Length == 0
                ? actionNamespace + request.MethodName
                : actionNamespace + "/" + request.MethodName;
        }

        private XDocument CreateEnvelope()
        {
            var request = this.WSRequestParameters;
            XNamespace methodNamespace = request.NameSpace ?? string.Empty;
            var method = new XElement(methodNamespace + request.MethodName);
            foreach (var parameter in request.Parameters)
            {
                XElement parent = method;
                // Parameters with an Object go inside one child element per object name, found
                // among the method's direct children and created on first use. Example: A without
                // an object and B and C with object Item give Get containing A and Item, with Item
                // containing B and C.
                if (!string.IsNullOrEmpty(parameter.Object))
                {
                    XNamespace objectNamespace = string.IsNullOrEmpty(parameter.ObjectNS) ? methodNamespace : (XNamespace)parameter.ObjectNS;
                    parent = method.Element(objectNamespace + parameter.Object);
                    if (parent == null)
                    {
                        parent = new XElement(objectNamespace + parameter.Object);
                        method.Add(parent);
                    }
                }

                // A parameter takes the namespace of its parent, which is either the method's or
                // the object's.
                parent.Add(new XElement(parent.Name.Namespace + parameter.Name, parameter.Value));
            }

            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", method)));
        }

        private DataTable ReadAnswer(XDocument answer)
        {
            var mapping = this.WSResponseParameters;
            var table = new DataTable(mapping.RepeatingNodeName);
            // Matches by local name anywhere in the document, so namespaces and the envelope
            // around the nodes are ignored.
            var nodes = answer.Descendants().Where(e => e.Name.LocalName == mapping.RepeatingNodeName).ToList();

            // The columns: every child node name of the repeated nodes (all data), then the mapped ones.
            var columns = mapping.GetAllData
                ? nodes.SelectMany(n => n.Elements()).Select(e => e.Name.LocalName).Distinct().ToList()
                : new System.Collections.Generic.List<string>();
            // Mapped columns come after the discovered ones, and a name already found is not added
            // twice.
            columns.AddRange(mapping.Parameters.Select(p => p.Name).Where(name => !columns.Contains(name)));
            columns.ForEach(column => table.Columns.Add(column));

            foreach (var node in nodes)
            {
                var row = table.NewRow();
                if (mapping.GetAllData)
                {
                    foreach (var child in node.Elements())
                    {
                        // A later child with the same name overwrites an earlier one, and columns
                        // a node lacks stay DBNull.
                        row[child.Name.LocalName] = child.Value;
                    }
                }

                foreach (var parameter in mapping.Parameters)
                {
                    // parameter.Value is the local name to look for and parameter.Name is the
                    // column. The first descendant in document order wins, and a missing one gives
                    // an empty string.
                    var child = node.Descendants().FirstOrDefault(e => e.Name.LocalName == parameter.Value);
                    row[parameter.Name] = child != null ? child.Value : string.Empty;
                }

                table.Rows.Add(row);
            }

            return table;
        }
    }
}
