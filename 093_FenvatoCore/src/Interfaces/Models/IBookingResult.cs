/*
 * Booking outcome in which only SuccessMessage is settable; BookingTime is nullable, so it may be
 * absent.
 */
using System;

namespace Fenvato.Core.Interfaces.Models
{
    public interface IBookingResult
    {
        bool IsSuccess { get; }

        string ErrorMessage { get; }

        string SuccessMessage { get; set; }

        string BookingEntry { get; }

        TimeSpan? BookingTime { get; }
    }
}
