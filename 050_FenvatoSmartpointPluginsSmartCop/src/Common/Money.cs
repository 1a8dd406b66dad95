/*
 * Pairs an amount with a currency and prints it as code plus a two-decimal amount.
 */
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class Money 
    {
        public Currency Currency { get; set; }
        public decimal Amount { get; set; }

        public override string ToString()
        {
            // For example, Code "USD" and Amount 1234.5 give "USD 1,234.50", with grouping taken
            // from the current culture.
            return $"{Currency.Code} {Amount.ToString("N2")}";
        }
    }
}
