/*
 * Currency constants; DefaultCurrency1P is another name for the USD code.
 */
namespace Fenvato.Core.Domain
{
    public static class DefaultValue
    {
        public const string DefaultCurrency = "Default";
        public const string UsdCurrency = "USD";
        public const string DefaultCurrency1P = UsdCurrency;
    }
}
