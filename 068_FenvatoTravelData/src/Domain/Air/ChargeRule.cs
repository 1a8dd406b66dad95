using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Change rule describes the details associated with the Charge rule.
    /// </summary>
    public class ChargeRule
    {
        /// <summary>
        /// Change rule constructor class.
        /// </summary>
        public ChargeRule()
        {
        }

        #region Properties

        /// <summary>
        /// PenaltyType indicates the part of the Penalty typically"C" for ChangePrevious and "R" for Refundable.
        /// </summary>
        public string PenaltyType { get; internal set; }

        /// <summary>
        /// DepartureStatus indicates in which the Penalty applies, typically the values are E for Executed and B for Before .
        /// </summary>
        public string DepartureStatus { get; internal set; }

        /// <summary>
        /// Percent indicates the amount of penalty as a percentage of the fare.
        /// </summary>
        public decimal? Percent { get; internal set; }

        /// <summary>
        /// Amount indicate the penalty amount due if additional charges exist.
        /// </summary>
        public Amount Amount { get; internal set; }

        /// <summary>
        /// True if more rule exists in the rule index. 
        /// </summary>
        public bool? MoreRulesPresent { get; internal set; }
        #endregion
    }
}
