/*
 * Every value is a plain settable property, except the two command date strings, which are
 * recomputed from the check-in and check-out dates on each read, and the modifier dictionary,
 * which exists from construction.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain.Booking
{
    /// <summary>
    /// What a hotel booking is made from: the hotel, dates, rate, guests, the guarantee and the
    /// booking options (modifiers) the agent gave.
    /// </summary>
    public class BookingInfo : IBookingInfo
    {
        public IHotelIdentifier HotelIdentifier { get; set; }
        public DateTime CheckinDate { get; set; }
        public DateTime CheckoutDate { get; set; }
        public string RateCode { get; set; }
        public ICreditCardDetails CreditCardDetails { get; set; }
        public string GuaranteeLine { get; set; }

        /// <summary>The dates as the terminal commands write them, for example 05MAR.</summary>
        public string SmartpointCommandCheckinDate => CheckinDate.ToSmartpointDateString();
        /// <summary>
        /// Being computed on each read, it always follows the current CheckoutDate, so setting the
        /// date later needs no extra step.
        /// </summary>
        public string SmartpointCommandCheckoutDate => CheckoutDate.ToSmartpointDateString();

        public int AdultsAmount { get; set; }
        public int RoomsAmount { get; set; }
        public int ChildrenAmount { get; set; }
        public PaymentCommandType PaymentType { get; set; }
        public string FrequentGuestNumber { get; set; }
        public string RateAccessCode { get; set; }
        public string CorporateDiscountNumber { get; set; }
        /// <summary>
        /// The dictionary cannot be replaced, so callers add to this one; it keeps at most one
        /// value per modifier type, and the untyped values must be cast by whoever reads them.
        /// </summary>
        public Dictionary<ModifierType, object> Modifiers { get; } = new Dictionary<ModifierType, object>();
        /// <summary>
        /// Both this and Segment stay null until set.
        /// </summary>
        public FormOfPayment? FormOfPayment { get; set; }
        public int? Segment { get; set; }
        public string HotelInfo { get; set; }
        public string RoomInfo { get; set; }
        public string Taxes { get; set; }
        public string CommissionPercent { get; set; }
        public string AverageRate { get; set; }
        public bool IsCommissionable { get; set; }
        public string Total { get; set; }
        public string PassengerName { get; set; }
    }
}
