namespace Fenvato.GallaDor.Framework.Extensions
{
    /// <summary>
    /// Commands extensions.
    /// </summary>
    public static class CommandsExtensions
    {
        /// <summary>
        /// Cleans the semi colons.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns cleaned orignal value.</returns>
        public static string CleanSemiColons(this string value)
        {
            // Null and empty input are returned unchanged; "A;B;" becomes "AB".
            if (!string.IsNullOrEmpty(value))
            {
                return value.Replace(";", string.Empty);
            }

            return value;
        }
    }
}
