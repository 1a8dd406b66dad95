/*
 * Holds one baggage option's excess-weight rate, piece limits, price, fee and service status, and
 * a reprice flag.
 */
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Air
{
    public class BaggageInfo
    {
        /// <summary>
        /// These first three values can be set only inside this assembly; the remaining properties
        /// can be set by any caller.
        /// </summary>
        public string ExcessWeightRate { get; internal set; }
        public int? FirstPieceMinimum { get; internal set; }
        public int? LastPieceMaximum { get; internal set; }
        public string AssociatedType { get; set; }
        /// <summary>
        /// Total price for selected baggage option
        /// </summary>
        public Amount Price { get; set; }
        public FeeApplicationType? FeeApplicationType { get; set; }
        public OptionalServiceStatus? ServiceStatus { get; set; }
        public bool IsRepriceRequired { get; set; }

    }
}
