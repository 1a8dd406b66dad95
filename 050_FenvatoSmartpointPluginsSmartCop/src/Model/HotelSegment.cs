
namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Hotel segment model
    /// </summary>
    public class HotelSegment
    {
        /// <summary>
        /// Set or Get check in date
        /// </summary>
        public string CheckinDate { get; set; }

        /// <summary>
        /// Set or Get check out date
        /// </summary>
        public string CheckOutDate { get; set; }

        /// <summary>
        /// Set or Get number of rooms
        /// </summary>
        public int Rooms { get; set; }
        
        /// <summary>
        /// Set or Get number of nights
        /// </summary>
        public int Nights { get; set; }

        /// <summary>
        /// Set or Get number of pax resering in a room
        /// </summary>
        public int Pax { get; set; }

        /// <summary>
        /// Set or Get name of hotel
        /// </summary>
        public string HotelName { get; set; }

        /// <summary>
        /// Set or Get quts price
        /// </summary>
        public Fenvato.Smartpoint.Plugins.SmartCopy.Common.Money Price { get; set; }

        /// <summary>
        /// Set or Get rate code
        /// </summary>
        public string RateCode { get; set; }

        /// <summary>
        /// Set or Get status of segment
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Set or Get vendor code for segment
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// Set or Get rate gurantee if permitted
        /// </summary>
        public string RateGuranteed { get; set; }

        /// <summary>
        /// Set or Get location name
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Set or Get confirmation number
        /// </summary>
        public string ConfirmationNumber { get; set; }
    }
}
