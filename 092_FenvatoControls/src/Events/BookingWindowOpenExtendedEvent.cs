/*
 * Carries a rate display model, a full HotelInfo and check-in and check-out dates as an
 * IControlEvent. Hotel is get-only and the dates have private setters, so only RateInfo can change
 * after construction. The constructor does not compare the two dates.
 */
using System;

using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events
{
    public class BookingWindowOpenExtendedEvent : IControlEvent
    {
        public BookingWindowOpenExtendedEvent(IRateInfoDisplayModel rateInfo, HotelInfo hotel, DateTime checkinDate, DateTime checkoutDate)
        {
            RateInfo = rateInfo;
            Hotel = hotel;
            CheckinDate = checkinDate;
            CheckoutDate = checkoutDate;
        }

        /// <summary>Gets or sets selected rate.</summary>
        public IRateInfoDisplayModel RateInfo { get; set; }

        public HotelInfo Hotel { get; }

        public DateTime CheckinDate { get; private set; }

        public DateTime CheckoutDate { get; private set; }
    }
}
