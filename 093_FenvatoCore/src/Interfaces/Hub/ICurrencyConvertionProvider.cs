/*
 * Converts a price given as a string into the named currency and returns the result as a string.
 */
namespace Fenvato.Core.Interfaces.Hub
{
    public interface ICurrencyConvertionProvider
    {
        string ConvertCurrency(string priceStr, string currencyToConvert);
    }
}
