namespace Fenvato.GallaDor.Framework.Constants
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Regex expressions to validate string
    /// </summary>
    public static class RegexExpressions
    {
        /// <summary>
        /// Placeholder enclosed in percent signs
        /// </summary>
        public static Regex PercentagePlaceHolder = new Regex(@"(\%[\s\w_\d\.\-]+\%)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
