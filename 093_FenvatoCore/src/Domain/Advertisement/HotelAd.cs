namespace Fenvato.Core.Domain.Advertisement
{
    /// <summary>
    /// An ad teaser: its content, size, click url and the hotel it advertises.
    /// </summary>
    public class HotelAd
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Html { get; set; }
        public string Url { get; set; }
        public string Size { get; set; }
        public string Width { get; set; }
        public string Length { get; set; }
        public string ChainCode { get; set; }
        public string HotelId { get; set; }
    }
}
