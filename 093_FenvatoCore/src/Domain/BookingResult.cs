using System;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Outcome of one booking: success or the error, the messages shown, the entry sent and how
    /// long it took.
    /// </summary>
    public class BookingResult : IBookingResult
    {
        public bool IsSuccess { get; set; }

        public string ErrorMessage { get; set; }

        public string SuccessMessage { get; set; }

        public string BookingEntry { get; set; }

        public TimeSpan? BookingTime { get; set; }
    }
}
