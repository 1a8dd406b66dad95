namespace Fenvato.Core.Domain
{
    /// <summary>
    /// One entry of a hotel's description index: its number and keyword.
    /// </summary>
    public class HotelDescriptionType
    {
        public int Number { get; set; }
        public string Keyword { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
    }
}
