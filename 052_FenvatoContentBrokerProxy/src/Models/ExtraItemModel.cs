/*
 * One extra item with code, amounts and currency; Amount and AmountPerPassenger are both stored,
 * and nothing here computes one from the other.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ExtraItemModel
    {
        public string DisplayText { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public double Amount { get; set; }
        public double AmountPerPassenger { get; set; }
        public string Currency { get; set; }
        public bool PerPassenger { get; set; }
    }
}
