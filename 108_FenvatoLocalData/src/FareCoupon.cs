/*
 * Carries six string properties with no behaviour; each starts null and accepts any value,
 * including an empty string.
 */
namespace Fenvato.LocalData
{
    public class FareCoupon
    {
        public string Code { get; set; }
        public string Sendtext { get; set; }
        public string Description { get; set; }
        public string ItemType { get; set; }
        public string Tariff { get; set; }
        public string Host { get; set; }
    }
}
