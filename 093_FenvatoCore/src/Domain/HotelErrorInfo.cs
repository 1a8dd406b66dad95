namespace Fenvato.Core.Domain
{
    /// <summary>
    /// An error a provider reported for one hotel.
    /// </summary>
    public class HotelErrorInfo
    {
        public string Code { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
    }
}
