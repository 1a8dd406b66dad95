namespace Fenvato.TravelData
{
    /// <summary>
    /// Text helpers of the travel model for its callers (the plug-ins that format its values).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Gets the text, or an empty text for null.
        /// </summary>
        public static string EmptyIfNull(this string value)
        {
            return value ?? string.Empty;
        }
    }
}
