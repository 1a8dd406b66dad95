/*
 * Holds extension helpers. ToCode maps a PKeyType to a display letter. AddNode and AddCDataNode
 * append a child element to a node of an existing document and return that child. GetNamedMatches
 * flattens regex matches into a list of group name and value pairs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.Smartpoint.Plugins.PKeys.Models;

namespace Fenvato.Smartpoint.Plugins.PKeys.Helper
{
    internal static class ExtensionMethods
    {
        internal static string ToCode(this PKeyType pKeyType)
        {
            switch (pKeyType)
            {
            case PKeyType.Hotkey:
                return "H";
            case PKeyType.Command:
                return "C";
            case PKeyType.SoftwarePlus:
                return "S";
            case PKeyType.Browser:
                return "B";
            case PKeyType.None:
                return "-";
            default:
                // Reached only for a value outside the five named members, such as a cast integer.
                return string.Empty;
            }
        }

        internal static XmlNode AddNode(this XmlNode parentNode, string nodeName, string nodeValue)
        {
            // The element is created from parentNode.OwnerDocument, which is null for an
            // XmlDocument itself, so parentNode must be an element or other node inside a
            // document.
            XmlNode childNode = parentNode.OwnerDocument.CreateElement(nodeName);
            if (childNode != null)
            {
                // A null or empty value leaves the element without text, such as <CR/>.
                if (!string.IsNullOrEmpty(nodeValue))
                {
                    childNode.InnerText = nodeValue;
                }
            }

            XmlNode appendedChildNode = parentNode.AppendChild(childNode);
            return childNode;
        }

        internal static XmlNode AddCDataNode(this XmlNode parentNode, string nodeName, string cDataValue)
        {
            XmlNode childNode = parentNode.OwnerDocument.CreateElement(nodeName);
            // Wrapping the value in CDATA keeps characters such as < and & as written instead of
            // escaping them.
            XmlCDataSection cDataNode = childNode.OwnerDocument.CreateCDataSection(cDataValue);
            if (cDataNode != null)
            {
                XmlNode cDataSectionNode = childNode.AppendChild(cDataNode);
            }

            parentNode.AppendChild(childNode);
            return childNode;
        }

        internal static List<NamedMatch> GetNamedMatches(this Regex regex, string input, List<string> allowedGroupNames)
        {
            List<NamedMatch> results = new List<NamedMatch>();
            MatchCollection matches = regex.Matches(input);

            // Add any matches to our return info
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                // Group names come back in group-number order, so for each match the pairs follow
                // the order in which the groups first appear in the pattern. A group that took no
                // part in the match has an empty Value and is skipped, as is any group not in
                // allowedGroupNames.
                string[] groupNames = regex.GetGroupNames();
                foreach (string groupName in groupNames)
                {
                    string matchValue = groups[groupName].Value;
                    if (allowedGroupNames.Contains(groupName))
                    {
                        if (!string.IsNullOrEmpty(matchValue))
                        {
                            results.Add(new NamedMatch { GroupName = groupName, Value = groups[groupName].Value });
                        }
                    }
                }
            }

            return results;
        }
    }
}
