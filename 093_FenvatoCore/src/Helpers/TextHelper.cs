using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.Core.Helpers
{
	public static class TextHelper
	{
		private static readonly TextInfo TextInfo = new CultureInfo("en-US", false).TextInfo;

		/// <summary>
		/// Lower-case words that ExceptWords turns fully upper-case after title casing.
		/// </summary>
		private static readonly List<string> ExceptionsWords = new List<string>
		{
			"caaa",
			"aaa",
			"usd",
			"ibm",
			"thor",
			"aarp",
			"caa"
		};

		/// <summary>
		/// Converts the string to Title-Cased text. 
		/// </summary>
		/// <param name="source">String to convert</param>
		/// <returns>Title-Cased text</returns>
		/// <example>
		/// For example, this Lower Case string:<br />
		/// this is string's formatting.<br />
		/// <br />
		/// is converted to Title Case:<br />
		/// This Is String's Formatting.
		/// </example>
		public static string ToTitleCase(this string source)
		{
			// Throws on null; lower-casing first lets all-caps text be title-cased.
			return TextInfo.ToTitleCase(source.ToLower());
		}

		/// <summary>
		/// Converts text to Title Case except the exceptions.
		/// </summary>
		/// <param name="source">Source text</param>
		/// <returns>Title-Cased text with Exceptions</returns>
		/// <example>For example, this Lower Case string:<br />
		/// text for title case.
		/// is converted to Title Case:<br />
		/// Text For Title Case.
		/// With Exceptions:<br />
		/// THIS HEADING IS 'USD' AND IS 'USD'
		/// </example>
		public static string ToTitleCaseWithExceptions(this string source)
		{
			// Exception words are raised to upper case before title casing, which leaves all-caps
			// words unchanged.
			return TextInfo.ToTitleCase(ExceptWords(TextInfo.ToLower(source)));
		}

		/// <summary>
		/// Splits on a full stop followed by whitespace, or on a literal backslash-r-backslash-n
		/// text.
		/// </summary>
		private static string sentenceSplitPattern = @"(?:\.\s)|(?:\\r\\n)";

		public static string ToTitleSentence(this string source)
		{
			if (source == null) return string.Empty;
			var splittedText = Regex.Split(TextInfo.ToLower(source), sentenceSplitPattern)
			                        .Where(sentence => !string.IsNullOrWhiteSpace(sentence))
			                        .Select(sentence =>
			                        {
				                        var firstWordArray = sentence.Split(' ').ToList();
				                        var firstWord = firstWordArray.FirstOrDefault(word => !string.IsNullOrWhiteSpace(word));
				                        // The first non-blank word is replaced where it stands,
				                        // so leading empty slots from extra spaces are kept.
				                        if (firstWord != null) firstWordArray[firstWordArray.IndexOf(firstWord)] = TextInfo.ToTitleCase(firstWord);
				                        return string.Join(" ", firstWordArray);
			                        })
			                        .Where(sentence => !string.IsNullOrWhiteSpace(sentence));

			// Sentences are rejoined with ". ", so original line-break separators become full
			// stops.
			return ExceptWords(string.Join(". ", splittedText));
		}

		public static IEnumerable<string> Split(this string source, string separator)
		{
			var result = source.Split(new[] {separator}, StringSplitOptions.RemoveEmptyEntries);
			return result;
		}

		public static string Replace(this string source, string oldValue, string newValue, int count)
		{
			// oldValue is read as a regex pattern, not literal text, and a new regex is built on
			// every call.
			Regex rgx = new Regex(oldValue, RegexOptions.Compiled);
			return rgx.Replace(source, newValue, count);
		}

		public static string Join(this IEnumerable<string> source, string separator)
		{
			return string.Join(separator, source.ToList());
		}

		public static bool Equals(string str1, string str2, StringComparison comparison)
		{
			// Null and empty are treated as the same value on both sides.
			if (string.IsNullOrEmpty(str1))
			{
				// If str1 is null or empty, the 'strings' are equal if str2 is also null or empty
				return string.IsNullOrEmpty(str2);
			}
			return str1.Equals(str2, comparison);
		}

		private static string ExceptWords(string source)
		{
			string resultText = (string)source.Clone();

			// Replacement only matches whole words. Example: "thor" does not match within "author".
			ExceptionsWords.ForEach(exceptionWord => resultText = Regex.Replace(resultText, @"\b" + Regex.Escape(exceptionWord) + @"\b", exceptionWord.ToUpper()));

			return resultText;
		}
	}
}
