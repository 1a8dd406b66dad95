namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel brand and the chain it belongs to.
    /// </summary>
    public class HotelBrandInfo
    {
        public string BrandCode { get; set; }
        public string BrandName { get; set; }
        public string ChainCode { get; set; }
        public string ChainName { get; set; }
    }
}
