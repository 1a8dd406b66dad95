/*
 * Captures one rate's identity and rule count from a hotel identifier and a RateInfo at
 * construction, and turns them into a flat RateRulesTelemetryModel for reporting.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class RateRulesTelemetry
    {
        public RateRulesTelemetry(IHotelIdentifier hotelIdentifier, RateInfo rateInfo)
        {
            InitiObject(hotelIdentifier, rateInfo);
        }

        /// <summary>
        /// Never assigned in the code here. ToTelemetryObject skips it if it stays null.
        /// </summary>
        public List<RatePerPageTelemetry> PerPageTelemetries { get; set; }

        public string HotelChain { get; set; }

        public string RateName { get; set; }

        public string RatePlanType { get; set; }

        public string HotelCode { get; set; }

        /// <summary>
        /// The returned model carries only the five identity and count fields, whatever simple is.
        /// </summary>
        public RateRulesTelemetryModel ToTelemetryObject(bool simple)
        {
            var pages = PerPageTelemetries?.Select(x => x.ToTelemetryObject(simple)).ToList();
            return new RateRulesTelemetryModel
            {
                HotelChain = HotelChain,
                HotelCode = HotelCode,
                RateName = RateName,
                RatePlanType = RatePlanType,
                RateRulesAmount = RateRulesAmount,
            };
        }

        public int RateRulesAmount { get; set; }

        /// <summary>
        /// hotelIdentifier and rateInfo must be non-null, since RateRules is the only member
        /// checked for null.
        /// </summary>
        private void InitiObject(IHotelIdentifier hotelIdentifier, RateInfo rateInfo)
        {
            // The ?? binds before ?:, so a null or empty RateRules gives 0 and anything else gives
            // its Count.
            RateRulesAmount = rateInfo.RateRules?.Any() ?? false ? rateInfo.RateRules.Count : 0;
            RatePlanType = rateInfo.RatePlanType;
            RateName = rateInfo.RateName;
            HotelCode = hotelIdentifier.PropertyIdentifier;
            HotelChain = hotelIdentifier.HotelChain;
        }
    }
}
