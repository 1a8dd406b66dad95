using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Car rental rule set.
    /// </summary>
    public sealed class CarRentalRuleSet
    {
        #region Constructors

        /// <summary>
        /// Default CarRentalRuleSet constructor for internal use only.
        /// </summary>
        internal CarRentalRuleSet()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Pickup Date Time.
        /// </summary>
        /// <value>The Pickup Date Time.</value>
        public DateTime PickupDateTime { get; internal set; }

        /// <summary>
        /// Gets the rental location.
        /// </summary>
        /// <value>The rental location.</value>
        public IataLocation Location { get; internal set; }

        /// <summary>
        /// Gets the location category.
        /// </summary>
        /// <value>The location category.</value>
        public CarPickupLocation LocationCategory { get; internal set; }

        /// <summary>
        /// Gets the location number.
        /// </summary>
        /// <value>The location number.</value>
        public int LocationNumber { get; internal set; }

        /// <summary>
        /// Gets the location car rental.
        /// </summary>
        /// <value>The location car rental.</value>
        public string LocationCarRental { get; internal set; }

        /// <summary>
        /// Gets the pickup address.
        /// </summary>
        /// <value>The pickup address.</value>
        public string PickupAddress { get; internal set; }

        /// <summary>
        /// Gets the pickup phone.
        /// </summary>
        /// <value>The pickup phone.</value>
        public string PickupPhone { get; internal set; }

        /// <summary>
        /// Gets the Drop Off Date Time.
        /// </summary>
        /// <value>The Drop Off Date Time.</value>
        public DateTime DropOffDateTime { get; internal set; }

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        /// <value>The vendor.</value>
        public CarRentalVendor Vendor { get; internal set; }

        /// <summary>
        /// Gets the alternate vendor.
        /// </summary>
        /// <value>The alternate vendor.</value>
        public CarRentalVendor AlternateVendor { get; internal set; }

        /// <summary>
        /// Gets the drop off vendor.
        /// </summary>
        /// <value>The drop off vendor.</value>
        public CarRentalVendor DropOffVendor { get; internal set; }

        /// <summary>
        /// Gets the drop off location.
        /// </summary>
        /// <value>The drop off location.</value>
        public IataLocation DropOffLocation { get; internal set; }

        /// <summary>
        /// Gets the drop off location category.
        /// </summary>
        /// <value>The drop off location category.</value>
        public CarPickupLocation DropOffLocationCategory { get; internal set; }

        /// <summary>
        /// Gets the drop off location number.
        /// </summary>
        /// <value>The drop off location number.</value>
        public string DropOffLocationNumber { get; internal set; }

        /// <summary>
        /// Gets the drop off address.
        /// </summary>
        /// <value>The drop off address.</value>
        public string DropOffAddress { get; internal set; }

        /// <summary>
        /// Gets the drop off phone.
        /// </summary>
        /// <value>The drop off phone.</value>
        public string DropOffPhone { get; internal set; }

        /// <summary>
        /// Gets the drop off hours of operation.
        /// </summary>
        /// <value>The drop off hours of operation.</value>
        public string DropOffHoursOfOperation { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [drop charge applies].
        /// </summary>
        /// <value><c>true</c> if [drop charge applies]; otherwise, <c>false</c>.</value>
        public bool DropChargeApplies { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [drop charge indicator].
        /// </summary>
        /// <value><c>true</c> if [drop charge indicator]; otherwise, <c>false</c>.</value>
        public bool DropChargeIndicator { get; internal set; }

        /// <summary>
        /// Gets the drop charge amount.
        /// </summary>
        /// <value>The drop charge amount.</value>
        public double DropChargeAmount { get; internal set; }

        /// <summary>
        /// Gets the rate code description.
        /// </summary>
        /// <value>The rate code description.</value>
        public string RateCodeDescription { get; internal set; }

        /// <summary>
        /// Gets the hours of operation.
        /// </summary>
        /// <value>The hours of operation.</value>
        public string HoursOfOperation { get; internal set; }

        /// <summary>
        /// Gets the type of the rate.
        /// </summary>
        /// <value>The type of the rate.</value>
        public CarRateType RateType { get; internal set; }

        /// <summary>
        /// Gets the rate code.
        /// </summary>
        /// <value>The rate code.</value>
        public string RateCode { get; internal set; }

        /// <summary>
        /// Gets the rate category.
        /// </summary>
        /// <value>The rate category.</value>
        public CarRateCategory RateCategory { get; internal set; }

        /// <summary>
        /// Gets the type of the car.
        /// </summary>
        /// <value>The type of the car.</value>
        public CarType CarType { get; internal set; }

        /// <summary>
        /// Gets the car type description.
        /// </summary>
        /// <value>The car type description.</value>
        public string CarTypeDescription { get; internal set; }

        /// <summary>
        /// Gets the yield management number.
        /// </summary>
        /// <value>The yield management number.</value>
        public string YieldManagementNumber { get; internal set; }

        /// <summary>
        /// Gets the allowed drop location.
        /// </summary>
        /// <value>The allowed drop location.</value>
        public AllowedDropLocation AllowedDropLocation { get; internal set; }

        /// <summary>
        /// Gets the Pay Type Indicator.
        /// </summary>
        /// <value>The Pay Type Indicator.</value>
        public string PayTypeIndicator { get; set; }

        /// <summary>
        /// Gets the Pay Now Amt Decimals.
        /// </summary>
        /// <value>The Pay Now Amt Decimals.</value>
        public int PayNowAmtDecimals { get; set; }

        /// <summary>
        /// Gets the Pay Now Amt.
        /// </summary>
        /// <value>The Pay Now Amt.</value>
        public double PayNowAmt { get; set; }

        /// <summary>
        /// Gets the Pay Later Amt Decimals.
        /// </summary>
        /// <value>The Pay Later Amt Decimals.</value>
        public int PayLaterAmtDecimals { get; set; }

        /// <summary>
        /// Gets the Pay Later Amt.
        /// </summary>
        /// <value>The Pay Later Amt.</value>
        public double PayLaterAmt { get; set; }

        /// <summary>
        /// Gets the Pay Later Currency.
        /// </summary>
        /// <value>The Pay Later Currency.</value>
        public string PayLaterCurrency { get; set; }

        /// <summary>
        /// Gets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public Currency Currency { get; internal set; }

        /// <summary>
        /// Gets the rate amount.
        /// </summary>
        /// <value>The rate amount.</value>
        public double RateAmount { get; internal set; }

        /// <summary>
        /// Gets the number of rate units.
        /// </summary>
        /// <value>The number of rate units.</value>
        public int NumberOfRateUnits { get; internal set; }

        /// <summary>
        /// Gets the number of extra days.
        /// </summary>
        /// <value>The number of extra days.</value>
        public int NumberOfExtraDays { get; internal set; }

        /// <summary>
        /// Gets the number of extra hours.
        /// </summary>
        /// <value>The number of extra hours.</value>
        public int NumberOfExtraHours { get; internal set; }

        /// <summary>
        /// Gets the base total rate.
        /// </summary>
        /// <value>The base total rate.</value>
        public double BaseTotalRate { get; internal set; }

        /// <summary>
        /// Gets the duration units.
        /// </summary>
        /// <value>The duration units.</value>
        public DistanceUnit DistanceUnit { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [included mileage per day is unlimited].
        /// </summary>
        /// <value><c>true</c> if [included mileage per day is unlimited]; otherwise, <c>false</c>.</value>
        public bool IncludedMileagePerDayIsUnlimited { get; internal set; }

        /// <summary>
        /// Gets the included mileage per day.
        /// </summary>
        /// <value>The included mileage per day.</value>
        public int IncludedMileagePerDay { get; internal set; }

        /// <summary>
        /// Gets the extra mileage rate.
        /// </summary>
        /// <value>The extra mileage rate.</value>
        public double ExtraMileageRate { get; internal set; }

        /// <summary>
        /// Gets the required charge.
        /// </summary>
        /// <value>The required charge.</value>
        public string RequiredCharge { get; internal set; }

        /// <summary>
        /// Gets the advance booking duration.
        /// </summary>
        /// <value>The advance booking duration.</value>
        public int AdvanceBookingDuration { get; internal set; }

        /// <summary>
        /// Gets the advance booking duration unit.
        /// </summary>
        /// <value>The advance booking duration unit.</value>
        public DurationMeasure AdvanceBookingDurationUnit { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [extra day rules present].
        /// </summary>
        /// <value><c>true</c> if [extra day rules present]; otherwise, <c>false</c>.</value>
        public bool ExtraDayRulesPresent { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [extra hour rules present].
        /// </summary>
        /// <value><c>true</c> if [extra hour rules present]; otherwise, <c>false</c>.</value>
        public bool ExtraHourRulesPresent { get; internal set; }

        /// <summary>
        /// Gets the extra day rate.
        /// </summary>
        /// <value>The extra day rate.</value>
        public double ExtraDayRate { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [extra day mileage allowance is unlimited].
        /// </summary>
        /// <value><c>true</c> if [extra day mileage allowance is unlimited]; otherwise, <c>false</c>.</value>
        public bool ExtraDayMileageAllowanceIsUnlimited { get; internal set; }

        /// <summary>
        /// Gets the extra day mileage allowance.
        /// </summary>
        /// <value>The extra day mileage allowance.</value>
        public int ExtraDayMileageAllowance { get; internal set; }

        /// <summary>
        /// Gets the extra day extra mileage amount.
        /// </summary>
        /// <value>The extra day extra mileage amount.</value>
        public double ExtraDayExtraMileageAmount { get; internal set; }

        /// <summary>
        /// Gets the extra hour rate.
        /// </summary>
        /// <value>The extra hour rate.</value>
        public double ExtraHourRate { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [extra hour mileage allowance is unlimited].
        /// </summary>
        /// <value><c>true</c> if [extra hour mileage allowance is unlimited]; otherwise, <c>false</c>.</value>
        public bool ExtraHourMileageAllowanceIsUnlimited { get; internal set; }

        /// <summary>
        /// Gets the extra hour mileage allowance.
        /// </summary>
        /// <value>The extra hour mileage allowance.</value>
        public int ExtraHourMileageAllowance { get; internal set; }

        /// <summary>
        /// Gets the extra hour extra mileage amount.
        /// </summary>
        /// <value>The extra hour extra mileage amount.</value>
        public double ExtraHourExtraMileageAmount { get; internal set; }

        /// <summary>
        /// Gets the minimum rental duration unit.
        /// </summary>
        /// <value>The minimum rental duration unit.</value>
        public DurationMeasure MinimumRentalDurationUnit { get; internal set; }

        /// <summary>
        /// Gets the minimum rental duration.
        /// </summary>
        /// <value>The minimum rental duration.</value>
        public int MinimumRentalDuration { get; internal set; }

        /// <summary>
        /// Gets the maximum rental duration unit.
        /// </summary>
        /// <value>The maximum rental duration unit.</value>
        public DurationMeasure MaximumRentalDurationUnit { get; internal set; }

        /// <summary>
        /// Gets the maximum rental duration.
        /// </summary>
        /// <value>The maximum rental duration.</value>
        public int MaximumRentalDuration { get; internal set; }

        /// <summary>
        /// Gets the maximum days car can be kept.
        /// </summary>
        /// <value>The maximum days car can be kept.</value>
        public int MaximumDaysCarCanBeKept { get; internal set; }

        /// <summary>
        /// Gets the earliest pickup time.
        /// </summary>
        /// <value>The earliest pickup time.</value>
        public TimeSpan EarliestPickupTime { get; internal set; }

        /// <summary>
        /// Gets the latest pickup time.
        /// </summary>
        /// <value>The latest pickup time.</value>
        public TimeSpan LatestPickupTime { get; internal set; }

        /// <summary>
        /// Gets the latest drop off time.
        /// </summary>
        /// <value>The latest drop off time.</value>
        public TimeSpan LatestDropOffTime { get; internal set; }

        /// <summary>
        /// Gets the deposit amount.
        /// </summary>
        /// <value>The deposit amount.</value>
        public double DepositAmount { get; internal set; }

        /// <summary>
        /// Gets the deposit calculation rule.
        /// </summary>
        /// <value>The deposit calculation rule.</value>
        public DepositCalculationRule DepositCalculationRule { get; internal set; }

        /// <summary>
        /// Gets the deposit number of days.
        /// </summary>
        /// <value>The deposit number of days.</value>
        public int DepositNumberOfDays { get; internal set; }

        /// <summary>
        /// Gets the deposit effective date.
        /// </summary>
        /// <value>The deposit effective date.</value>
        public DateTime DepositEffectiveDate { get; internal set; }

        /// <summary>
        /// Gets the deposit discontinued date.
        /// </summary>
        /// <value>The deposit discontinued date.</value>
        public DateTime DepositDiscontinuedDate { get; internal set; }

        /// <summary>
        /// Gets the rate guarantee effective date.
        /// </summary>
        /// <value>The rate guarantee effective date.</value>
        public DateTime RateGuaranteeEffectiveDate { get; internal set; }

        /// <summary>
        /// Gets the rate guarantee discontinued date.
        /// </summary>
        /// <value>The rate guarantee discontinued date.</value>
        public DateTime RateGuaranteeDiscontinuedDate { get; internal set; }

        /// <summary>
        /// Gets the valid payment credit cards.
        /// </summary>
        /// <value>The valid payment credit cards.</value>
        public ReadOnlyCollection<CreditCardVendor> ValidPaymentCreditCards { get; internal set; }

        /// <summary>
        /// Gets the valid guarantee credit cards.
        /// </summary>
        /// <value>The valid guarantee credit cards.</value>
        public ReadOnlyCollection<CreditCardVendor> ValidGuaranteeCreditCards { get; internal set; }

        /// <summary>
        /// Gets the Estimated Total Rate.
        /// </summary>
        /// <value>The Estimated Total Rate.</value>
        public double EstimatedTotalRate { get; internal set; }

        /// <summary>
        /// Gets the vendor marketing text.
        /// </summary>
        /// <value>The vendor marketing text.</value>
        public ReadOnlyCollection<string> VendorMarketingText { get; internal set; }

        /// <summary>
        /// Gets the pickup comments.
        /// </summary>
        /// <value>The pickup comments.</value>
        public ReadOnlyCollection<string> PickupComments { get; internal set; }

        /// <summary>
        /// Gets the deposit comments.
        /// </summary>
        /// <value>The deposit comments.</value>
        public ReadOnlyCollection<string> DepositComments { get; internal set; }

        /// <summary>
        /// Gets the guarantee comments.
        /// </summary>
        /// <value>The guarantee comments.</value>
        public ReadOnlyCollection<string> GuaranteeComments { get; internal set; }

        /// <summary>
        /// Gets the general comments.
        /// </summary>
        /// <value>The general comments.</value>
        public ReadOnlyCollection<string> GeneralComments { get; internal set; }

        /// <summary>
        /// Gets the Included In Rate.
        /// </summary>
        /// <value>The Included In Rate.</value>
        public ReadOnlyCollection<Keyword> IncludedInRate { get; internal set; }

        /// <summary>
        /// Gets the Surcharges.
        /// </summary>
        /// <value>The Surcharges.</value>
        public ReadOnlyCollection<CarRentalSurcharge> Surcharges { get; internal set; }

        /// <summary>
        /// Gets the Vehicle Special Equipment.
        /// </summary>
        /// <value>The Vehicle Special Equipment.</value>
        public ReadOnlyCollection<VehicleSpecialEquipment> VehicleSpecialEquipments { get; internal set; }

        /// <summary>
        /// Gets the location expansion in the NP response.
        /// </summary>
        /// <value>The location expansion in the NP response.</value>
        internal string LocationExpansion { get; set; }

        #endregion
    }
}
