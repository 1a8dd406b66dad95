/*
 * Holds one anchored email pattern; its domain letter ranges are lower case, so upper-case domains
 * match only with RegexOptions.IgnoreCase.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class RegularExpressions
    {
        public const string Email = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";
    }
}
