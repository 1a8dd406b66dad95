/*
 * Central store of the user-facing message texts. They are const so CommandResponse can use them
 * as Description arguments; a const is copied into each referencing assembly at compile time, so
 * changing a value needs those assemblies rebuilt.
 */
namespace Fenvato.Controls.Models.Terminal
{
    public static class PredefinedMessages
    {
        public const string NoValidActiveDisplay = "No valid active display";
        public const string EnteredValueIsOutOfScope = "Entered value is out of scope";
        public const string EnteredCommandIsNotAvailableAtThisPoint = "Entered command is not available at this point";
        public const string UnknownErrorOccurred = "Unknown error occurred";
        public const string RateIsNotSelected = "Rate is not selected";
        public const string InvalidCurrencyCode = "Invalid currency code";
        public const string CannotPrefillCreditCard = "Cannot prefill credit card from Booking File";
        public const string PreferencesNotActive = "Preferences not active";
        public const string PrepaymentNotAllowed = "Supplier does not accept advance payment";
        public const string KeywordNotFound = "Keyword not found";
        public const string InvalidColumnRequested = "Invalid column requested";
        /// <summary>
        /// Ends with a colon, unlike the other messages.
        /// </summary>
        public const string UnsupportedParameters = "UNSUPPORTED PARAMETER(S):";
        public const string SignInResponse = "SIGN IN";
        /// <summary>
        /// Differs from SignInResponse by one letter; both are separate values.
        /// </summary>
        public const string SineInResponse = "SINE IN";
        public const string InvalidHovContext = "No active hov or hoc display";
    }
}
