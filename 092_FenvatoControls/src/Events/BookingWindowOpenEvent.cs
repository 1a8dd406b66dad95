/*
 * Pairs a rate display model with a hotel identifier as an IControlEvent.
 */
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events
{
    public class BookingWindowOpenEvent : IControlEvent
    {
        public BookingWindowOpenEvent(IRateInfoDisplayModel rateInfo, IHotelIdentifier hotelIdentifier)
        {
            RateInfo = rateInfo;
            HotelIdentifier = hotelIdentifier;
        }

        /// <summary>Gets or sets selected rate.</summary>
        public IRateInfoDisplayModel RateInfo { get; set; }

        /// <summary>
        /// A get-only auto-property, so it can be assigned only in the constructor, unlike
        /// RateInfo, whose public setter lets a handler swap the rate.
        /// </summary>
        public IHotelIdentifier HotelIdentifier { get; }
    }
}
