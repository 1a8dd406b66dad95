/*
 * Holds six two-letter control type codes, kept as given, each value equal to its field name.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ConfigurationParametersControlType
    {
        public const string AC = "AC";
        public const string CB = "CB";
        public const string CL = "CL";
        public const string FT = "FT";
        public const string MS = "MS";
        public const string LB = "LB";
    }
}
