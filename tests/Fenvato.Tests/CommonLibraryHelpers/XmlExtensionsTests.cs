/*
 * Checks the XmlNode helpers in both directions: the writers, which skip unset values while
 * building a request, and the readers, which turn a missing or empty element into null or zero.
 */
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Xunit;

namespace Fenvato.Tests.CommonLibraryHelpers
{
    public class XmlExtensionsTests
    {
        [Fact]
        public void Builds_a_request_leaving_out_unset_values()
        {
            var document = new XmlDocument();
            var root = document.AppendChild(document.CreateElement("Request"));

            root.AddNode("Pcc", "1AB2");
            root.AddNode("Count", 12);
            // Values are upper-cased, a whitespace-only value counts as unset and adds no node,
            // and AddNodeIfNotZero adds none for 0.
            root.AddNodeIfNotNull("City", "lhr");
            root.AddNodeIfNotNull("Chain", "  ");
            root.AddNodeIfNotZero("Nights", 0);
            root.AddCDataNode("Text", "a < b");

            Assert.Equal("<Request><Pcc>1AB2</Pcc><Count>12</Count><City>LHR</City><Text><![CDATA[a < b]]></Text></Request>", document.OuterXml);
        }

        [Fact]
        public void Reads_a_response_treating_missing_and_empty_alike()
        {
            var document = new XmlDocument();
            document.LoadXml("<R><N>42</N><H>1F</H><E></E><T>AB</T><T>CD</T></R>");
            var root = document.DocumentElement;

            Assert.Equal(42, root.ToInt("N"));
            // 1F read as hexadecimal is 16 + 15 = 31.
            Assert.Equal(31, root.HexToInt("H"));
            Assert.Null(root.ToString("E"));
            Assert.Null(root.ToString("Missing"));
            Assert.Equal(0, root.ToInt("Missing"));
            // The repeated T elements are joined in document order.
            Assert.Equal("ABCD", root.MultinodeToString("T"));
            // ToInt throws FormatException here because the T text is not a number.
            Assert.Throws<System.FormatException>(() => root.ToInt("T"));
        }
    }
}
