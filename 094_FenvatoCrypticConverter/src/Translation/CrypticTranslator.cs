using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter.Translation
{
    /// <summary>
    /// Static translator that converts a cryptic entry between hosts using rules loaded once from
    /// GdsFormatTranslations.xml into a shared list; nothing here locks, so loading assumes calls
    /// come from one thread.
    /// </summary>
    public static class CrypticTranslator
    {
        /// <summary>
        /// Set only when the XML file was found and loaded, so a missing file is retried and
        /// reported on every call.
        /// </summary>
        private static bool TranslationsLoaded = false;
        private static List<FormatTranslation> Translations = new List<FormatTranslation>();

        /// <summary>
        /// Determines if a translation exists from one GDS's cryptic format to another
        /// </summary>
        /// <param name="format">GDS-specific format to attempt to translate</param>
        /// <param name="fromHost">Host for which the format to translate is originally formatted</param>
        /// <param name="toHost">Host to which the format should be translated</param>
        /// <param name="isHostOverride">
        /// If set, the translator will force the translation, even if the format is
        /// available in the toHost
        /// </param>
        /// <returns>The translated string.  If a translation could not occur, an empty string</returns> 
        public static string CheckIfTranslationExists(
            string format,
            Gds fromHost,
            Gds toHost,
            bool isHostOverride,
            bool isApolloSpecialCharactersMode)
        {
            // Stays empty when no rule matches, which is the value callers get back for "no
            // translation".
            string translatedFormat = string.Empty;
            EnsureTranslationsLoaded();

            //loop each translation to see if the 'FROM' host matches any in our translation list
            foreach (FormatTranslation translation in Translations)
            {
                //get the translate format pattern if it exists
                FormatPattern translateFromPattern = GetFormatPattern(translation, fromHost);

                // Translations that define no format for the source host are skipped.
                if (translateFromPattern != null)
                {
                    // Translate From doesn't always mean the same rules from apply when translating from...
                    // had to put in this flag to prevent it
                    if (translateFromPattern.TranslateFrom)
                    {
                        //get the format pattern for the host to which we are translating (if it exists)
                        FormatPattern translateToPattern = GetFormatPattern(translation, toHost);

                        // A rule needs patterns for both hosts; with no target pattern there is no
                        // replacement text to build.
                        if (translateToPattern != null)
                        {
                            //if the from host does not conflict with the toHost or if it overrides the conflict  
                            if (!translateFromPattern.Conflicts.Contains(toHost) || isHostOverride)
                            {
                                // The source regex is anchored at both ends, so the whole entry
                                // must match, not just a part of it.
                                Match match = translateFromPattern.RegexToMatch.Match(format);
                                // Exclusions are checked against the raw entry after the match, so
                                // a DoNotMatch pattern can veto an entry the main pattern accepts.
                                if (match.Success && !translateFromPattern.IsFormatExcluded(format))
                                {
                                    // The replacement is built from the target host's pattern but
                                    // uses group names captured by the source regex, so both
                                    // patterns must share DataItem names.
                                    string replacementPattern = translateToPattern.GetReplacementPattern(match);
                                    translatedFormat = translateFromPattern.RegexToMatch.Replace(format, replacementPattern);
                                    // The first matching translation in file order wins; later
                                    // rules are never tried.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The Apollo character swap runs only on a non-empty result, so an entry with no
            // translation stays empty.
            if (!string.IsNullOrEmpty(translatedFormat) && toHost == Gds.Apollo)
            {
                translatedFormat = ReplaceApolloSpecialCharacters(translatedFormat, isApolloSpecialCharactersMode);
            }

            return translatedFormat;
        }

        /// <summary>
        /// Maps a two-character host code to a Gds value; unrecognised codes, including null, give
        /// Gds.Unknown.
        /// </summary>
        public static Gds GetHost(string hostCode)
        {            
            Gds host = Gds.Unknown;

            switch(hostCode)
            {
                case "1G":
                    host = Gds.Elsavan;
                    break;
                case "1V":
                    host = Gds.Apollo;
                    break;
                case "1S":
                    host = Gds.Sabre;
                    break;
                case "1A":
                    host = Gds.Amadeus;
                    break;                
                case "1P":
                    host = Gds.Worldspan;
                    break;
                case "1B":
                    host = Gds.DriveshareNet;
                    break;
                default:
                    break;
            }

            return host;
        }

        /// <summary>
        /// Returns the first format for the host, so a duplicate host within one translation is
        /// ignored; null when none exists.
        /// </summary>
        private static FormatPattern GetFormatPattern(FormatTranslation translation, Gds host)
        {
            FormatPattern pattern = null;
            foreach (FormatPattern formatPattern in translation.Formats)
            {
                if (formatPattern.Host == host)
                {
                    pattern = formatPattern;
                    break;
                }
            }

            return pattern;
        }

        private static void EnsureTranslationsLoaded()
        {
            if (TranslationsLoaded)
            {
                return;
            }

            XmlDocument xmlDocument = null;

            try
            {
                xmlDocument = new XmlDocument();
                // With no resolver, external DTDs and entities in the rule file are not fetched.
                xmlDocument.XmlResolver = null;

                string file = "GdsFormatTranslations.xml";
                // The application base directory is tried first, then the relative name is
                // resolved against the current working directory.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + file))
                {
                    xmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + file);
                    // The flag is set before the nodes are parsed, so if parsing throws, the rules
                    // added so far stay and the load is not retried.
                    TranslationsLoaded = true;

                    AddTranslationNodes(xmlDocument);
                }
                else if (File.Exists(file))
                {
                    xmlDocument.Load(file);
                    TranslationsLoaded = true;

                    AddTranslationNodes(xmlDocument);
                }
                else
                {
                    TranslationsLoaded = false;
                    // A MessageBox is shown here, so this call needs a thread that can show WPF
                    // UI.
                    MessageBox.Show("Unable to load GDS format translations XML file");
                }
            }
            catch (Exception)
            {
                // Any load or parse failure is reported and swallowed; the caller then gets an
                // empty translation instead of an exception.
                MessageBox.Show("Unable to load GDS format translations XML file");

            }
        }

        private static void AddTranslationNodes(XmlDocument xmlDocument)
        {
            //loop each translation we get from the XML file
            XmlNodeList translations = xmlDocument.SelectNodes("FormatTranslations/Translation");
            foreach (XmlNode translationNode in translations)
            {
                FormatTranslation translation = GetFormatTranslation(translationNode);
                Translations.Add(translation);
            }

        }

        private static FormatTranslation GetFormatTranslation(XmlNode translationNode)
        {
            FormatTranslation translation = new FormatTranslation();

            //Loop each format we find for that translation in the XML file
            XmlNodeList formats = translationNode.SelectNodes("Format");
            foreach (XmlNode formatNode in formats)
            {
                FormatPattern format = new FormatPattern();
                //Get the host value for that format
                string hostCode = formatNode.Attributes["Host"].Value;
                format.Host = GetHost(hostCode);
                // TranslateFrom defaults to true; only the text "false", in any letter case, turns
                // it off.
                format.TranslateFrom = true;
                //See if this format is valid for translation FROM
                string translateFrom = (formatNode.Attributes["TranslateFrom"] != null ? formatNode.Attributes["TranslateFrom"].Value : string.Empty);
                if (!string.IsNullOrEmpty(translateFrom) && translateFrom.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    format.TranslateFrom = false;
                }
                
                //Get all hosts for which there could be a conflict
                XmlNodeList conflicts = formatNode.SelectNodes("Conflicts/Host");
                foreach (XmlNode conflict in conflicts)
                {
                    // Unrecognised host codes in Conflicts become Gds.Unknown.
                    format.Conflicts.Add(GetHost(conflict.InnerText));
                }

                //Set the rules for this format
                XmlNode patternNode = formatNode.SelectSingleNode("Pattern");                
                // Assigning the node builds the match regex immediately, so a Format must contain
                // a Pattern element.
                format.PatternXmlNode = patternNode;

                //Set the exclusions for this format
                XmlNode exclusionsNode = formatNode.SelectSingleNode("Exclusions");                             
                format.SetExclusions(exclusionsNode);

                //Add this format to our collection of formats
                translation.Formats.Add(format);
            }

            return translation;
        }

        /// <summary>
        /// In special-characters mode every "@" becomes "¤"; otherwise every "¤" becomes "@".
        /// Either way the other symbol is left out of the output.
        /// </summary>
        private static string ReplaceApolloSpecialCharacters(string entry, bool isSpecialCharactersMode)
        {
            string translatedFormat = string.Empty;

            if (isSpecialCharactersMode)
            {
                translatedFormat = entry.Replace(@"@", "¤");
            }
            else
            {
                translatedFormat = entry.Replace("¤", "@");
            }

            return translatedFormat;
        }
    }
}
