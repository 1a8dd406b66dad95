using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Describes the rule for a particular hotel room category.
    /// </summary>
    public sealed class HotelRules
    {
        /// <summary>
        /// Only code inside this library creates rules. The nullable values stay null when the
        /// response did not carry them.
        /// </summary>
        internal HotelRules()
        {
        }

        /// <summary>
        /// Gets the text rules.
        /// </summary>
        /// <value>
        /// The text rules.
        /// </value>
        public ReadOnlyCollection<HotelTextRule> TextRules
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the currency info.
        /// </summary>
        /// <value>
        /// The currency info.
        /// </value>
        public HotelCurrencyInfo CurrencyInfo
        {
            get; 
            internal set;
        }

        /// <summary>
        /// Gets a list of the credit cards that are valid for payment.
        /// </summary>
        /// <value>
        /// The valid credit cards.
        /// </value>
        public ReadOnlyCollection<CreditCardIssuer> ValidCreditCards { get; internal set; }
        
        /// <summary>
        /// Gets a value indicating whether [commission] is included in the rate(s).
        /// </summary>
        /// <value>
        /// Not <c>null</c> if [commission] is included in the rate(s); otherwise, <c>false</c>.
        /// </value>
        public bool? Commission
        {
            // Null means the response did not say, which is different from false.
            get;
            internal set;
        }

        /// <summary>
        /// Gets "Y" if [Hotel Rate Include Commission] is included in the rate(s); otherwise, "N".
        /// </summary>
        /// <value>
        /// <c>Y</c> if commission is included in the rate(s); otherwise, <c>N</c>.
        /// </value>
        public string HotelRateIncludeCommission
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Gets a value indicating whether [breakfast] is included in the rate(s).
        /// </summary>
        /// <value>
        /// Not <c>null</c> if [breakfast] is included in the rate(s); otherwise, <c>false</c>.
        /// </value>
        public bool? BreakfastIncluded
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether [lunch] is included in the rate(s).
        /// </summary>
        /// <value>
        /// Not <c>null</c> if [lunch] is included in the rate(s); otherwise, <c>false</c>.
        /// </value>
        public bool? LunchIncluded
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether [dinner] is included in the rate(s).
        /// </summary>
        /// <value>
        /// Not <c>null</c> if [dinner] is included in the rate(s); otherwise, <c>false</c>.
        /// </value>
        public bool? DinnerIncluded
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the rate category.
        /// </summary>
        /// <value>
        /// The rate category.
        /// </value>
        public string RateCategory { get; internal set; }

        /// <summary>
        /// Gets the index num.
        /// </summary>
        /// <value>
        /// The index num.
        /// </value>
        public string IndexNum
        { 
            get; 
            internal set; 
        }

        /// <summary>
        /// Gets the additional meal plans.
        /// </summary>
        /// <value>
        /// The meal plans.
        /// </value>
        public ReadOnlyCollection<HotelMealPlan> MealPlans { get; internal set; }

        /// <summary>
        /// Gets a value indicating the view from the hotel room.
        /// </summary>
        /// <value>
        /// The type of the room.
        /// </value>
        public HotelRoomView RoomView 
        { 
            get; 
            internal set; 
        }
        
        /// <summary>
        /// Gets a value indicating whether [smoking is permitted].
        /// </summary>
        /// <value>
        /// Is <c>null</c> if [smoking is permitted] [for each rate]; otherwise, <c>false</c> <c>true</c>.
        /// </value>
        public bool? SmokingPermitted
        {
            get;
            internal set;
        }


        /// <summary>
        /// Gets the amount that will be charged for extra adults. Requires query containing "X".
        /// <para>
        /// Example "X/SR/A20/RT"
        /// </para>
        /// </summary>
        /// <value>
        /// The extra adult amount.
        /// </value>
        public double? ExtraAdultAmount
        {
            // Null means the amount was not given, which is different from a charge of zero.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the amount that will be charged for extra children. Requires query containing "C".
        /// <para>
        /// "C/SR/A20/RT"
        /// </para>
        /// </summary>
        /// <value>
        /// The extra child amount.
        /// </value>
        public double? ExtraChildAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the amount that will be charged for adult roll aways. Requires query containing "RQ".
        /// <para>
        /// "RQ/SR/A50"
        /// </para>
        /// </summary>
        /// <value>
        /// The adult rollaway amount.
        /// </value>
        public double? AdultRollawayAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the amount that will be charged for child rollaways. Requires query containing "RQ".
        /// <para>
        /// "RQ/SR/A35"
        /// </para>
        /// </summary>
        /// <value>
        /// The child rollaway amount.
        /// </value>
        public double? ChildRollawayAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the amount that will be charged for crib requests. Requires query containing "CB".
        /// <para>
        /// "CB/SR/A20"
        /// </para>
        /// </summary>
        /// <value>
        /// The crib amount.
        /// </value>
        public double? CribAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether creditCardInfoDocument must be sent in booking.
        /// </summary>
        /// <value>
        /// Will return <c>true</c> if [credentials required for booking]
        /// <para>
        /// "CSMH"
        /// </para>
        /// otherwise, <c>false</c>.
        /// </value>
        public bool? CredentialsRequiredForBooking
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the guarantee requirement to confirm a hotel reservation. Requires query containing "G".
        /// <para>
        /// "G/SR/A100/RT",
        /// </para>
        /// </summary>
        /// <value>
        /// The guarantee.
        /// </value>
        public HotelRoomGuarantee? Guarantee
        { 
            get;
            internal set;
        }
        
        /// <summary>
        /// Gets a value indicating whether [is nonrefundable].
        /// </summary>
        /// <value>
        /// Will return <c>true</c> if [is nonrefundable]
        /// <para>
        /// "NONREF"
        /// </para>
        /// otherwise, <c>false</c>.
        /// </value>
        public bool? Nonrefundable
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the hold expiry time.
        /// </summary>
        /// <value>
        /// The hold expiry time.
        /// </value>
        public TimeSpan? HoldExpiryTime 
        { 
            get; 
            internal set; 
        }

        /// <summary>
        /// Gets a value indicating whether [it is from inside availability response].
        /// </summary>
        /// <value>
        /// Will be <c>true</c> if [it is from inside availability response].
        /// </value>
        public bool InsideAvailabilityResponse
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the penalty amount. Requires query containing "P".
        /// <para>
        /// Example "P/SR100/RT",
        /// </para>
        /// </summary>
        /// <value>
        /// The penalty amount.
        /// </value>
        public double? PenaltyAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the penalty percent. Requires query containing "Q".
        /// <para>
        /// Example "Q/SR100/RT"
        /// </para>
        /// </summary>
        /// <value>
        /// The penalty percent.
        /// </value>
        public int? PenaltyPercent
        {
            // A whole-number percent. PercentAppliesTo says which amount it is taken from.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the Penalty percent applies to.
        /// </summary>
        /// <value>
        /// The Penalty percent applies to.
        /// </value>
        public PercentAppliesType PercentAppliesTo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the cancel date.
        /// </summary>
        /// <value>
        /// The cancel date.
        /// </value>
        public DateTime? CancelDate
        {
            // Date and time are stored apart. A date may come without a time.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the cancel time.
        /// </summary>
        /// <value>
        /// The cancel time.
        /// </value>
        public TimeSpan? CancelTime
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the number nights.
        /// </summary>
        /// <value>
        /// The number nights.
        /// </value>
        public int? NumNights
        {
            get;
            internal set;
        }

        /// <summary>
        /// Indicates at 'Additonal Information' level the total tax for the rate.
        /// </summary>
        public double? TotalTaxAmount { get; internal set; }

        /// <summary>
        /// Indicates at 'Additonal Information' level the total surcharges for the rate.
        /// </summary>        
        public double? TotalSurchargesAmount { get; internal set; }

        /// <summary>
        /// Gets the payment date.
        /// </summary>
        /// <value>
        /// The payment date.
        /// </value>
        public DateTime? PaymentDate
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the payment time.
        /// </summary>
        /// <value>
        /// The payment time.
        /// </value>
        public TimeSpan? PaymentTime
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the hotel payment amount.
        /// </summary>
        /// <value>
        /// The hotel payment amount.
        /// </value>
        public double? HotelPaymentAmount
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the number of rooms.
        /// </summary>
        /// <value>
        /// The number of rooms.
        /// </value>
        public int? NumberOfRooms
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether price and all surcharges and taxes are included.
        /// </summary>
        /// <value>
        /// <c>true</c> if surcharges and taxes are included.
        /// </value>
        public bool? IsSurchargesAndTaxIncluded
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether are tax and fees cancelled.
        /// </summary>
        /// <value>
        /// <c>true</c> if tax and fees are cancelled.
        /// </value>
        public bool? IsTaxAndFeesCancelled
        {
            get;
            internal set;
        }
    }
}
