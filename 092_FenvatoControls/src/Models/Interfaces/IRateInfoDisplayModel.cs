/*
 * Describes one rate row as shown to the user: its prices, payment and refund flags, room
 * attributes and display helpers such as the formatted name and the line number used to pick it.
 * Members with only a getter cannot be set through this interface, so callers set the inputs and
 * read those values. The Price alias pins every Price member to the Entities type rather than any
 * Price reachable through the other imports.
 */
using System.Collections.Generic;
using Fenvato.Controls.Models.Entities;
using Fenvato.Core.Domain;
using Price = Fenvato.Controls.Models.Entities.Price;

namespace Fenvato.Controls.Models.Interfaces
{
    public interface IRateInfoDisplayModel
    {
        /// <summary>
        /// Each bed type maps to a byte, which holds only 0 to 255.
        /// </summary>
        Dictionary<BedType, byte> BedType { get; set; }
        bool BreakfastIncluded { get; set; }
        bool CanBeShown { get; set; }
        bool CanBeShownAsNonRefundable { get; }
        bool CanBeShownAsRefundable { get; }
        string DailyRate { get; set; }
        Price DailyRatePrice { get; set; }
        Price DailyRatePriceDefaultCurrency { get; set; }
        bool ExcludeNonRefundableIndicator { get; }
        GuaranteeType GuaranteeType { get; set; }
        /// <summary>
        /// Nullable, like RefundableIndicator, so null is a third state distinct from false.
        /// </summary>
        bool? IsCommissionable { get; set; }
        bool IsDeposit { get; set; }
        bool IsPostpayment { get; }
        bool IsPrepayment { get; set; }
        bool IsPrepaymentOrDeposit { get; }
        bool IsRateChangeIndicator { get; set; }
        bool IsSmoking { get; set; }
        int LineNumber { get; set; }
        string RateAccessCode { get; set; }
        string CorporateDiscountNumber { get; set; }
        string RateName { get; set; }
        string RatePlanType { get; set; }
        RateType RateType { get; set; }
        bool? RefundableIndicator { get; set; }
        Price Total { get; set; }
        Price TotalDefaultCurrency { get; set; }

        int Priority { get; set; }
        string RateFormatedName { get; }
        string SearchedText { get; set; }
        bool UseShowLogic { get; set; }
        bool IsAddedToTripQuote { get; set; }
        bool IsNew { get; set; }

        string DisplayingRateAccessCode { get; }     
        string DisplayingRateType { get; set; }

        string Currency { get; set; }
        string Tax { get; set; }
        decimal? CommissionPercent { get; set; }
        string AverageRate { get; set; }
    }
}
