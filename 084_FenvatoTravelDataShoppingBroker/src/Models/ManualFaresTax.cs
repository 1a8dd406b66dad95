/*
 * One tax line: amount, exempt flag and tax code.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class ManualFaresTax
    {
        public double Amount { get; set; }

        public bool Exempt { get; set; }

        public string Code { get; set; }

    }
}
