using System.Collections.ObjectModel;
using System.Linq;

using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Describes a review of a individual air pricing solution's fare in the GWS driven Fenvato Universal API.
    /// </summary>
    public sealed class AirTariff
    {
        /// <summary>
        /// Default constructor of AirTariff class.
        /// </summary>
        internal AirTariff()
        {
            // Both collections start empty so callers can add to them directly. FreeFormTextData
            // has a private setter, so its collection instance is never replaced from outside this
            // class.
            this.SeasonsRules = new Collection<string>();
            this.FreeFormTextData = new Collection<string>();
        }

        /// <summary>
        /// Gets the carrier for a fare that has been reviewed.
        /// </summary>
        public AirVendor Carrier { get; internal set; }

        /// <summary>
        /// Gets the fare amount. Goes against Universal API.
        /// </summary>
        public double FareAmount { get; internal set; }

        /// <summary>
        /// Gets the currency of the fare amount.
        /// </summary>
        public Currency FareCurrency { get; internal set; }

        /// <summary>
        /// Gets the fare type.
        /// </summary>
        public string FareType { get; internal set; }

        /// <summary>
        /// Gets the local fare type.
        /// </summary>
        public string LocalFareType { get; internal set; }

        /// <summary>
        /// Gets the fare amount in a string based value as it comes from GWS, while the underlying FareAmount is a double.
        /// </summary>
        public string FareAmountGarrino { get; internal set; }

        /// <summary>
        /// Gets the fare EstimatedBaseFareAmount. Goes against Universal API.
        /// </summary>
        /// <remarks>
        /// This value can be used in conjunction with EstimatedTax to help calculated the Airfare Summary Window View.
        /// </remarks>    
        public double EstimatedBaseFareAmount { get; internal set; }

        /// <summary>
        /// Gets the fare EstimatedTax. Goes against Universal API.
        /// </summary>
        /// <remarks>
        /// This value can be used in conjunction with EstimatedBaseFare to help calculated the Airfare Summary Window View.
        /// </remarks>    
        public double EstimatedTax { get; internal set; }

        /// <summary>
        /// Gets the amount of decimal places of the fare amount.  Goes against Universal API.
        /// </summary>
        public int FareAmountDecimalPlaces { get; internal set; }

        /// <summary>
        /// Gets the fare basis.  Goes against Universal API.
        /// </summary>
        public string FareBasis { get; internal set; }

        /// <summary>
        /// Gets the booking class.  Goes against Universal API.
        /// </summary>
        public string BookingClass { get; internal set; }

        /// <summary>
        /// Gets a string rule of the AdvancedPurchaseRule.  Goes against Universal API.
        /// </summary>
        public string AdvancePurchaseRule { get; internal set; }

        /// <summary>
        /// Gets a value indicating if the AdvancedPurchage need be followed.  Goes  against Universal API.
        /// </summary>
        public bool FurtherAdvancePurchaseRulesApply { get; internal set; }

        /// <summary>
        /// Gets the rule for the minimum stay.  Goes against Universal API.
        /// </summary>
        public string MinimumStayRule { get; internal set; }

        /// <summary>
        /// Gets the rule for the maximum stay.  Goes against Universal API.
        /// </summary>
        public string MaximumStayRule { get; internal set; }

        /// <summary>
        /// Gets the seasonal rules.  Goes against Universal API.
        /// </summary>
        public Collection<string> SeasonsRules { get; internal set; }

        /// <summary>
        /// Gets whether the seasonal rules apply to the outbound segment's of travel. In general when seaonsal rules
        /// do not apply the fare is significantly higher for this part of the fare as opposed to seasonal times.
        /// </summary>
        public bool SeasonsApplyToOutboundTravel { get; internal set; }

        /// <summary>
        /// Gets whether the seasonal rules apply to the inbound segment's of travel. In general when seaonsal rules
        /// do not apply the fare is significantly higher for this part of the fare as opposed to seasonal times.
        /// </summary>
        public bool SeasonsApplyToInboundTravel { get; internal set; }

        /// <summary>
        /// Gets whether the fare rule applied to the outbound segment's of travel. In general when fares do not apply the fare is
        /// is significantly higher for this part of the fare.
        /// </summary>
        public bool FareApplyToOutboundTravel { get; internal set; }

        /// <summary>
        /// Gets whether the fare rule applied to the inbound segment's of travel. In general when fares do not apply the fare is
        /// is significantly higher for this part of the fare.
        /// </summary>
        public bool FareApplyToInboundTravel { get; internal set; }

        /// <summary>
        /// Gets what types of fees are applied to which types of refundable rules like nonrefundable, Voluntary refundable, and 
        /// Mandatory refundable.
        /// </summary>
        public string PenaltyInformation { get; internal set; }

        /// <summary>
        /// Gets or sets the first travel date text.  Goes against Universal API.
        /// </summary>
        public string FirstTravelDateText { get; internal set; }

        /// <summary>
        /// Gets or sets the last travel date text.  Goes against Universal API.
        /// </summary>
        public string LastTravelDateText { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating if the travel must be completed by the last date.  Goes against Universal API.
        /// </summary>
        public bool TravelMustBeCompleteByLastTravelDate { get; internal set; }

        /// <summary>
        /// Gets the route number.  Goes against Universal API.
        /// </summary>
        public int RouteNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the first ticket date as text.  Goes against Universal API.
        /// </summary>
        public string FirstTicketDateText { get; internal set; }

        /// <summary>
        /// Gets or sets the last ticket date as text.  Goes against Universal API.
        /// </summary>
        public string LastTicketDateText { get; internal set; }

        /// <summary>
        /// Gets a value denoting whether the fare type is a mileage based fare.  Goes against Universal API.
        /// </summary>
        public bool MileageBasedFare { get; internal set; }

        /// <summary>
        /// Gets a value denoting whether the fare type is route based fare.  Goes against Universal API.
        /// </summary>
        public bool RouteBasedFare { get; internal set; }

        /// <summary>
        /// Gets whether the fare has a day of week restriction.  Goes against Universal API.
        /// </summary>
        public bool DayOfWeekRestrictions { get; internal set; }

        /// <summary>
        /// Gets whether the fare has the flight's take off or land on a specific time.  Goes against Universal API.
        /// </summary>
        public bool FlightTimeOfDayRestrictions { get; internal set; }

        /// <summary>
        /// Gets or sets the cabin class.  Goes against Universal API.
        /// </summary>
        public ClassOfService CabinClass { get; internal set; }

        /// <summary>
        /// Gets or sets the GlobalIndicator. Goes against Universal API.
        /// </summary>
        public GlobalIndicator GlobalIndicator { get; internal set; }

        /// <summary>
        /// Gets whether private fares are on.  Goes against Universal API.
        /// </summary>
        public bool PrivateFare { get; internal set; }

        /// <summary>
        /// Gets the private fare indicator.  Goes against Universal API.
        /// </summary>
        public string PrivateFareIndicator { get; internal set; }

        /// <summary>
        /// Gets if the fare is a special fare.  Goes against Universal API.
        /// </summary>
        public string SpecialFareIndicator { get; internal set; }

        /// <summary>
        /// Gets a boolean value for Round Trip Fare
        /// </summary>
        public bool RoundtripFare { get; internal set; }

        /// <summary>
        /// Gets a string value for difntifying OneWay or Round Trip Fare
        /// </summary>
        public string OnewayOrRoundtripFare { get; internal set; }

        /// <summary>
        /// Gets whether North America tariff displays. 
        /// </summary>
        public bool NorthAmericanTariffDisplay { get; internal set; }

        /// <summary>
        /// Gets whether rule data is avaliable for the airfare.
        /// </summary>
        public bool RuleDataAvailable { get; internal set; }

        /// <summary>
        /// Gets the specific passenger type for the fare if present.  Goes against Universal API.
        /// </summary>
        public string SpecificPassengerTypeCode { get; internal set; }

        /// <summary>
        /// Gets free form text that applies to the fare.  Goes against Universal API.
        /// </summary>
        public Collection<string> FreeFormTextData { get; private set; }

        /// <summary>
        /// Gets the cities heading associated with the fare.  Goes against Universal API
        /// </summary>
        public string CitiesHeading { get; internal set; }

        /// <summary>
        /// Gets wether an airline has a private fare.  Goes against Universal API.
        /// </summary>
        public bool AirlinePrivateFare { get; internal set; }

        /// <summary>
        /// Gets whether an agency has a private fare.  Goes against Universal API.
        /// </summary>
        public bool AgencyPrivateFare { get; internal set; }

        /// <summary>
        /// Gets whether an agency has a private and discounted fare.  Goes against Universal API.
        /// </summary>
        public bool AgencyDiscountedPrivateFare { get; internal set; }

        /// <summary>
        /// Gets the account code for a private fare.  Goes against Universal API.
        /// </summary>
        public string PrivateFareAccountCode { get; internal set; }

        /// <summary>
        /// Gets the property for returning private fare contract code.
        /// </summary>
        public string PrivateFareContractCode { get; internal set; }

        /// <summary>
        /// Gets the property for returning private fare pcc.
        /// </summary>
        public string PrivateFarePcc { get; internal set; }

        /// <summary>
        /// Gets the FareAgreementCode private fare 1 if present.  Goes against Universal API.
        /// </summary>
        public string PrivateFareBookingCode1 { get; internal set; }

        /// <summary>
        /// When getting the private fare booking code, this value tells the renderer what line the private
        /// fare was on.
        /// </summary>
        internal int LineNumber { get; set; }

        /// <summary>
        /// Gets the FareAgreementCode private fare 2 if present.  Goes against Universal API.
        /// </summary>
        public string PrivateFareBookingCode2 { get; internal set; }

        /// <summary>
        /// Gets the FareAgreementCode private fare 3 if present.  Goes against Universal API.
        /// </summary>
        public string PrivateFareBookingCode3 { get; internal set; }

        /// <summary>
        /// Gets the FareAgreementCode private fare 4 if present.  Goes against Universal API.
        /// </summary>
        public string PrivateFareBookingCode4 { get; internal set; }

        /// <summary>
        /// Gets the property for returning mileage rules tooltip.
        /// </summary>
        public string MileageRoutingToolTip { get; internal set; }

        /// <summary>
        /// Gets the property for returning 1J fares
        /// </summary>
        public bool Is1JEnabled { get; internal set; }

        /// <summary>
        /// Gets the property with more information about how valid a segment is for us to move
        /// </summary>
        public AirTariffMoveRightData TariffMoveRightData { get; internal set; }

        /// <summary>
        /// Gets the FareInfo FareIndicator field value.
        /// </summary>
        public string FareIndicator { get; internal set; }
    }
}
