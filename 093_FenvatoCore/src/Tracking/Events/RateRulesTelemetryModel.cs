/*
 * Flat data shape for reporting one rate's identity and rule count, filled by RateRulesTelemetry.
 */
namespace Fenvato.Core.Tracking.Events
{
    public class RateRulesTelemetryModel
    {
        public string HotelChain { get; set; }

        public string HotelCode { get; set; }

        public int RateRulesAmount { get; set; }

        public string RateName { get; set; }

        public string RatePlanType { get; set; }
    }
}
