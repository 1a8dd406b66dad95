/*
 * Splits a hotel-search command string on "/" into its command code, the text that follows the
 * code, and a set of keyed modifiers, then sorts those modifiers into supported and unsupported
 * ones. TokenizeCommand picks a command variant (HLP, HL, HAP, HA) by prefix. Each variant
 * supplies its own table that maps modifier keys to SearchModifierType, and then hands off to the
 * shared Tokenize routine. Tokenize reads each modifier key in one of two ways:
 * GetModifierWithOptionalDash matches known letter prefixes where the dash is optional, and any
 * other token is split at its first dash. Duplicate keys, a bad leading property-code modifier,
 * and dashless tokens that start with a supported key all raise ParseException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Fenvato.Core.Services.SearchParser.Exceptions;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public static class CommandTokenizer1P
    {
        /// <summary>
        /// Builds a TokenizedCommand in two passes. The first pass collects every modifier into a
        /// key/value map and rejects duplicates. The second pass looks up each key in
        /// supportedModifers and puts the entry either in Modifiers (keyed by type) plus
        /// RawModifiers, or in UnsupportedModifiers.
        /// </summary>
        private static TokenizedCommand Tokenize(string commandDefinition, string commandText, Dictionary<string, SearchModifierType> supportedModifers, InitialModifier initialModifier = null)
        {
            // The check is a plain prefix test, so for "HLP-..." called with "HL" it passes and
            // the extra "P-" becomes part of MainPart.
            if (!commandText.StartsWith(commandDefinition))
                throw new ParseException(String.Format("WRONG COMMAND USED, {0} EXPECTED", commandDefinition));

            TokenizedCommand parsedCommand = new TokenizedCommand();
            parsedCommand.Command = commandDefinition;

            var elements = commandText.Split(new string[] { "/" }, StringSplitOptions.None);
            // Split always returns at least one element, so elements[0] exists. For
            // "HLNYC/D12MAY/NP-2", MainPart is "NYC" and the modifiers are "D12MAY" and "NP-2".
            parsedCommand.MainPart = elements[0].Substring(commandDefinition.Length);

            IList<string> modifiers = elements.Skip(1).ToList();
            var parsedModifiers = new Dictionary<string, string>();

            if (initialModifier != null)
            {
                // When an initial modifier is required, the first slash segment must match its
                // regex. If it is missing or does not match, the whole command is rejected.
                if (modifiers.Count > 0 && initialModifier.ModifierRegex.IsMatch(modifiers[0]))
                {
                    // The initial modifier goes straight into Modifiers under its own type,
                    // bypassing both the duplicate check and the supported-key table.
                    parsedCommand.Modifiers.Add(initialModifier.Type, modifiers[0]);
                    // It is removed before the main loop so it is not parsed a second time as an
                    // ordinary modifier.
                    modifiers.Remove(modifiers[0]);
                }
                else
                    throw new ParseException("COMMAND FORMAT IS INCORRECT, PLEASE CORRECT AND REENTER");
            }

            foreach (var modifier in modifiers)
            {
                var modifierWithOptionalDash = GetModifierWithOptionalDash(modifier);
                if (modifierWithOptionalDash != null)
                {
                    var value = modifierWithOptionalDash.Item2;
                    // A leading dash is stripped from every value except a date's, so "C-HH" and
                    // "CHH" both give key C with value "HH", while "D-5" keeps "-5".
                    if (modifierWithOptionalDash.Item1 != "D" && value.StartsWith("-"))
                    {
                        value = value.Substring(1);
                    }
                    TryAddModifier(parsedModifiers, modifierWithOptionalDash.Item1, value);
                    continue;
                }
                // Any other token is split at its first dash only, so "AD-12-B" gives key "AD" and
                // value "12-B".
                var splitModifier = modifier.Split(new char[] { '-' }, 2);
                // A token with no dash is rejected when it starts with any supported key. For
                // example, "NP2" fails because it starts with "NP", whereas "XYZ" passes with an
                // empty value and ends up unsupported.
                if (splitModifier.Length < 1 || (splitModifier.Length == 1 &&
                    supportedModifers.Keys.Any(el => splitModifier[0].StartsWith(el))))
                    throw new ParseException("COMMAND FORMAT IS INCORRECT, PLEASE CORRECT AND REENTER");
                TryAddModifier(parsedModifiers, splitModifier[0], splitModifier.Length == 1 ? string.Empty : splitModifier[1]);
            }

            foreach (var parsedModifier in parsedModifiers)
            {
                if (supportedModifers.ContainsKey(parsedModifier.Key))
                {
                    parsedCommand.Modifiers.Add(supportedModifers[parsedModifier.Key], parsedModifier.Value);
                    parsedCommand.RawModifiers.Add(parsedModifier.Key);
                }
                else
                    parsedCommand.UnsupportedModifiers.Add(parsedModifier.Key, parsedModifier.Value);
            }

            return parsedCommand;
        }

        private static TokenizedCommand TokenizePropertyCodesCommand(string command, string commandText, Dictionary<string, SearchModifierType> supportedModifiers)
        {
            // The pattern is anchored only at the start. It requires a code of two letters
            // followed by at least one letter or digit, and codes may be chained with dashes as
            // long as each dash is followed by more text, so "XX123-YY45" matches.
            Regex propertyCodeReg = new Regex("^([A-Z]{2}[0-9A-Z]{1,}-(?!$)|([A-Z]{2}[0-9A-Z]{1,}))+", RegexOptions.Compiled);
            InitialModifier propertyCodes = new InitialModifier() { ModifierRegex = propertyCodeReg, Obligatory = true, Type = SearchModifierType.PropertyCodes };

            return Tokenize(command, commandText, supportedModifiers, propertyCodes);
        }

        /// <summary>
        /// Converts the ArgumentException that Dictionary.Add raises for a repeated key into a
        /// user-facing ParseException. For example, "D12MAY" together with "D-14MAY" both map to
        /// key D and are reported as duplicates.
        /// </summary>
        private static void TryAddModifier(Dictionary<string, string> modifiers, string key, string value)
        {
            try
            {
                modifiers.Add(key, value);
            }
            catch (ArgumentException)
            {
                throw new ParseException($"DUPLICATE /{key} FIELDS EXIST .. PLEASE CORRECT AND REENTER");
            }
        }

        /// <summary>
        /// Returns the key and the remainder for modifiers whose dash is optional, or null to hand
        /// the token to the dash split. Order matters: FS and EM are tested before E, so "EMUSD"
        /// yields EM rather than E.
        /// </summary>
        private static Tuple<string, string> GetModifierWithOptionalDash(string modifierString)
        {
            // A date is D followed by an optional dash and then a digit. "DD5" therefore does not
            // match and is left to the dash split.
            var dateModifierRegex = new Regex(@"^D\-{0,1}[0-9]");
            if (dateModifierRegex.IsMatch(modifierString))
            {
                return new Tuple<string, string>("D", modifierString.Substring(1));
            }
            if (modifierString.StartsWith("K"))
            {
                return new Tuple<string, string>("K", modifierString.Substring(1));
            }
            if (modifierString.StartsWith("T"))
            {
                return new Tuple<string, string>("T", modifierString.Substring(1));
            }
            if (modifierString.StartsWith("FS"))
            {
                return new Tuple<string, string>("FS", modifierString.Substring(2));
            }
            if (modifierString.StartsWith("EM"))
            {
                return new Tuple<string, string>("EM", modifierString.Substring(2));
            }
            if (modifierString.StartsWith("E"))
            {
                return new Tuple<string, string>("E", modifierString.Substring(1));
            }
            // C is skipped when the token contains "CD-", so such tokens fall through to the dash
            // split.
            if (modifierString.StartsWith("C") && !modifierString.Contains("CD-"))
            {
                return new Tuple<string, string>("C", modifierString.Substring(1));
            }
            if (modifierString.StartsWith("H"))
            {
                return new Tuple<string, string>("H", modifierString.Substring(1));
            }
            // A is skipped for tokens starting with AAA, ARR, AD or AM, so those reach their own
            // branch or the dash split instead of being read as A with a trailing value.
            if (modifierString.StartsWith("A") && !modifierString.StartsWith("AAA") && !modifierString.StartsWith("ARR")
                && !modifierString.StartsWith("AD") && !modifierString.StartsWith("AM"))
            {
                return new Tuple<string, string>("A", modifierString.Substring(1));
            }
            if (modifierString.StartsWith("AAA"))
            {
                return new Tuple<string, string>("AAA", modifierString.Substring(3));
            }
            if (modifierString.StartsWith("NTM"))
            {
                return new Tuple<string, string>("NTM", modifierString.Substring(3));
            }
            return null;
        }

        public static TokenizedCommand TokenizeHlCommand(string commandText)
        {
            // Keys such as FS and EM, which GetModifierWithOptionalDash can produce, are absent
            // here. In an HL command they land in UnsupportedModifiers.
            var supportedModifiers = new Dictionary<string, SearchModifierType>
            {
                { "A", SearchModifierType.Availability },
                {"AD", SearchModifierType.Address},
                {"DD", SearchModifierType.Distance },
                { "D" , SearchModifierType.Date},
                { "NP" , SearchModifierType.NumberOfPeople },
                {"Z" , SearchModifierType.PostalCode },
                {"FG", SearchModifierType.FrequentGuest },
                {"AAA", SearchModifierType.AaaRating },
                {"NTM", SearchModifierType.NtmRating },
                {"C", SearchModifierType.Chains },
                {"H", SearchModifierType.HotelName },
                {"PC", SearchModifierType.RateAccessCode },
                {"P", SearchModifierType.RateCategoryCode },
                {"S", SearchModifierType.Segment },
                {"AM", SearchModifierType.Amenities },
                {"E", SearchModifierType.Currency },
                { "B", SearchModifierType.BedTypes },
                { "MR", SearchModifierType.MaximumRate },
                {"K", SearchModifierType.UseKilometers },
                {"T", SearchModifierType.Transportation }
            };

            return Tokenize("HL", commandText, supportedModifiers);
        }

        /// <summary>
        /// The longer prefixes are tested first because "HLP-..." also starts with "HL" and
        /// "HAP-..." also starts with "HA". A bare "HLP" without a dash is tokenized as HL.
        /// </summary>
        public static TokenizedCommand TokenizeCommand(string commandText)
        {
            if (commandText.StartsWith("HLP-"))
                return TokenizeHlpCommand(commandText);

            if (commandText.StartsWith("HL"))
                return TokenizeHlCommand(commandText);

            if (commandText.StartsWith("HAP-"))
                return TokenizeHapCommand(commandText);

            if (commandText.StartsWith("HA"))
                return TokenizeHaCommand(commandText);

            throw new ParseException("COMMAND NOT SUPPORTED");
        }

        /// <summary>
        /// RawModifiers holds only the keys that matched the variant's supported table. It excludes
        /// the initial property-code modifier and any unsupported keys.
        /// </summary>
        public static List<string> GetCommandModifiers(string commandText)
        {
            return TokenizeCommand(commandText).RawModifiers;
        }

        public static TokenizedCommand TokenizeHaCommand(string commandText)
        {
            var supportedModifers = new Dictionary<string, SearchModifierType>
            {
                { "D" , SearchModifierType.Date},
                { "NP" , SearchModifierType.NumberOfPeople},
                {"H", SearchModifierType.HotelName },
                {"AAA", SearchModifierType.AaaRating },
                {"NTM", SearchModifierType.NtmRating },
                {"PC", SearchModifierType.RateAccessCode },
                {"P", SearchModifierType.RateCategoryCode },
                {"C", SearchModifierType.Chains },
                {"E", SearchModifierType.Currency },
                { "MR", SearchModifierType.MaximumRate },
                { "B", SearchModifierType.BedTypes }
            };
            return Tokenize("HA", commandText, supportedModifers);
        }

        public static TokenizedCommand TokenizeHapCommand(string commandText)
        {
            var supportedModifers = new Dictionary<string, SearchModifierType>
            {
                { "D" , SearchModifierType.Date},
                { "NP" , SearchModifierType.NumberOfPeople},
                {"PC", SearchModifierType.RateAccessCode },
                {"P", SearchModifierType.RateCategoryCode },
                {"E", SearchModifierType.Currency },
            };
            return Tokenize("HAP", commandText, supportedModifers);
        }

        public static TokenizedCommand TokenizeHlpCommand(string commandText)
        {
            // Every string starts with the empty key, so in HLP any modifier that has no dash and
            // is not read by GetModifierWithOptionalDash is rejected by the dashless check in
            // Tokenize.
            var supportedModifers = new Dictionary<string, SearchModifierType>
            {
                { "D" , SearchModifierType.Date},
                { "NP" , SearchModifierType.NumberOfPeople },
                {"PC", SearchModifierType.RateAccessCode },
                {"P", SearchModifierType.RateCategoryCode },
                {string.Empty, SearchModifierType.PropertyCodes },
                {"E", SearchModifierType.Currency }
            };
            return TokenizePropertyCodesCommand("HLP", commandText, supportedModifers);
        }
    }
}
