/*
 * Extension methods that build XML trees by appending child elements and read values back from
 * child nodes found by XPath, turning missing or empty text into null or zero. The integer and
 * conditional add helpers funnel into the string AddNode overload. The readers ToInt and HexToInt
 * build on the ToString lookup.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.CommonLibrary.Helpers
{
  public static class XmlExtensions
  {
    public static XmlNode AddNode(this XmlNode parentNode, string nodeName, string nodeValue)
    {
      XmlNode newNode = null;
      // An XmlDocument's own OwnerDocument is null, so calling this on the document itself adds
      // nothing and returns null.
      if (parentNode.OwnerDocument != null)
      {
        // A new element named nodeName is always created and appended under parentNode.
        newNode = parentNode.OwnerDocument.CreateElement(nodeName);
        if (nodeValue != null)
          newNode.InnerText = nodeValue;
        parentNode.AppendChild(newNode);
      }

      return newNode;
    }

    public static XmlNode AddNode(this XmlNode parentNode, string nodeName, int nodeValue)
    {
      // Invariant formatting keeps the text culture-independent, e.g. -1234 becomes "-1234" with
      // no group separators.
      return AddNode(parentNode, nodeName, nodeValue.ToString(NumberFormatInfo.InvariantInfo));
    }

    public static XmlNode AddCDataNode(this XmlNode parentNode, string nodeName, string nodeValue)
    {
      // Unlike AddNode, there is no OwnerDocument check here.
      var cdata = parentNode.OwnerDocument.CreateCDataSection(nodeValue);
      var newNode = parentNode.OwnerDocument.CreateElement(nodeName);
      newNode.AppendChild(cdata);
      parentNode.AppendChild(newNode);

      return newNode;
    }

    public static XmlNode AddNodeIfNotZero(this XmlNode parentNode, string nodeName, int nodeValue)
    {
      // Zero is treated as absent: no element is added and null is returned.
      return (nodeValue == 0) ? null : parentNode.AddNode(nodeName, nodeValue.ToString(NumberFormatInfo.InvariantInfo));
    }

    public static XmlNode AddNodeIfNotNull(this XmlNode parentNode, string nodeName, string nodeValue)
    {
      // Null, empty and whitespace-only values add nothing; other values are stored upper-cased,
      // e.g. "abc" becomes "ABC".
      return string.IsNullOrEmpty(nodeValue) || string.IsNullOrWhiteSpace(nodeValue) ? null : parentNode.AddNode(nodeName, nodeValue.ToUpper(CultureInfo.InvariantCulture));
    }

    public static XmlNode AddNode(this XmlNode parentNode, string nodeName)
    {
      return AddNode(parentNode, nodeName, null);
    }

    public static string ToString(this XmlNode node, string subnodeName)
    {
      if (node == null) return null;

      // subnodeName is an XPath expression evaluated relative to node, and only the first match is
      // used.
      var subnode = node.SelectSingleNode(subnodeName);
      if (subnode == null) return null;
      if (string.IsNullOrEmpty(subnode.InnerText)) return null;
      return subnode.InnerText.ToString(CultureInfo.InvariantCulture);
    }

    public static string MultinodeToString(this XmlNode node, string subnodeName)
    {
      if (node == null) return null;

      var nodes = node.SelectNodes(subnodeName);
      if (nodes == null) return null;
      var result = string.Empty;
      // Texts are joined with no separator, so "a" and "b" give "ab".
      foreach (XmlNode nodeElement in nodes) result += nodeElement.InnerText;
      if (string.IsNullOrEmpty(result)) return null;
      return result;
    }

    public static int ToInt(this XmlNode node, string subNodeName)
    {
      // A missing or empty subnode yields 0, but non-numeric text makes int.Parse throw.
      return string.IsNullOrEmpty(node.ToString(subNodeName)) ? 0 : int.Parse(node.ToString(subNodeName), NumberFormatInfo.InvariantInfo);
    }

    public static int HexToInt(this XmlNode node, string subNodeName)
    {
      // TryParse leaves theResult at 0 on failure, so "1A" gives 26 while "0x1A" or a missing node
      // gives 0.
      int.TryParse(node.ToString(subNodeName), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out var theResult);
      return theResult;
    }

    public static string ReplaceInnerText(this XmlNode node, string newValue)
    {
      if (node == null) return null;
      // Setting InnerText replaces all existing children with one text node.
      node.InnerText = newValue;
      return node.InnerText;
    }

    public static string ReplaceInnerText(this XmlNode node, string oldValue, string newValue)
    {
      if (node == null) return null;
      // Every occurrence of oldValue in the node's combined text is replaced.
      node.InnerText = node.InnerText.Replace(oldValue, newValue);
      return node.InnerText;
    }

    public static string SerializeToXml(this object value)
    {
      var x = new XmlSerializer(value.GetType());
      using (var textWriter = new StringWriter())
      {
        x.Serialize(textWriter, value);
        // StringWriter reports UTF-16, so the XML declaration says utf-16.
        return textWriter.ToString();
      }
    }
  }
}
