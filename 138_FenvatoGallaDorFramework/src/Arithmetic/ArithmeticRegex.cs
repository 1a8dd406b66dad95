namespace Fenvato.GallaDor.Framework.Arithmetic
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// These provide convenient regular expressions to allow for
    /// determining the type of character, token, or expression being
    /// encountered during parsing.
    /// </summary>
    public class ArithmeticRegex
    {
        /// <summary>
        /// Is the text made up of only allowable characters?
        /// </summary>
        /// <param name="text">Supplied text.</param>
        /// <returns>
        /// Returns true or false indicating whether the text contains any disalloweble characters.
        /// </returns>
        public static bool IsAllowedCharacter(string text)
        {
            // The pattern is anchored to exactly one character, so longer text returns false and
            // callers test one character at a time. \d and \s accept any Unicode decimal digit and
            // any whitespace, not only the code points listed.
            return AllowedCharactersRegex.IsMatch(text);
        }

        /// <summary>
        /// Is the text made up of only allowable characters?
        /// </summary>
        /// <param name="character">Character being validated.</param>
        /// <returns>
        /// Returns true or false indicating whether the text is an allowable character.
        /// </returns>
        public static bool IsAllowedCharacter(char character)
        {
            return IsAllowedCharacter(character.ToString());
        }

        /// <summary>
        /// "Is the text represent a numeric value?"
        /// </summary>
        /// <param name="text">Value being validated.</param>
        /// <returns>
        /// Returns true or false indicating whether the text represents a numeric value.
        /// </returns>
        public static bool IsNumeric(string text)
        {
            // Accepts an optional leading minus, digits, and at most one '.' or ',' followed by
            // digits. "12" and "-3,5" match; ".5", "5." and "1.2.3" do not.
            return NumericValueRegex.IsMatch(text);
        }

        /// <summary>
        /// Is the character a numeric value?
        /// </summary>
        /// <param name="character">Character being validated.</param>
        /// <returns>
        /// Returns true or false indicating whether the character is a numeric value.
        /// </returns>
        public static bool IsNumeric(char character)
        {
            // For a single character this is true only for a digit.
            return IsNumeric(character.ToString());
        }

        /// <summary>
        /// Is the text an operator (+, -, *, /)?
        /// </summary>
        /// <param name="text">String being validated.</param>
        /// <returns>
        /// Returns true or false indicating whether the text is an operator.
        /// </returns>
        public static bool IsOperator(string text)
        {
            // The text must be exactly one character, so "++" returns false.
            var OperatorRegex = new Regex(@"^[+|\-|*|/]$");
            return OperatorRegex.IsMatch(text);
        }

        /// <summary>
        /// Is the character an operator (+, -, *, /)?
        /// </summary>
        /// <param name="character">Character being validated.</param>
        /// <returns>
        /// Returns true or false indicating whether the character is an operator.
        /// </returns>
        public static bool IsOperator(char character)
        {
            return IsOperator(character.ToString());
        }

        /// <summary>
        /// Is the text a parenthesis ( '(' or ')' )?
        /// </summary>
        /// <param name="text">String being tested.</param>
        /// <returns>
        /// Returns true or false indicating whether the text is a parenthesis.
        /// </returns>
        public static bool IsParenthesis(string text)
        {
            var ParenthesisRegex = new Regex(@"^[\(|\)]$");
            return ParenthesisRegex.IsMatch(text);
        }

        /// <summary>
        /// Is the text a period separator ( . OR , )?
        /// </summary>
        /// <param name="text">String being tested.</param>
        /// <returns>
        /// Returns true or false indicating whether the text is a period.
        /// </returns>
        public static bool IsPeriod(string text)
        {
            // Both '.' and ',' act as decimal separators, so "1,5" and "1.5" each form one number
            // token.
            var PeriodRegex = new Regex(@"^[\.|,]$");
            return PeriodRegex.IsMatch(text);
        }

        /// <summary>
        /// Is the character a period separator ( . OR , )?
        /// </summary>
        /// <param name="character">Character being tested.</param>
        /// <returns>
        /// Returns true or false indicating whether the text is a period.
        /// </returns>
        public static bool IsPeriod(char character)
        {
            return IsPeriod(character.ToString());
        }

        /// <summary>
        /// Is the character a unary operator?
        /// </summary>
        /// <param name="character">Character being tested.</param>
        /// <returns>
        /// Returns true or false indicating whether the character is the unary minus operator.
        /// </returns>
        public static bool IsUnaryOperator(char character)
        {
            // Only '-' counts.
            return new Regex(@"^-$").IsMatch(character.ToString());
        }

        /// <summary>
        /// Global Matcher for allowed symbols i.e No characters are
        /// allowed unless they match one of the following
        /// </summary>
        /// <remarks>
        /// HYPHEN-MINUS U+002D
        /// PLUS SIGN U+002B
        /// ASTERISK U+002A
        /// SOLIDUS U+002F
        /// FULL STOP U+002E
        /// COMMA U+002C
        /// DIGIT ZERO U+0030
        /// DIGIT ONE U+0031
        /// DIGIT TWO U+0032
        /// DIGIT THREE U+0033
        /// DIGIT FOUR U+0034
        /// DIGIT FIVE U+0035
        /// DIGIT SIX U+0036
        /// DIGIT SEVEN U+0037
        /// DIGIT EIGHT U+0038
        /// DIGIT NINE U+0039
        /// LEFT PARENTHESIS U+0028
        /// RIGHT PARENTHESIS U+0029
        /// SPACE CHARACTER U+0020
        /// </remarks>
        private static readonly Regex AllowedCharactersRegex = new Regex(@"^[+|\-|*|/|\.|,|\d|\(|\)|\s]$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// This expression checks to see if a string of characters represents a
        /// valid number.
        /// </summary>
        private static readonly Regex NumericValueRegex = new Regex(@"^\-{0,1}\d+(?:[\.|,]\d+){0,1}$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    }
}
