namespace Fenvato.Controls.Events
{
    /// <summary>
    /// Raised when a pushpin is selected.
    /// </summary>
    public class PushpinSelectedEvent : IControlEvent
    {
        /// <summary>
        /// The hotel id is a plain string, not an IHotelIdentifier.
        /// </summary>
        public PushpinSelectedEvent(string hotelId)
        {
            HotelId = hotelId;
        }

        /// <summary>
        /// Gets or sets hotel id.
        /// </summary>
        public string HotelId { get; set; }
    }
}
