/*
 * Booking request: hotel, dates, rate, guests, payment and modifiers, plus display strings for
 * hotel, room, taxes and totals. Amounts of money are held as strings here.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;

namespace Fenvato.Core.Interfaces
{
    public interface IBookingInfo
    {
        IHotelIdentifier HotelIdentifier { get; set; }
        DateTime CheckinDate { get; set; }
        DateTime CheckoutDate { get; set; }
        string RateCode { get; set; }
        ICreditCardDetails CreditCardDetails { get; set; }
        string GuaranteeLine { get; set; }
        /// <summary>
        /// Read-only, unlike the settable CheckinDate and CheckoutDate, so implementations supply
        /// the command form.
        /// </summary>
        string SmartpointCommandCheckinDate { get; }
        string SmartpointCommandCheckoutDate { get; }
        int AdultsAmount { get; set; }
        int RoomsAmount { get; set; }
        int ChildrenAmount { get; set; }
        PaymentCommandType PaymentType { get; set; }
        string FrequentGuestNumber { get; set; }
        string RateAccessCode { get; set; }
        string CorporateDiscountNumber { get; set; }
        /// <summary>
        /// Get-only but mutable; keys are ModifierType and values are object.
        /// </summary>
        Dictionary<ModifierType, object> Modifiers { get; }
        /// <summary>
        /// Nullable, so an unset payment or segment differs from the enum's first value or from
        /// zero.
        /// </summary>
        FormOfPayment? FormOfPayment { get; set; }
        int? Segment { get; set; }
        string HotelInfo { get; set; }
        string RoomInfo { get; set; }
        string Taxes { get; set; }
        string CommissionPercent { get; set; }
        string AverageRate { get; set; }
        bool IsCommissionable { get; set; }
        string Total { get; set; }
        string PassengerName { get; set; }
    }
}
