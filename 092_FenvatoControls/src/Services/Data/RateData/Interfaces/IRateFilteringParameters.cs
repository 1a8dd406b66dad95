/*
 * Settable rate filters for breakfast, non-smoking, non-refundable and name search, plus a Reset
 * method.
 */
namespace Fenvato.Controls.Services.Data.RateData.Interfaces
{
    public interface IRateFilteringParameters
    {
        bool IsBreakfast { get; set; }
        bool IsNonSmoking { get; set; }
        bool IsNonRefundableIncluded { get; set; }
        string NameSearchText { get; set; }
        bool IsNameSearchFilter { get; set; }

        void Reset();
    }
}
