namespace Fenvato.Smartpoint.Enterprise.Extensions
{
    using System.Collections.Generic;
    using System.Security;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using Fenvato.Smartpoint.Enterprise.Utilities.Extensions;

    /// <summary>
    /// Conversions the enterprise plug-ins use on host requests and answers, item numbers and
    /// passwords.
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// The numbers in the host's item list form: runs of consecutive numbers as a range, the
        /// rest separated by dots, in the given order. For example 1, 3, 4, 5, 8 gives "1.3-5.8";
        /// an empty list gives an empty string.
        /// </summary>
        public static string GetElsavanFormatFromListOfNumbers(this List<int> numbers)
        {
            var result = new StringBuilder();
            int index = 0;
            while (index < numbers.Count)
            {
                int end = index;
                while (end + 1 < numbers.Count && numbers[end + 1] == numbers[end] + 1)
                {
                    end++;
                }

                if (result.Length > 0)
                {
                    result.Append('.');
                }

                result.Append(numbers[index]);
                if (end > index)
                {
                    result.Append('-').Append(numbers[end]);
                }

                index = end + 1;
            }

            return result.ToString();
        }

        /// <summary>The XML a host request or answer holds, as an element.</summary>
        public static XElement ConvertToXElement(this IXPathNavigable xml)
        {
            return XElement.Parse(xml.CreateNavigator().OuterXml);
        }

        /// <summary>The element as an XML node.</summary>
        public static XmlNode ConvertToXmlNode(this XElement element)
        {
            var document = new XmlDocument();
            document.LoadXml(element.ToString(SaveOptions.DisableFormatting));
            return document.DocumentElement;
        }

        /// <summary>The text of the first node the XPath selects, or an empty string.</summary>
        public static string ConvertToString(this XmlNode node, string xpath)
        {
            var selected = node.SelectSingleNode(xpath);
            return selected == null ? string.Empty : selected.InnerText;
        }

        /// <summary>The text as a secure string (<see cref="StringExtensions.ConvertToSecureString"/>).</summary>
        public static SecureString ConvertToSecureString(this string value)
        {
            return StringExtensions.ConvertToSecureString(value);
        }

        /// <summary>The text a secure string holds (<see cref="StringExtensions.SecureStringToString"/>).</summary>
        public static string ConvertToUnSecureString(this SecureString value)
        {
            return StringExtensions.SecureStringToString(value);
        }
    }
}
