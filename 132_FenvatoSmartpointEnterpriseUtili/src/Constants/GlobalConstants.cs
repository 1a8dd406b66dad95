/*
 * Holds the DEFAULT marker and the GLOBAL VALUES text.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class GlobalConstants
    {
        public const string Default = "DEFAULT";
        public const string GlobalValues = "GLOBAL VALUES";
    }
}
