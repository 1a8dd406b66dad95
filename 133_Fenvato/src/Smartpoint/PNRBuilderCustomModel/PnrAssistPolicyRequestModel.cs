/*
 * Extends the policy request model with a booking's fare, ticketing, endorsement and segment
 * details, and defines the enum that picks which set of air preferencing modifiers applies. Every
 * member is a plain auto-property with no checks, so references stay null and numbers zero until a
 * caller sets them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData;
using Fenvato.PolicyGateway.Models;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.PNRBuilderCustomModel
{
    public class PnrAssistPolicyRequestModel : PolicyRequestModel
    {
        public AirPreferencingModality AirRequestModality { get; set; }

        public string SubscriberName { get; set; }

        public string CorporateName { get; set; }

        public string TriggerType { get; set; }

        /// <summary>
        /// AirSegments holds structured segment objects while Segments holds plain strings; nothing
        /// here keeps the two in step.
        /// </summary>
        public Collection<AirSegment> AirSegments { get; set; }

        public string PrivateFarePcc { get; set; }

        public string PrivateFareAccountCode { get; set; }

        public string PlatingCarrier { get; set; }

        public string PaxTypeCode { get; set; }

        public string TicketDate { get; set; }

        public string TicketingPcc { get; set; }

        public string TicketDesignator { get; set; }

        public string FareCalculation { get; set; }

        public List<string> Segments { get; set; }

        /// <summary>
        /// Held as a string rather than a bool, so callers must agree on the text values that mean
        /// yes and no.
        /// </summary>
        public string IsPrivateFare { get; set; }

        public string Locator { get; set; }

        public string ClientName { get; set; }

        public string Endorsement1 { get; set; }

        public string Endorsement2 { get; set; }

        public string Endorsement3 { get; set; }

        public string TicketingCode { get; set; }

        public string TourCode { get; set; }

        public double CommissionAmount { get; set; }

        public double CommissionPercent { get; set; }

        public string CurrencyCode { get; set; }

        public string AirlineContract { get; set; }

        public string ETInd { get; set; }

        public string Carrier { get; set; }

        public double BaseFare { get; set; }

        public double TotalFare { get; set; }

        public eFareType FareType { get; set; }

        public ClassOfService CabinClass { get; set; }
    }

    /// <summary>
    /// Members are numbered from zero in declaration order, so an unset AirRequestModality reads as
    /// BenchmarkingFareQuoteModifiers.
    /// </summary>
    public enum AirPreferencingModality
    {
        BenchmarkingFareQuoteModifiers,
        BenchmarkingFiledFareModifiers,
        SmartpanelFareQuoteModifiers
    }
}
