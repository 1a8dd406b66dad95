namespace Fenvato.Core.Domain.Advertisement
{
    /// <summary>
    /// The full-size ad behind a teaser: its image and the hotel it is for.
    /// </summary>
    public class FullSizeHotelAd
    {
        public string ImageUrl { get; set; }
        public string ChainCode { get; set; }
        public string PropertyId { get; set; }
        public string Location { get; set; }
    }
}
