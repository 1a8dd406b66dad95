/*
 * Holds singular and plural forms of the global label command type text.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ConfigurationParameterCommandType
    {
        public const string GlobalLabel = "GLOBAL LABEL";
        public const string GlobalLabels = "GLOBAL LABELS";
    }
}
