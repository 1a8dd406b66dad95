using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Core.Helpers
{
	public static class XmlHelper
	{
		public static XmlDocument Serialize<T>(T data)
		{
			// The default omits the XML declaration and writes UTF-8 with no namespace prefixes.
			return Serialize(data, true, ConformanceLevel.Document, Encoding.UTF8);
		}

		public static XmlDocument Serialize<T>(T data, bool omitXmlDeclaration, ConformanceLevel conformanceLevel, Encoding encoding)
		{
			XmlDocument document;

			try
			{
				document = new XmlDocument();

				XmlSerializer serializer = new XmlSerializer(typeof(T));

				using (MemoryStream memoryStream = new MemoryStream())
				{

					XmlSerializerNamespaces xmlNamespaces = new XmlSerializerNamespaces();
					// An empty prefix and namespace stop the xsi and xsd declarations from being
					// added to the root.
					xmlNamespaces.Add(string.Empty, string.Empty);

					XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
					{
						OmitXmlDeclaration = omitXmlDeclaration,
						ConformanceLevel = conformanceLevel,
						Encoding = encoding
					};

					XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings);

					serializer.Serialize(xmlWriter, data, xmlNamespaces);

					// The XmlWriter is never flushed or disposed, so buffered output may not have
					// reached the stream when it is read back.
					memoryStream.Flush();

					// The stream must be rewound after writing or Load would read from the end.
					memoryStream.Seek(0, SeekOrigin.Begin);

					document.Load(memoryStream);
				}

				return document;
			}
			catch (Exception)
			{
				// Any failure returns null instead of throwing, so callers have to check for null.
				return default(XmlDocument);
			}
		}

		/// <summary>
		/// Deserialize from XML object
		/// </summary>
		/// <param name="fs">stream</param>
		/// <returns>generic type</returns>
		public static T Deserialize<T>(Stream fs)
		{
			if (fs == null)
			{
				return default(T);
			}

			try
			{
				var serializer = new XmlSerializer(typeof(T));
				return (T)serializer.Deserialize(fs);
			}
			catch (Exception)
			{
				// Parse errors are swallowed, so null or default means either no input or bad XML.
				return default(T);
			}
		}

		/// <summary>
		/// Deserialize from XML object
		/// </summary>
		/// <param name="xml">XML object</param>
		/// <returns>generic type</returns>
		public static T Deserialize<T>(XmlElement xml)
		{
			if (xml == null)
			{
				return default(T);
			}

			try
			{
				var serializer = new XmlSerializer(typeof(T));
				using (var stringReader = new StringReader(xml.OuterXml))
				{
					return (T)serializer.Deserialize(stringReader);
				}
			}
			catch (Exception)
			{
				return default(T);
			}
		}

		/// <summary>
		/// Deserialize from XML string
		/// </summary>
		/// <param name="str">XML string</param>
		public static T Deserialize<T>(string str)
		{
			if (string.IsNullOrWhiteSpace(str))
			{
				return default(T);
			}
			try
			{
				var xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(str);
				// Round-tripping through XmlDocument rejects malformed text before the serializer
				// sees it.
				return Deserialize<T>(xmlDocument.DocumentElement);
			}
			catch (Exception)
			{
				return default(T);
			}
		}

		public static XmlNode SerializeTextToXml(string str)
		{
			var document = new XmlDocument();
			return document.CreateTextNode(str);
		}

		public static XmlNode SerializeStringToCData(string str)
		{
			var document = new XmlDocument();
			return document.CreateCDataSection(str);
		}

		public static string DeserializeStringFromCData(string str)
		{
			// Text without the word CDATA is returned unchanged.
			if (!str.Contains("CDATA"))
				return str;

			var document = new XmlDocument();
			try
			{
				document.LoadXml("<root>" + str + "</root>");
				// Only a CDATA section parsed as the wrapper element's first child is unwrapped; anything
				// else gives null.
				var cdata = document.DocumentElement.FirstChild as XmlCDataSection;

				return cdata?.Data;
			}
			catch (Exception)
			{
				return null;
			}

		}

		/// <summary>
		/// Find first matched xml node by predicate
		/// </summary>
		/// <param name="nodeList">The node list to find from</param>
		/// <param name="predicate">Find predicate</param>
		/// <returns>The first occurrence found node</returns>
		public static XmlNode FirstMatchNode(this XmlNodeList nodeList, Func<XmlNode, bool> predicate)
		{
			foreach (XmlNode node in nodeList)
			{
				if (predicate(node))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Find matched xml nodes by predicate
		/// </summary>
		/// <param name="nodeList">The node list to find from</param>
		/// <param name="predicate">Find predicate</param>
		/// <returns>The matched nodes list</returns>
		public static List<XmlNode> FindMatchNodes(this XmlNodeList nodeList, Func<XmlNode, bool> predicate)
		{
			var list = new List<XmlNode>();

			foreach (XmlNode node in nodeList)
			{
				if (predicate(node))
				{
					list.Add(node);
				}
			}
			return list;
		}


		/// <summary>
		/// Obtain the value of a specified attribute in the xml node
		/// </summary>
		/// <param name="node">The xml node</param>
		/// <param name="attributeName">The attribute name</param>
		/// <returns>The attribute value</returns>
		public static string GetAttributeValue(this XmlNode node, string attributeName)
		{
			if (string.IsNullOrWhiteSpace(attributeName))
			{
				return null;
			}

			try
			{
				// A node with no attributes returns null because of the null-conditional, and a
				// missing attribute also gives null.
				return node.Attributes[attributeName]?.Value;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
