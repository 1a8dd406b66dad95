/*
 * Builds and sends one "Hotel booking" telemetry event from a booking result, the request details
 * and the booked rates. Card numbers and security codes in the booking command and success message
 * are masked with regular expressions before sending. Money amounts are formatted by
 * ToMoneyString, and hotel, commission and traveller fields are filled only when the booking
 * succeeded.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Tracking;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.DataServices.Helper
{
    public class BookingTrackHelperService : IBookingTrackHelperService
    {
        /// <summary>
        /// Matches after "/G-", one capital letter and five more characters, and masks everything
        /// up to the last "EXP" on the line. For example, "/G-AX123456789EXP" becomes
        /// "/G-AX1234************EXP".
        /// </summary>
        private readonly Regex hideCCnumber = new Regex(@"(?<=\/G-[A-Z]..{4}).*(?=EXP)");
        /// <summary>
        /// Uses the same shape for the success message but allows an optional "DEP" after "/G-".
        /// Only a run of 1 to 15 characters before "EXP" is masked, so a longer run is left
        /// unmatched.
        /// </summary>
        private readonly Regex hideCCnumberResponse = new Regex(@"(?<=\/G-(DEP)?[A-Z]..{4}).{1,15}(?=EXP)");
        /// <summary>
        /// A run of three or four digits right after "/CS-" is masked.
        /// </summary>
        private readonly Regex hideCccvv = new Regex(@"(?<=\/CS-)\d{3,4}");
        /// <summary>
        /// The mask length is fixed, so the masked text does not show how many characters were
        /// replaced.
        /// </summary>
        private const string CcNumberReplacement = "************";
        private const string CvvReplacement = "***";

        /// <summary>
        /// Tracks the specified book req result.
        /// </summary>
        /// <param name="bookingInfo">The book request options.</param>
        /// <param name="bookedRatesInfo">The book rates information.</param>
        public void Track(IBookingResult bookingResult, IBookingInfo bookingInfo, IRatesBookingInfo bookedRatesInfo)
        {
            var tracker = Telemetry.Tracker;
            var eventName = "Hotel booking";

            var customDimentions = new HotelBookingDimentions
            {
                BookCommand = hideCCnumber.Replace(hideCccvv.Replace(bookingResult.BookingEntry, CvvReplacement), CcNumberReplacement),
                BookHotelChain = bookingInfo.HotelIdentifier.HotelChain,
                BookPropertyId = bookingInfo.HotelIdentifier.PropertyIdentifier,
                BookRateCode = bookingInfo.RateCode,
                BookRAC = bookingInfo.RateAccessCode,
                CheckInDate = bookingInfo.CheckinDate.ToString("yyyy MMMM dd", CultureInfo.InvariantCulture),
                CheckOutDate = bookingInfo.CheckoutDate.ToString("yyyy MMMM dd", CultureInfo.InvariantCulture),
                BookSuccess = bookingResult.IsSuccess.ToString(),
                BookError = bookingResult.ErrorMessage,
                BookSuccessMessage = !string.IsNullOrEmpty(bookingResult.SuccessMessage) ? hideCCnumberResponse.Replace(bookingResult.SuccessMessage, CcNumberReplacement) : bookingResult.SuccessMessage,
                FormOfPayment = bookingInfo.FormOfPayment?.ToString(),
                BookRate = ToMoneyString(bookedRatesInfo.BookRate),
                BookTotal = ToMoneyString(bookedRatesInfo.BookTotal),
                BookCurrency = bookedRatesInfo.BookCurrency,
                BookRateUSD = ToMoneyString(bookedRatesInfo.BookRateUSD),
                BookTotalUSD = ToMoneyString(bookedRatesInfo.BookTotalUSD),
                HotelName = bookingResult.IsSuccess ? bookingInfo.HotelInfo?.Split(',')[0] : null,
                RoomType = bookingResult.IsSuccess ? bookingInfo.RoomInfo : null,
                CommissionDueOn = bookingResult.IsSuccess ? bookingInfo.CheckoutDate.AddDays(45).ToShortDateString() : null,
                Taxes = bookingResult.IsSuccess ? bookingInfo.Taxes : null,
                CommissionPercent = bookingResult.IsSuccess ? (bookingInfo.CommissionPercent != null ? bookingInfo.CommissionPercent : null) : null,
                RatePerNight = bookingResult.IsSuccess ? bookingInfo.AverageRate : null,
                IsCommissionable = bookingResult.IsSuccess ? (bookingInfo.IsCommissionable ? "yes" : null) : null,
                Total = bookingResult.IsSuccess ? bookingInfo.Total : null,
                IsAgencyEmailUsed = bookingResult.IsSuccess ? (bookingInfo.Modifiers != null && bookingInfo.Modifiers.ContainsKey(ModifierType.AgencyEmail) && bookingInfo.Modifiers[ModifierType.AgencyEmail] != null ? "yes" : null) : null,
                IsTravellerEmailUsed = bookingResult.IsSuccess ? (bookingInfo.Modifiers != null && bookingInfo.Modifiers.ContainsKey(ModifierType.TravellerEmail) && bookingInfo.Modifiers[ModifierType.TravellerEmail] != null ? "yes" : null) : null,
                PassengerName = bookingResult.IsSuccess ? bookingInfo.PassengerName : null,
            };

            var customMeasurements = new HotelBookingMeasurements
            {
                BookingDuration = bookingResult.BookingTime?.TotalMilliseconds ?? 0
            };

            tracker.TrackEvent(eventName, customDimentions, customMeasurements);
        }

        /// <summary>
        /// Returns null for a missing value, NaN, or anything not above double.Epsilon, so zero and
        /// negative amounts are left out. Other values get two decimals in invariant culture:
        /// 123.456 gives "123.46" and 0.004 gives "0.00".
        /// </summary>
        private static string ToMoneyString(double? amount)
        {
            if (!amount.HasValue
                || double.IsNaN(amount.Value)
                || amount.Value <= double.Epsilon)
            {
                return null;
            }

            return amount.Value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
