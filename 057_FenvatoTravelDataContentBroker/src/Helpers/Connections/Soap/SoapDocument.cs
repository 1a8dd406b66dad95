using System.Linq;
using System.Xml;
using System.Xml.Linq;


namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap
{
    public abstract class SoapDocument : XmlDocument
    {
        private XmlDocument xmlDocNoNs;

        /// <summary>
        /// The root element must have a direct "Body" child after namespaces are removed. If it
        /// doesn't, bodyNode is null and the next line throws NullReferenceException.
        /// </summary>
        public SoapDocument(XmlDocument xmlDoc, XmlDocument xmlDocNoNs)
        {
            XmlDocNoNamespace = xmlDocNoNs;
            // ImportNode copies the node into this document, so later changes to xmlDoc are not
            // reflected here.
            AppendChild(ImportNode(xmlDoc.DocumentElement, true));
            var document = SoapHelper.RemoveNamespace(xmlDoc);
            var bodyNode = document.Elements("Body").FirstOrDefault();
            var body = bodyNode.Name;
        }

        /// <summary>
        /// Content document without namespaces is stored in the below parameter.
        /// </summary>
        public XmlDocument XmlDocNoNamespace
        {
            get { return xmlDocNoNs; }
            set { xmlDocNoNs = value; }
        }

        #region methods

        /// <summary>
        /// Retrieves the Xml content of the Filter node from the SoapDocument XmlDocNoNamespace [internal use only]
        /// </summary>
        /// <returns></returns>
        public string GetFilterXml()
        {
            // Concatenates the inner XML of every Filter element at any depth, in document order.
            // With no matches the result is an empty string.
            var filterXml = string.Empty;
            //  Select all child "Filter" nodes and their children.
            var nodeList = XmlDocNoNamespace.SelectNodes("//Filter");

            if (nodeList != null) foreach (XmlNode node in nodeList) filterXml += node.InnerXml;

            return filterXml;
        }

        /// <summary>
        /// Retrieves the Xml content of the Optimize node from the SoapDocument XmlDocNoNamespace [internal use only]
        /// </summary>
        /// <returns></returns>
        public string GetOptimizeXml()
        {
            // Each Optimize element, including its own tag, is indented and followed by "\n". The
            // result is an empty string when none exist.
            var xml = string.Empty;
            //  Select all child "Optimize" nodes and their children.
            var nodeList = XmlDocNoNamespace.SelectNodes("//Optimize");

            if (nodeList != null)
                foreach (XmlNode node in nodeList)
                    xml += SoapHelper.BeautifyXml(node.OuterXml) + "\n";

            return xml;
        }
        #endregion
    }
}
