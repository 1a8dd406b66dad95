/*
 * Upsell brand entry: a fare basis code, a fare-info reference and a FareInfo object, all set only
 * inside this assembly.
 */
namespace Fenvato.TravelData.Domain.Air
{
    public class UpsellBrand
    {
        public string FareBasisCode { get; internal set; }

        public string FareInfoReference { get; internal set; }

        public FareInfo FareInfo { get; internal set; }
    }
}
