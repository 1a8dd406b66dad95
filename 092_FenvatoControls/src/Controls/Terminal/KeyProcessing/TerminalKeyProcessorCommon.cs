/*
 * Holds the character substitution shared by both terminal key processors.
 */
using System.Collections.Generic;
using System.Windows;

namespace Fenvato.Controls.Controls.Terminal.KeyProcessing
{
    internal class TerminalKeyProcessorCommon
    {
        /// <summary>
        /// A null map returns the text unchanged. Each char is replaced in a single pass, so
        /// results are not remapped: with a→b and b→c, "ab" becomes "bc".
        /// </summary>
        protected static string SubstituteTerminalSymbols(string text, Dictionary<char, char> map)
        {
            if (map == null)
            {
                return text;
            }

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                char currLetter = chars[i];
                if (map.TryGetValue(currLetter, out char replacingChar))
                {
                    chars[i] = replacingChar;
                }
            }

            return new string(chars);
        }
    }
}
