namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A description keyword to request for a hotel.
    /// </summary>
    public class KeywordInfo
    {
        public string Name { get; set; }
    }
}
