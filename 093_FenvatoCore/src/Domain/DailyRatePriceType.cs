/*
 * Ways a daily rate price can be expressed; Regular is 0, the default.
 */
namespace Fenvato.Core.Domain
{
    public enum DailyRatePriceType
    {
        Regular,
        Average,
        PerDay,
        BeforeStay,
        PerStayAveraged,
        Stored,
        Displayed,
        SellingPrice,
        Total
    }
}
