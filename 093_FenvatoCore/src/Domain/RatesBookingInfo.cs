using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The rate and total a booking was made at, in the booking currency and, where known, in USD.
    /// </summary>
    public class RatesBookingInfo : IRatesBookingInfo
    {
        public double BookRate { get; set; }
        public double BookTotal { get; set; }
        public string BookCurrency { get; set; }
        public double? BookRateUSD { get; set; }
        public double? BookTotalUSD { get; set; }

        /// <summary>
        /// Clears every amount, so the same info is not reported for a later booking.
        /// </summary>
        public void Reset()
        {
            BookRate = 0;
            BookTotal = 0;
            BookCurrency = null;
            BookRateUSD = null;
            BookTotalUSD = null;
        }
    }
}
