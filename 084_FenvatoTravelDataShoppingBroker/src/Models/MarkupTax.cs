/*
 * One tax code and amount, settable only inside this assembly.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class MarkupTax
    {
        public string TaxCode { get; internal set; }
        
        public double Amt { get; internal set; }
        
    }
}
