/*
 * Carries EMD details as plain properties. Every setter is internal, so only code in the same
 * assembly fills it, and the nullable properties stay null when a value was never set.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
namespace Fenvato.TravelData.Domain.Common
{
    public class EmdInfo
    {
        #region public properties

        public EMDAssociatedItemType? AssociatedItem { get; internal set; }

        public string Associateditem { get; internal set; }

        public EMDAvailabilityChargeIndicatorType? AvailabilityChargeIndicator { get; internal set; }

        public string Code { get; internal set; }

        public bool? Commissionable { get; internal set; }

        public DateTime? Date { get; internal set; }

        public string Description { get; internal set; }

        public EMDDisplayCategoryType? DisplayCategory { get; internal set; }

        public EMDFulfillmentType? FulfillmentType { get; internal set; }

        public string LocationCode { get; internal set; }

        public bool? MileageIndicator { get; internal set; }

        /// <summary>
        /// Nullable, so null tells an absent number apart from zero.
        /// </summary>
        public int? Number { get; internal set; }

        public EMDRefundReissueIndicatorType? RefundReissueIndicator { get; internal set; }

        #endregion
    }
}
