using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenvato.GallaDor.Utils.Constants
{
    /// <summary>
    /// Represents a class with GallaDor Common Utility Constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The integer with sign and decimal.
        /// </summary>
        public const NumberStyles Numberstyle = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

        /// <summary>
        /// Expression for checking whether the command has a variable type command or not.
        /// </summary>
        public static readonly Regex PnrAssistVariableRegx = new Regex("(\\%[\\(\\)\\s\\w_\\d\\.\\-]+\\%)|(\\[[\\s\\w_\\d\\.\\-]+\\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);


        /// <summary>
        /// Common regex for validating a apollo notepad entry.
        /// </summary>
        public static readonly Regex ApoloNotepadRegex = new Regex("^(@|¤):5(?:(?<TAG>H?)¤?)((?<TYPE>[A-Z]{0,2}/))?(?<FREETEXT>.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Common regex for validating a email address.
        /// </summary>
        public static readonly Regex EmailValidationRegex = new Regex(".+@.+\\..+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    }

    /// <summary>
    /// Class to hold all the numeric values used in programatically.
    /// </summary>
    class NumericConstants
    {

    }
}
