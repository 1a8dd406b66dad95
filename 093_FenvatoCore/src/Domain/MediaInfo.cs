namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel image: its link, format, caption and category.
    /// </summary>
    public class MediaInfo
    {
        public string Link { get; set; }
        public string MediaType { get; set; }
        public string Tooltip { get; set; }
        public ImageCategories ImageCategory { get; set; }
    }
}
