/*
 * Models one host's cryptic entry format, built from an XML Pattern node whose Literal, DataItem
 * and OptionalGroup children become an anchored, case-insensitive regex with named groups. The
 * regex is rebuilt whenever PatternXmlNode is assigned. SetExclusions adds DoNotMatch regexes, and
 * IsFormatExcluded checks them. CrypticTranslator matches an entry with the source host's
 * RegexToMatch, then passes that Match to the target host's GetReplacementPattern. The target
 * pattern walks its own XML node and emits ${name} references, so group names must agree between
 * the two hosts' patterns. Conflicts and TranslateFrom are only stored here.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter.Translation
{
    /// <summary>
    /// Contains information about a single cryptic string format
    /// </summary>
    internal class FormatPattern
    {
        /// <summary>
        /// Backing field for PatternXmlNode, so that its setter can rebuild RegexToMatch.
        /// </summary>
        private XmlNode patternXmlNode;
        internal FormatPattern()
        {
            // Both lists start empty, so the loader can call Conflicts.Add and SetExclusions
            // without null checks.
            Conflicts = new List<Gds>();
            Exclusions = new List<Regex>();
        }
        /// <summary>
        /// Gets or sets the format valid in the 'host'
        /// </summary>
        public Gds Host { get; set; }
        /// <summary>
        /// If true, this format may be translated
        /// </summary>
        public bool TranslateFrom { get; set; }
        /// <summary>
        /// Hosts for which using this format could result in a rejection
        /// </summary>
        public List<Gds> Conflicts { get; set; }
        /// <summary>
        /// Gets or sets the pattern format of the cryptic entry
        /// </summary>
        public XmlNode PatternXmlNode 
        { 
            get
            {
                return patternXmlNode;
            }
            set
            {
                this.patternXmlNode = value;
                // SetRegex reads the node's children, so the assigned node must be non-null.
                SetRegex();
            }
        }
        /// <summary>
        /// Gets or sets the Regular Expression that will be used to match input cryptic string
        /// </summary>
        public Regex RegexToMatch { get; set; }
        /// <summary>
        /// Gets or sets the list of Regular Expression that defines patterns to be excluded
        /// </summary>
        public List<Regex> Exclusions { get; set; }

        /// <summary>
        /// Translates a matched string into the new, translated format
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public string GetReplacementPattern(Match match)
        {
            string replacementPattern = string.Empty;

            // Walks only the top-level children in document order. Names other than the three
            // element kinds are skipped.
            for (XmlNode node = this.PatternXmlNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.Name.Equals("Literal"))
                {
                    replacementPattern += node.InnerText;
                }
                else if (node.Name.Equals("DataItem"))
                {
                    string replacementDataItemName = node.Attributes["Name"].Value;
                    // A DataItem is referenced only if its group captured something in the source
                    // match. A name absent from the source regex also gives zero captures, so
                    // nothing is emitted for it.
                    if (match.Groups[replacementDataItemName].Captures.Count > 0)
                    {
                        // For example, Literal "A" followed by a captured DataItem named City
                        // yields "A${City}".
                        replacementPattern += "${" + replacementDataItemName + "}";
                    }
                }
                else if (node.Name.Equals("OptionalGroup"))
                {
                    string replacementGroupName = node.Attributes["Name"].Value;
                    // The whole optional block is emitted only when the source captured a group of
                    // the same name. Inside the block, each DataItem is emitted unconditionally,
                    // and nested OptionalGroups are ignored because only Literal and DataItem are
                    // handled.
                    if (match.Groups[replacementGroupName].Captures.Count > 0)
                    {
                        for (XmlNode childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
                        {
                            if (childNode.Name.Equals("Literal"))
                            {
                                replacementPattern += childNode.InnerText;
                            }
                            else if (childNode.Name.Equals("DataItem"))
                            {
                                string replacementDataItemName = childNode.Attributes["Name"].Value;
                                replacementPattern += "${" + replacementDataItemName + "}";
                            }
                        }
                    }
                }
            }

            // The caller feeds this to Replace on the source regex. Because that regex is anchored
            // with ^ and $, the entire entry is rewritten.
            return replacementPattern;
        }

        /// <summary>
        /// Sets the exclusion patterns that indicates a format should NOT be matched
        /// if an exclusion is matched.
        /// </summary>
        /// <param name="exclusionsNode">XML Node containing exclusion patterns</param>
        public void SetExclusions(XmlNode exclusionsNode)
        {
            // With no Exclusions element, the list stays empty and nothing is excluded.
            if (exclusionsNode == null)
            {
                return;
            }

            XmlNodeList exclusions = exclusionsNode.SelectNodes("DoNotMatch");
            foreach (XmlNode exclusion in exclusions)
            {
                // These regexes are not anchored, so a match anywhere in the entry excludes it.
                Regex exclusionsRegex = new Regex(exclusion.InnerText, RegexOptions.IgnoreCase);
                Exclusions.Add(exclusionsRegex);
            }

        }

        /// <summary>
        /// Checks if a cryptic format should be excluded from translation because
        /// it matches an exclusion pattern
        /// </summary>
        /// <param name="stringToMatch">String to check if it matches an excludes pattern</param>
        /// <returns></returns>
        public bool IsFormatExcluded(string stringToMatch)
        {
            bool isFormatExcluded = false;
            // Stops at the first exclusion that matches. An empty list returns false.
            foreach (Regex exclusion in Exclusions)
            {
                if (exclusion.IsMatch(stringToMatch))
                {
                    isFormatExcluded = true;
                    break;
                }
            }

            return isFormatExcluded;
        }

        #region Private Helper Methods
        private void SetRegex()
        {
            // The ^ and $ anchors make the pattern match the whole entry, not a substring.
            string fullRegEx = "^";
            for (XmlNode node = this.PatternXmlNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Literal":
                        fullRegEx += GetLiteralRegex(node.InnerText);
                        break;
                    case "DataItem":
                        fullRegEx += ParseDataItem(node);
                        break;
                    case "OptionalGroup":
                        fullRegEx += ParseOptionalGroup(node);
                        break;
                    default:
                        break;
                }
            }

            fullRegEx += "$";
            // For example, Literal "A" followed by DataItem Date with text \d{2} gives
            // ^A(?<Date>\d{2})$.
            this.RegexToMatch = new Regex(fullRegEx, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Recurses for nested OptionalGroups. The null guard returns an empty fragment.
        /// </summary>
        private string ParseOptionalGroup(XmlNode optionalGroupNode)
        {
            if (optionalGroupNode == null)
            {
                return string.Empty;
            }

            string fullRegEx = "(";

            // Without a Name attribute, the group is numbered rather than named, so
            // GetReplacementPattern cannot test whether it captured.
            if (optionalGroupNode.Attributes["Name"] != null)
            {
                fullRegEx += "?<" + optionalGroupNode.Attributes["Name"].Value + ">";
            }

            for (XmlNode node = optionalGroupNode.FirstChild; node != null; node = node.NextSibling)
            {
                switch (node.Name)
                {
                    case "Literal":
                        fullRegEx += GetLiteralRegex(node.InnerText);
                        break;
                    case "DataItem":
                        fullRegEx += ParseDataItem(node);
                        break;
                    case "OptionalGroup":
                        fullRegEx += ParseOptionalGroup(node);
                        break;
                    default:
                        break;
                }
            }

            // The {0,1} quantifier makes the whole group optional. For example, OptionalGroup Cls
            // holding Literal "/" and DataItem C with text [A-Z] gives (?<Cls>/(?<C>[A-Z])){0,1}.
            fullRegEx += "){0,1}";

            return fullRegEx;
        }

        private string ParseDataItem(XmlNode dataItemNode)
        {
            string regEx = string.Empty;

            if (dataItemNode == null)
            {
                return regEx;
            }

            // A DataItem without a Name contributes nothing. Its InnerText is inserted as raw
            // regex, not escaped.
            if (dataItemNode.Attributes != null && dataItemNode.Attributes["Name"] != null)
            {
                string name = dataItemNode.Attributes["Name"].Value;
                // A '+' after the first character nests one named group per name around the same
                // text, so every name captures identical data. For example, Orig+City with text
                // [A-Z]{3} gives (?<Orig>(?<City>[A-Z]{3})). A leading '+' falls through to the
                // single-name branch.
                if (name.IndexOf("+") > 0)
                {
                    string[] names = name.Split('+');
                    foreach (string n in names)
                    {
                        regEx = regEx + "(?<" + n + ">";
                    }
                    regEx = regEx + dataItemNode.InnerText;
                    regEx = regEx + new string(')', names.Length);

                }
                else
                {
                    regEx += "(?<" + name + ">" + dataItemNode.InnerText + ")";
                }
            }

            return regEx;
        }

        private string GetLiteralRegex(string literal)
        {
            // The literal is escaped so that regex metacharacters in it match themselves.
            string escapedLiteral = Regex.Escape(literal);
            string returnString = string.Empty;
            // '@' and '¤' are accepted interchangeably. For example, the literal "@" becomes
            // (?:@|¤), matching either spelling of the entry.
            if (escapedLiteral.Contains(@"@"))
            {
                returnString = "(?:" + escapedLiteral + "|" + escapedLiteral.Replace(@"@", @"¤") + ")";
            }
            else if (escapedLiteral.Contains(@"¤"))
            {
                returnString = "(?:" + escapedLiteral + "|" + escapedLiteral.Replace(@"¤", @"@") + ")";
            }
            else
            {
                returnString += escapedLiteral;
            }

            return returnString;
        }
        #endregion

    }
}
