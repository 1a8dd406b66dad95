/*
 * Writes GenderType as the words "FEMALE" or "MALE" and parses a looser set of codes back. Input
 * is upper-cased first, so parsing ignores case. ToCode returns an empty string for every gender
 * other than Female and Male, and ToGender defaults to Undisclosed.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public class GenderTypeConverter
    {
        #region Constants
        internal const string FemaleCode = "FEMALE";
        internal const string MaleCode = "MALE";
		internal const string SingleLetterFemaleCode = "F";
        internal const string SingleLetterMaleCode = "M";
        internal const string SingleLetterInfantCode = "I";
        internal const string SingleLetterUndisclosedCode = "U";
        internal const string SingleLetterUnspecifiedCode = "X";
        #endregion

        #region Public Methods
        public static string ToCode(GenderType genderType)
        {
            switch (genderType)
            {
                case GenderType.Female:
                    return FemaleCode;
                case GenderType.Male:
                    return MaleCode;
                default:
                    return string.Empty;
            }
        }

        public static GenderType ToGender(string genderCode)
        {
            // Null becomes an empty string before upper-casing, so it reaches the default; "f",
            // "Fi" and "female" all give Female.
            switch (genderCode != null ? genderCode.ToUpper() : string.Empty)
            {
                case FemaleCode:
                case "FI":
                case SingleLetterFemaleCode:
                    return GenderType.Female;
                case "MI":
                case MaleCode:
                case SingleLetterMaleCode:
                    return GenderType.Male;
                // Only "X" gives Unspecified; "U", empty input and any other code fall through to
                // Undisclosed.
                case SingleLetterUnspecifiedCode:
                    return GenderType.Unspecified;
                default:
                    return GenderType.Undisclosed;
            }
        }
        #endregion Public Methods
    }
}
