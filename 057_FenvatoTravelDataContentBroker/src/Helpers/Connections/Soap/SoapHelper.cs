using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Fenvato.TravelData.ContentBroker.Extensions;


namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap
{
    public class SoapHelper
    {
        /// <summary>
        /// For given XML string , this method pushes that to Memory Stream and properly format the xml with the help of textwriter and xmldocument and provides result as the proper formatted xml string.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string BeautifyXml(string xml)
        {
            var mStream = new MemoryStream();
            var sReader = new StreamReader(mStream);
            var formatted = string.Empty;

            try
            {
                var document = new XmlDocument {XmlResolver = null};
                document.LoadXml(xml);

                var writer = new XmlTextWriter(mStream, Encoding.UTF8) {Formatting = Formatting.Indented, Indentation = 6};
                document.WriteTo(writer);
                writer.Flush();

                mStream.Seek(0, SeekOrigin.Begin);
                formatted = sReader.ReadToEnd();                
            }
            finally
            {
                // Closing the reader also closes the underlying MemoryStream.
                sReader.Close();
            }
            return formatted;
        }

        /// <summary>
        /// Removes the namespace and replicates all Xml elema
        /// </summary>
        /// <param name="xmlelement"></param>
        /// <returns></returns>
        public static XElement RemoveNamespace(XmlDocument xmlelement)
        {
            try
            {
                // The bare throw clauses rethrow each exception unchanged, keeping the original
                // stack trace.
                return RemoveAllNamespaces(xmlelement.GetXElement());
            }
            catch (ArgumentNullException ane)
            {
                throw;
            }
            catch (NullReferenceException nre)
            {
                throw;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Rebuilds the tree using local names only. All attributes are dropped, and elements with
        /// children lose their own text nodes; only leaf elements keep their Value.
        /// </summary>
        private static XElement RemoveAllNamespaces(XElement xelement)
        {
            try
            {
                if (!xelement.HasElements)
                {
                    return new XElement(xelement.Name.LocalName) { Value = xelement.Value };
                }

                return new XElement(xelement.Name.LocalName, xelement.Elements().Select(RemoveAllNamespaces));
            }
            catch (ArgumentNullException ane)
            {
                throw ane;
            }
            catch (NullReferenceException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
