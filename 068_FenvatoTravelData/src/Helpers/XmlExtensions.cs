/*
 * Extension helpers that build XML element trees under an existing node, read typed values back
 * from child nodes, and serialize any object to an XML string. Each builder creates its element
 * through the parent's OwnerDocument, appends it and returns the new node, so calls can chain to
 * nest children. The int and parameterless overloads all funnel into the string AddNode. Readers
 * treat a null node, a missing subnode and empty text alike as null, which ToInt turns into 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.TravelData.Helpers
{
    /// <summary>
    /// Xml Extension methods
    /// </summary>
    internal static class XmlExtensions
    {
        /// <summary>
        /// Adds an XML node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="nodeValue">The node value.</param>
        internal static XmlNode AddNode(this XmlNode parentNode, string nodeName, string nodeValue)
        {
            // OwnerDocument is null when parentNode is itself an XmlDocument, so the root element
            // has to be created and appended on the document directly before these helpers are
            // used.
            XmlNode childNode = parentNode.OwnerDocument.CreateElement(nodeName);
            // A null value leaves the element empty, for example <POI_ORI/>, which is how the
            // one-argument overload makes container nodes.
            if (nodeValue != null)
            {
                childNode.InnerText = nodeValue;
            }
            parentNode.AppendChild(childNode);
            return childNode;
        }

        internal static XmlNode AddNode(this XmlNode parentNode, string nodeName, int nodeValue)
        {
            return parentNode.AddNode(nodeName, nodeValue.ToString(NumberFormatInfo.InvariantInfo));
        }

        internal static XmlNode AddCDataNode(this XmlNode parentNode, string nodeName, string nodeValue)
        {
            var cdataNode = parentNode.OwnerDocument.CreateCDataSection(nodeValue);
            var containerNode = parentNode.OwnerDocument.CreateElement(nodeName);
            containerNode.AppendChild(cdataNode);
            parentNode.AppendChild(containerNode);
            return containerNode;
        }

        internal static XmlNode AddNodeIfNotZero(this XmlNode parentNode, string nodeName, int nodeValue)
        {
            // Zero counts as not set: no element is added and null is returned, so callers must
            // not chain on the result.
            return nodeValue != 0 ? parentNode.AddNode(nodeName, nodeValue.ToString(NumberFormatInfo.InvariantInfo)) : null;
        }

        internal static XmlNode AddNodeIfNotNull(this XmlNode parentNode, string nodeName, string nodeValue)
        {
            // Unlike AddNode, the value is upper-cased with the invariant culture, so "lhr" is
            // written as "LHR".
            return nodeValue != null ? parentNode.AddNode(nodeName, nodeValue.ToUpper(CultureInfo.InvariantCulture)) : null;
        }

        internal static XmlNode AddNode(this XmlNode parentNode, string nodeName)
        {
            return parentNode.AddNode(nodeName, null);
        }

        internal static string ToString(this XmlNode node, string subnodeName)
        {
            if (node == null)
            {
                return null;
            }

            var subnode = node.SelectSingleNode(subnodeName);
            if (subnode == null)
            {
                return null;
            }

            // Empty text maps to null, so callers only need an IsNullOrEmpty test for every absent
            // case.
            return string.IsNullOrEmpty(subnode.InnerText) ? null : subnode.InnerText;
        }

        internal static int ToInt(this XmlNode node, string subNodeName)
        {
            // A missing or empty subnode yields 0; otherwise int.Parse throws on non-numeric text
            // such as "12A".
            return string.IsNullOrEmpty(node.ToString(subNodeName)) ? 0 : int.Parse(node.ToString(subNodeName), NumberFormatInfo.InvariantInfo);
        }

        internal static string ReplaceInnerText(this XmlNode node, string newValue)
        {
            if (node == null)
            {
                return null;
            }

            node.InnerText = newValue;
            return node.InnerText;
        }

        internal static string ReplaceInnerText(this XmlNode node, string oldValue, string newValue)
        {
            if (node == null)
            {
                return null;
            }

            node.InnerText = node.InnerText.Replace(oldValue, newValue);
            return node.InnerText;
        }

        public static string SerializeToXml(this object value)
        {
            // The serializer is built from the runtime type rather than the static type, so a null
            // value throws here.
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
