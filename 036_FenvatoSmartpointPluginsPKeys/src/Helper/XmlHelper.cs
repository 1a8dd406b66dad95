/*
 * Writes one PKey into an XML tree. AppendPKeyNode adds a ConditionalPKeyItem wrapper, and
 * AppendCommandKeyNode fills it with a type element followed by Description and Name. For command
 * keys, AppendANSIStreams scans each terminal entry for {[...]} tokens, and AppendCommands turns
 * each recognised command word into an empty element. GetNodeText reads the other way, joining the
 * text of the nodes an XPath selects. All nodes are built with AddNode and AddCDataNode, so the
 * parent must belong to a document.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Fenvato.Smartpoint.Plugins.PKeys.Models;

namespace Fenvato.Smartpoint.Plugins.PKeys.Helper
{
    internal static class XmlHelper
    {
        /// <summary>
        /// Children are added in a fixed order: the type element, then Description, then Name. For
        /// PKeyType.None no type element is written and null is returned, yet Description and Name
        /// still are.
        /// </summary>
        private static XmlNode AppendCommandKeyNode(XmlNode parentNode, PKey pKey)
        {
            XmlNode newParentNode = null;
            switch (pKey.Type)
            {
                case PKeyType.Command:
                    // The Command element starts empty, and AppendANSIStreams adds Stream and
                    // command elements inside it, not beside it.
                    newParentNode = parentNode.AddNode("Command", string.Empty);
                    AppendANSIStreams(newParentNode, pKey);
                    break;
                case PKeyType.Hotkey:
                    // Hotkey, SoftwarePlus and Browser store the raw Assignment text in CDATA,
                    // unparsed.
                    newParentNode = parentNode.AddCDataNode("Hotkey", pKey.Assignment);
                    break;
                case PKeyType.SoftwarePlus:
                    newParentNode = parentNode.AddCDataNode("SoftwarePlus", pKey.Assignment);
                    break;
                case PKeyType.Browser:
                    newParentNode = parentNode.AddCDataNode("Browser", pKey.Assignment);
                    break;
            }

            parentNode.AddCDataNode("Description", pKey.Description);
            parentNode.AddCDataNode("Name", pKey.Name);

            return newParentNode;
        }

        private static void AppendANSIStreams(XmlNode parentNode, PKey pKey)
        {
            const RegexOptions RegexFlags = RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.Compiled;
            // A token is {[ then an optional stream character from !#$@^ then word characters then
            // ]}, and ExplicitCapture leaves only the named groups. Text outside tokens produces
            // no node. Example: "{[#F1]}{[enter]}" yields Stream "#", Command "F1" and Command
            // "enter", written as a Stream CDATA of #, then <F1/>, then <Enter/>.
            Regex regex = new Regex(@"\{\[((?<Stream>[!#$@^])(?<Command>\w+)|(?<Command>\w+))\]\}", RegexFlags);

            foreach (var terminalEntries in pKey.TerminalEntries)
            {
                // Define named capture groups
                var allowedGroupNames = new System.Collections.Generic.List<string>()
                {
                    "Stream",
                    "Command"
                };

                // Execute the regex and extract the values
                var namedMatches = regex.GetNamedMatches(terminalEntries, allowedGroupNames);
                // Within a token the Stream pair comes before the Command pair, since Stream is
                // the lower-numbered group, so the Stream node precedes its command element. An
                // unrecognised command still leaves its Stream node.
                foreach (var command in namedMatches)
                {
                    if (command.GroupName == "Command")
                    {
                        AppendCommands(parentNode, command.Value);
                    }
                    else
                    {
                        // The stream character is kept verbatim in CDATA.
                        parentNode.AddCDataNode("Stream", command.Value);
                    }
                }
            }
        }

        private static void AppendCommands(XmlNode parentNode, string commandName)
        {
            // Matching ignores case by upper-casing the name, while each element gets a fixed
            // spelling, so "cursorleft" and "CursorLeft" both add <CursorLeft/>. Every element is
            // empty because AddNode sets no text for an empty value.
            switch (commandName.ToUpper())
            {
                case "CDELAY":
                    parentNode.AddNode("CDelay", string.Empty);
                    break;
                case "CLEAR":
                    parentNode.AddNode("Clear", string.Empty);
                    break;
                case "CPOINT":
                    parentNode.AddNode("CPoint", string.Empty);
                    break;
                case "CR":
                    parentNode.AddNode("CR", string.Empty);
                    break;
                case "CURSORDOWN":
                    parentNode.AddNode("CursorDown", string.Empty);
                    break;
                case "CURSORLEFT":
                    parentNode.AddNode("CursorLeft", string.Empty);
                    break;
                case "CURSORRIGHT":
                    parentNode.AddNode("CursorRight", string.Empty);
                    break;
                case "CURSORUP":
                    parentNode.AddNode("CursorUp", string.Empty);
                    break;
                case "DELAY":
                    parentNode.AddNode("Delay", string.Empty);
                    break;
                case "ENTER":
                    parentNode.AddNode("Enter", string.Empty);
                    break;
                // Function keys F1 to F24 each become an element of the same name.
                case "F1":
                    parentNode.AddNode("F1", string.Empty);
                    break;

                case "F2":
                    parentNode.AddNode("F2", string.Empty);
                    break;

                case "F3":
                    parentNode.AddNode("F3", string.Empty);
                    break;

                case "F4":
                    parentNode.AddNode("F4", string.Empty);
                    break;

                case "F5":
                    parentNode.AddNode("F5", string.Empty);
                    break;

                case "F6":
                    parentNode.AddNode("F6", string.Empty);
                    break;

                case "F7":
                    parentNode.AddNode("F7", string.Empty);
                    break;

                case "F8":
                    parentNode.AddNode("F8", string.Empty);
                    break;

                case "F9":
                    parentNode.AddNode("F9", string.Empty);
                    break;

                case "F10":
                    parentNode.AddNode("F10", string.Empty);
                    break;

                case "F11":
                    parentNode.AddNode("F11", string.Empty);
                    break;

                case "F12":
                    parentNode.AddNode("F12", string.Empty);
                    break;

                case "F13":
                    parentNode.AddNode("F13", string.Empty);
                    break;

                case "F14":
                    parentNode.AddNode("F14", string.Empty);
                    break;

                case "F15":
                    parentNode.AddNode("F15", string.Empty);
                    break;

                case "F16":
                    parentNode.AddNode("F16", string.Empty);
                    break;

                case "F17":
                    parentNode.AddNode("F17", string.Empty);
                    break;

                case "F18":
                    parentNode.AddNode("F18", string.Empty);
                    break;

                case "F19":
                    parentNode.AddNode("F19", string.Empty);
                    break;

                case "F20":
                    parentNode.AddNode("F20", string.Empty);
                    break;

                case "F21":
                    parentNode.AddNode("F21", string.Empty);
                    break;

                case "F22":
                    parentNode.AddNode("F22", string.Empty);
                    break;

                case "F23":
                    parentNode.AddNode("F23", string.Empty);
                    break;

                case "F24":
                    parentNode.AddNode("F24", string.Empty);
                    break;

                case "LDELAY":
                    parentNode.AddNode("LDelay", string.Empty);
                    break;

                case "LOAD":
                    parentNode.AddNode("Load", string.Empty);
                    break;

                case "LPOINT":
                    parentNode.AddNode("LPoint", string.Empty);
                    break;

                case "MDELAY":
                    parentNode.AddNode("MDelay", string.Empty);
                    break;

                case "MPOINT":
                    parentNode.AddNode("MPoint", string.Empty);
                    break;

                // PA1 to PA3 map to elements of the same name.
                case "PA1":
                    parentNode.AddNode("PA1", string.Empty);
                    break;

                case "PA2":
                    parentNode.AddNode("PA2", string.Empty);
                    break;

                case "PA3":
                    parentNode.AddNode("PA3", string.Empty);
                    break;

                case "PAGEDOWN":
                    parentNode.AddNode("PageDown", string.Empty);
                    break;

                case "PAGEUP":
                    parentNode.AddNode("PageUp", string.Empty);
                    break;

                // The copy and paste commands keep their prefix letters; for example, PPLPASTE
                // becomes PPLPaste.
                case "PCOPY":
                    parentNode.AddNode("PCopy", string.Empty);
                    break;

                case "PPASTE":
                    parentNode.AddNode("PPaste", string.Empty);
                    break;

                case "PPLPASTE":
                    parentNode.AddNode("PPLPaste", string.Empty);
                    break;

                case "PPTPASTE":
                    parentNode.AddNode("PPTPaste", string.Empty);
                    break;

                case "PPTLPASTE":
                    parentNode.AddNode("PPTLPaste", string.Empty);
                    break;

                // Names outside the list, such as a misspelled key, are dropped with no node or
                // log entry.
                default:
                    break;
            }
        }

        internal static XmlNode AppendPKeyNode(XmlNode parentNode, PKey pKey)
        {
            // AddNode with an empty value leaves the wrapper without text, so it holds only the
            // nodes appended below.
            XmlNode cKeyNode = parentNode.AddNode("ConditionalPKeyItem", string.Empty);
            XmlNode pKeyNode = AppendCommandKeyNode(cKeyNode, pKey);

            // The wrapper is returned, not the type element, so callers get the whole item for one
            // PKey.
            return cKeyNode;
        }

        internal static string GetNodeText(XPathNavigator item, string nodeName)
        {
            // Select is evaluated relative to item, and the string values of all matches are
            // concatenated in document order; no match gives an empty string. Example: two
            // matching nodes with text A and B return "AB". The Cast is needed because the
            // iterator is a non-generic enumerable.
            return item.Select(nodeName).Cast<XPathNavigator>().Aggregate(string.Empty, (current, node) => current + node.Value);
        }
    }
}
