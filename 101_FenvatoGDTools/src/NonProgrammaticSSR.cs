/*
 * Holds the fields of one special service request element as strings. The parameterless
 * constructor leaves them all empty, while the XmlNode constructor fills each one from a child
 * element through Utilities.GetChildNodeText. Nothing is parsed or validated. NumberRequired and
 * SSRCode can be changed afterwards; the other four are read-only once constructed.
 */
using System.Xml;

namespace Fenvato.GDTools
{
    public class NonProgrammaticSSR
    {
        /// <summary>
        /// Every field starts as an empty string, so an object built with the parameterless
        /// constructor returns empty strings, not null, from each property.
        /// </summary>
        string gFaxNumber = string.Empty;
        string ssrCode = string.Empty;
        string vendor = string.Empty;
        string statusCode = string.Empty;
        string numberRequired = string.Empty;
        string ssrText = string.Empty;

        public NonProgrammaticSSR()
        {
        }

        /// <summary>
        /// What a field holds when its child element is absent depends on what GetChildNodeText
        /// returns for that case.
        /// </summary>
        public NonProgrammaticSSR(XmlNode ssrNode)
        {
            this.gFaxNumber = Utilities.GetChildNodeText(ssrNode, "GFAXNum");
            this.ssrCode = Utilities.GetChildNodeText(ssrNode, "SSRCode");
            this.vendor = Utilities.GetChildNodeText(ssrNode, "Vnd");
            this.statusCode = Utilities.GetChildNodeText(ssrNode, "Status");
            this.numberRequired = Utilities.GetChildNodeText(ssrNode, "NumRequired");
            this.ssrText = Utilities.GetChildNodeText(ssrNode, "SSRText");
        }

        public string NumberRequired
        {
            get
            {
                return numberRequired;
            }

            set
            {
                numberRequired = value;
            }
        }

        public string SSRCode
        {
            get
            {
                return ssrCode;
            }

            set
            {
                ssrCode = value;
            }
        }


        /// <summary>
        /// SSRText, Vendor, GFAXNumber and StatusCode have no setter, so only the XmlNode
        /// constructor can fill them; on a parameterless instance they stay empty.
        /// </summary>
        public string SSRText
        {
            get
            {
                return ssrText;
            }
        }

        public string Vendor
        {
            get
            {
                return vendor;
            }
        }

        public string GFAXNumber
        {
            get
            {
                return gFaxNumber;
            }
        }

        public string StatusCode
        {
            get
            {
                return statusCode;
            }
        }
    }
}
