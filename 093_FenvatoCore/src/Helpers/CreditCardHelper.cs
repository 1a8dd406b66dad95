/*
 * Masks, detects, parses and compares payment card numbers held as strings or SecureString; each
 * SecureString overload converts to a regular string and calls the string version. Masking keeps
 * the last four digits and turns every earlier digit into 'X'. Detection and last-digit comparison
 * use a second regex that also accepts '*' or 'X' before a final four-digit group. Length checks
 * accept 12 to 19 characters once spaces are removed. AreCardsEqual builds on these: if either
 * number is masked, only the last four digits are compared; otherwise the full numbers are.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Helpers
{
    public static class CreditCardHelper
    {
        /// <summary>
        /// Each group name equals its own identifier, and the same names are used in both regexes
        /// and in the lookups that read the groups back.
        /// </summary>
        private const string MaskingDigits = nameof(MaskingDigits);
        private const string NonMaskingDigits = nameof(NonMaskingDigits);
        private const char DigitMaskValue = 'X';
        private const int NonMaskingDigitsCount = 4;
        /// <summary>
        /// Bounds used by CheckLength, counted in characters after spaces are removed.
        /// </summary>
        private const int MinNumberLength = 12;
        private const int MaxNumberLength = 19;

        /// <summary>
        /// The greedy \d+ followed by exactly four digits splits a digit run so the last four land
        /// in NonMaskingDigits. For example, "4111111111111111" gives "411111111111" and "1111".
        /// </summary>
        private static readonly Regex NonMaskingNumberGroupsRegex = new Regex(
            $@"(?<{MaskingDigits}>\d+)(?<{NonMaskingDigits}>\d{{{NonMaskingDigitsCount}}})",
            RegexOptions.Compiled);

        /// <summary>
        /// The first group accepts digits, '*' or uppercase 'X', so it matches both plain and
        /// masked numbers. For example, "XXXXXXXXXXXX1111" gives "XXXXXXXXXXXX" and "1111".
        /// </summary>
        private static readonly Regex MaskingNumberGroupsRegex = new Regex(
            $@"(?<{MaskingDigits}>([\d*{DigitMaskValue}])+)(?<{NonMaskingDigits}>\d{{{NonMaskingDigitsCount}}})",
            RegexOptions.Compiled);

        /// <summary>
        /// Matches one digit at a time, so Replace turns each digit into one mask character.
        /// </summary>
        private static readonly Regex NumberRegex = new Regex(@"\d", RegexOptions.Compiled);

        public static string MaskCardNumber(string cardNumber)
        {
            // The length check counts every non-space character, not only digits; a null, blank,
            // too short or too long input gives null.
            if (string.IsNullOrWhiteSpace(cardNumber) || !CheckLength(cardNumber))
                return null;

            // Spaces are removed first so "4111 1111 1111 1111" becomes a single run the regex can
            // split.
            var numberWithoutSpaces = RemoveSpaces(cardNumber);
            var numberGroup = NonMaskingNumberGroupsRegex.Match(numberWithoutSpaces);
            // A failed match leaves both group values empty, which the next check turns into null.
            var numberToMask = numberGroup.Groups[MaskingDigits]?.Value;
            var numberLastPart = numberGroup.Groups[NonMaskingDigits]?.Value;

            if (string.IsNullOrWhiteSpace(numberToMask) || string.IsNullOrWhiteSpace(numberLastPart))
                return null;

            // For a 16-digit number this gives "XXXXXXXXXXXX" followed by the kept "1111".
            var maskedNumber = new StringBuilder(NumberRegex.Replace(numberToMask, $"{DigitMaskValue}"));
            maskedNumber.Append(numberLastPart);

            return maskedNumber.ToString();
        }

        /// <summary>
        /// A null input reaches the string overload as null and comes back as null.
        /// </summary>
        public static SecureString MaskCardNumber(SecureString cardNumber)
        {
            var maskedNumber = MaskCardNumber(cardNumber?.ToRegularString());

            return null == maskedNumber ? null : maskedNumber.ToSecureString();
        }

        /// <summary>
        /// Takes the trailing four-digit group of each number, whether plain or masked, so
        /// "XXXXXXXXXXXX1111" and "4111111111111111" both yield "1111".
        /// </summary>
        public static bool AreLastDigitsEqual(string firstCardNumber, string secondCardNumber)
        {
            var firstNumberLastDigits = RemoveSpaces(MaskingNumberGroupsRegex.Match(firstCardNumber)
                .Groups[NonMaskingDigits]?.Value);
            var secondNumberLastDigits = RemoveSpaces(MaskingNumberGroupsRegex.Match(secondCardNumber)
                .Groups[NonMaskingDigits]?.Value);

            if (string.IsNullOrWhiteSpace(firstNumberLastDigits) || string.IsNullOrWhiteSpace(firstNumberLastDigits))
                return false;

            return firstNumberLastDigits.Equals(secondNumberLastDigits, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool AreLastDigitsEqual(SecureString firstCardNumber, SecureString secondCardNumber)
        {
            return AreLastDigitsEqual(firstCardNumber.ToRegularString(), secondCardNumber.ToRegularString());
        }

        /// <summary>
        /// No spaces are removed and no length is checked here, unlike MaskCardNumber.
        /// </summary>
        public static bool IsCardNumberMasked(string cardNumber)
        {
            if (string.IsNullOrWhiteSpace(cardNumber))
                return false;

            var numberGroup = MaskingNumberGroupsRegex.Match(cardNumber);
            var numberToMask = numberGroup.Groups[MaskingDigits]?.Value;
            var numberLastPart = numberGroup.Groups[NonMaskingDigits]?.Value;

            if (string.IsNullOrWhiteSpace(numberToMask) || string.IsNullOrWhiteSpace(numberLastPart))
                return false;

            // Only an uppercase 'X' counts: "XXXXXXXXXXXX1111" is masked, while a number hidden
            // only with '*' or a plain number is not.
            return numberToMask.Contains(DigitMaskValue);
        }

        public static bool IsCardNumberMasked(SecureString cardNumber)
        {
            return IsCardNumberMasked(cardNumber?.ToRegularString());
        }

        public static SecureString ParseCardNumber(string text)
        {
            var numberWithoutSpaces = RemoveSpaces(text);
            // Takes the first plain or masked run that ends in four digits. For example, "CC 4111
            // 1111 1111 1111" becomes "4111111111111111" and passes the length check.
            var number = MaskingNumberGroupsRegex.Match(numberWithoutSpaces)?.Value;
            var cardNumber = CheckLength(number) ? number : null;

            return null == cardNumber ? null : cardNumber.ToSecureString();
        }

        /// <summary>
        /// The card number of a travel screen card line such as "VI4111111111111111 EXP 12/27":
        /// the first run of 12 to 19 digits on the line; null when there is none.
        /// </summary>
        public static SecureString ParseTravelScreenCardNumber(string line)
        {
            var number = string.IsNullOrEmpty(line) ? null : TravelScreenCardNumberRegex.Match(line).Value;
            return CheckLength(number) ? number.ToSecureString() : null;
        }

        private static readonly System.Text.RegularExpressions.Regex TravelScreenCardNumberRegex =
            new System.Text.RegularExpressions.Regex(@"\d{12,19}");

        public static bool AreCardsEqual(ICreditCardDetails firstCard, ICreditCardDetails secondCard)
        {
            // The same instance, or two nulls, count as equal.
            if (ReferenceEquals(firstCard, secondCard))
                return true;

            if (null == firstCard || null == secondCard)
                return false;

            // Numbers that are the same instance, or both null, count as equal numbers.
            var numbersAreSameInstance = ReferenceEquals(firstCard.CardNumber, secondCard.CardNumber);

            if (!numbersAreSameInstance && (null == firstCard.CardNumber || null == secondCard.CardNumber))
                return false;

            // When either number is masked, comparing only the last four digits lets a masked copy
            // match its full number.
            var numbersAreEqual = numbersAreSameInstance || ((IsCardNumberMasked(firstCard.CardNumber) ||
                                    IsCardNumberMasked(secondCard.CardNumber))
                ? AreLastDigitsEqual(firstCard.CardNumber, secondCard.CardNumber)
                : firstCard.CardNumber.ToRegularString()
                    .Equals(secondCard.CardNumber.ToRegularString(), StringComparison.InvariantCultureIgnoreCase));

            // Expiry texts are compared with ==, which is ordinal and case-sensitive.
            var expiryDatesAreEqual = (firstCard.ExpirationDateText == secondCard.ExpirationDateText);
            var cardTypesAreEqual = firstCard.CardType.Equals(secondCard.CardType);

            return numbersAreEqual && expiryDatesAreEqual && cardTypesAreEqual;
        }

        /// <summary>
        /// Gives false for null or empty input; "4111 1111 1111 1111" counts as 16 characters and
        /// passes.
        /// </summary>
        private static bool CheckLength(string number)
        {
            var numberWithoutSpaces = RemoveSpaces(number);

            if (string.IsNullOrEmpty(numberWithoutSpaces))
                return false;

            return numberWithoutSpaces.Length <= MaxNumberLength && numberWithoutSpaces.Length >= MinNumberLength;
        }

        /// <summary>
        /// Removes only the space character and returns null for null.
        /// </summary>
        private static string RemoveSpaces(string cardNumber)
        {
            return cardNumber?.Replace(" ", string.Empty);
        }
    }
}
