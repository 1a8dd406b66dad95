/*
 * Finds where a phrase's words occur in an input text in sequence, separated only by non-word
 * characters. MatchOnlyWords splits the phrase into words, builds one pattern for the whole
 * sequence and one for any single word, then keeps only the word hits that start inside a sequence
 * hit. IsNumeric tests for digits only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.Controls.Helpers
{
    public static class RegexHelper
    {
        #region Constants

        private const string MatchOnlyWordsPattern = @"\w+";

        private const string MatchOnlyWordCombinationsPatternFormat = @"({0})\W+({1})";

        private const string MatchSpecificWordsPatternFormat = @"({0})|({1})";

        #endregion

        #region Private fields

        private static readonly Regex NumericPattern = new Regex(@"^[0-9]+$", RegexOptions.Compiled);

        #endregion

        #region Public methods

        /// <summary>
        /// Example: phrase "new york" against "New York and new stuff" with IgnoreCase:
        /// "(new)\W+(york)" matches at 0 with length 8, "(new)|(york)" finds New at 0, York at 4
        /// and new at 13, and only the first two are returned.
        /// </summary>
        public static List<Match> MatchOnlyWords(string input, string pattern, RegexOptions options = RegexOptions.None)
        {
            var onlyWordsMatches = Regex.Matches(pattern, MatchOnlyWordsPattern, options).OfType<Match>().ToList();

            var combinationMatches = GetCombinationMatches(onlyWordsMatches, input, options);

            if (!combinationMatches.Any())
            {
                return new List<Match>();
            }

            var wordMatches = GetWordMatchesByCombinations(GetWordMatches(onlyWordsMatches, input, options), combinationMatches);

            return wordMatches;
        }

        public static bool IsNumeric(string input)
        {
            return NumericPattern.IsMatch(input);
        }

        #endregion

        #region Private methods

        private static List<Match> GetCombinationMatches(List<Match> matches, string input, RegexOptions options)
        {
            // Aggregate nests pairs, so words a, b, c give "((a)\W+(b))\W+(c)"; the words come
            // from \w+, so they hold no regex metacharacters.
            var combinationsPattern = matches.Select(x => x.Value).Aggregate((x, y) => string.Format(MatchOnlyWordCombinationsPatternFormat, x, y));

            return Regex.Matches(input, combinationsPattern, options).OfType<Match>().ToList();
        }

        private static List<Match> GetWordMatches(List<Match> matches, string input, RegexOptions options)
        {
            var specificWordsPattern = matches.Select(x => x.Value).Aggregate((x, y) => string.Format(MatchSpecificWordsPatternFormat, x, y));

            return Regex.Matches(input, specificWordsPattern, options).OfType<Match>().ToList();
        }

        private static List<Match> GetWordMatchesByCombinations(List<Match> wordMatches, List<Match> combinationMatches)
        {
            var result = new List<Match>();

            if (!wordMatches.Any() || !combinationMatches.Any())
            {
                return result;
            }

            result = wordMatches.Where(word => combinationMatches.Any(combination => IsWordContainedInCombination(word, combination))).ToList();

            return result;
        }

        private static bool IsWordContainedInCombination(Match word, Match combination)
        {
            // Only the word's start index is checked, against the inclusive range of the
            // combination.
            var combinationLast = combination.Index + combination.Length - 1;

            return word.Index >= combination.Index && word.Index <= combinationLast;
        }

        #endregion
    }
}
