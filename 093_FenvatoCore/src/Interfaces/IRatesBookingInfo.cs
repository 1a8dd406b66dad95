/*
 * Read-only booking rate and total in their currency, plus nullable settable USD amounts and
 * Reset.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IRatesBookingInfo
    {
        double BookRate { get; }
        double BookTotal { get;}
        string BookCurrency { get; }
        double? BookRateUSD { get; set; }
        double? BookTotalUSD { get; set; }
        void Reset();
    }
}
