using System.Xml.Linq;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    /// <summary>
    /// Extensions for XML
    /// </summary>
    public static class XElementExtension
    {
        /// <summary>
        /// Gives a Outer String representation of the XML
        /// </summary>
        /// <param name="el">the XML</param>
        /// <returns>A string which contains the Outer XML represneted</returns>
        public static string OuterXML(this XElement el)
        {
            // MoveToContent moves the reader onto the element so ReadOuterXml returns its whole
            // markup.
            var reader = el.CreateReader();
            reader.MoveToContent();
            return reader.ReadOuterXml();
        }
    }
}
