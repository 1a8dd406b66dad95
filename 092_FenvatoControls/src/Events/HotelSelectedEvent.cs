using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events
{
    /// <summary>
    /// HotelCarousel event raised when an Hotel was Selected.
    /// (The Dipslay is ready to show the selected hotel information).
    /// </summary>
    public class HotelSelectedEvent : IControlEvent
    {
        /// <summary>
        /// IsAvailable defaults to true; pass false when the hotel is not selected from
        /// availability results.
        /// </summary>
        public HotelSelectedEvent(IHotelIdentifier hotelIdentifier, bool isAvailable = true)
        {
            HotelIdentifier = hotelIdentifier;
            IsAvailable = isAvailable;
        }

        public IHotelIdentifier HotelIdentifier { get; private set; }

        /// <summary>
        /// After search, hotel is selected from availability screen.
        /// </summary>
        public bool IsAvailable { get; private set; }
    }
}
