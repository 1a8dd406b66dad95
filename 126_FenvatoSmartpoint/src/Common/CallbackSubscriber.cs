/*
 * Describes one subscription to terminal text. Applies decides whether a given terminal entry,
 * word, line and column fall under it, and GetMatchingText pulls out the text to highlight. Both
 * methods share one switch. When a regex is assigned through RegularExpressionToMatch, they work
 * on the surrounding word. Otherwise they use a fixed column span from TextStartPosition and
 * TextLength. The style, colour and weight properties hold display settings for matched text, and
 * the two PluginCallback properties hold callbacks for mouse over and mouse click.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Common
{
    public class CallbackSubscriber
    {
        /// <summary>
        /// Starts with no command patterns, so Applies skips that filter. Matched text starts red
        /// and bold, and MatchingTextStyle keeps its default value.
        /// </summary>
        public CallbackSubscriber()
        {
            this.MatchCommands = new Collection<Regex>();
            MatchingTextColor = Colors.Red;
            MatchingTextFontWeight = FontWeights.Bold;
        }

        public PluginCallback CallbackOnMouseOver { get; set; }
        public PluginCallback CallbackOnMouseClick { get; set; }

        public string MatchFirstCharactersInCommand { get; set; }
        public Collection<Regex> MatchCommands { get; set; }

        public FontStyle MatchingTextStyle { get; set; }
        public Color MatchingTextColor { get; set; }
        public FontWeight MatchingTextFontWeight { get; set; }

        private Regex regularExpressionToMatch; 
        /// <summary>
        /// Assigning a regex turns regex mode on and assigning null turns it off, so
        /// UseRegularExpression follows the last assignment here unless it is set directly
        /// afterwards.
        /// </summary>
        public Regex RegularExpressionToMatch 
        {
            get { return regularExpressionToMatch; }
            set
            {
                UseRegularExpression = value != null;
                regularExpressionToMatch = value;
            }
        }
        public bool UseRegularExpression { get; set; }
        public int SkipFirstLines { get; set; }

        /// <summary>
        /// Only used when RegularExpressionToMatch is NOT used. Specifies the position where the text begins, which should be highlighted.
        /// </summary>
        public int TextStartPosition { get; set; }
        /// <summary>
        /// Only used when RegularExpressionToMatch is NOT used. Specifies the length of the text, which should be highlighted.
        /// </summary>
        public int TextLength { get; set; }

        /// <summary>
        /// In regex mode, returns every match found in surroundingWord and ignores fullLineText.
        /// Otherwise, returns at most one slice of fullLineText, or an empty list.
        /// </summary>
        public List<string> GetMatchingText(string surroundingWord, string fullLineText)
        {
            List<string> matchCommands = new List<string>();

            if (this.UseRegularExpression)
            {
                MatchCollection matches = regularExpressionToMatch.Matches(surroundingWord);

                foreach (Match match in matches)
                {
                    matchCommands.Add(match.Value);
                }
            }
            else
            {
                // The length check keeps Substring in range. With TextStartPosition 3 and
                // TextLength 4, the nine-character line ABCDEFGHI yields DEFG, while a
                // six-character line yields nothing.
                if (fullLineText != null && fullLineText.Length >= TextStartPosition + TextLength)
                {
                    matchCommands.Add(fullLineText.Substring(TextStartPosition, TextLength));
                }
            }

            return matchCommands;
        }


        /// <summary>
        /// Runs the filters in a fixed order and returns false at the first one that fails: command
        /// prefix, command patterns, skipped lines, and then either the word pattern or the column
        /// span.
        /// </summary>
        public bool Applies(string terminalEntry, string surroundingWord, int lineNumber, int characterPosition)
        {
            // The prefix test ignores case and is skipped when either the prefix or the entry is
            // empty.
            if (!string.IsNullOrEmpty(this.MatchFirstCharactersInCommand) && !string.IsNullOrEmpty(terminalEntry))
            {
                if (!terminalEntry.StartsWith(this.MatchFirstCharactersInCommand, StringComparison.OrdinalIgnoreCase))
                    return false;
            }

            // At least one pattern must match the entry. An empty entry bypasses this filter
            // entirely.
            if (this.MatchCommands.Count > 0 && !string.IsNullOrEmpty(terminalEntry))
            {
                bool match = false;
                foreach (var regex in this.MatchCommands)
                {
                    if (regex.IsMatch(terminalEntry))
                        match = true;
                }
                if (!match)
                    return false;
            }

            // Lines numbered up to and including SkipFirstLines are rejected, so with the default
            // of 0 only lines numbered 1 or higher can pass.
            if (lineNumber <= this.SkipFirstLines)
                return false;

            if (this.UseRegularExpression & this.regularExpressionToMatch != null)
            {
                // IsMatch succeeds if the pattern matches anywhere in the word, not only if it
                // matches the whole word.
                if(!this.regularExpressionToMatch.IsMatch(surroundingWord))
                {
                    return false;
                }
            }
            else if (!this.UseRegularExpression & characterPosition > 0)
            {
                // Both bounds are inclusive: with TextStartPosition 3 and TextLength 4, columns 3
                // through 7 pass. A characterPosition of 0 or less skips this check.
                if (characterPosition < TextStartPosition || characterPosition > this.TextStartPosition + this.TextLength)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
