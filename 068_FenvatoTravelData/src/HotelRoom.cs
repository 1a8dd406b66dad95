using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a room available at a given hotel.
    /// </summary>
    public sealed class HotelRoom
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HotelRoom"/> class.
        /// </summary>
        /// <param name="hotelProperty">The hotel property from the parent query.</param>
        public HotelRoom(HotelProperty hotelProperty)
        {
            // Stored without a null check; the parameterless constructor also leaves it null.
            HotelProperty = hotelProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelRoom"/> class.
        /// </summary>
        public HotelRoom()
        {
        }
        
        /// <summary>
        /// Gets the hotel property.
        /// </summary>
        /// <value>
        /// The hotel property.
        /// </value>
        public HotelProperty HotelProperty { get; set; }

        /// <summary>
        /// Gets a value indicating the supplier's rate code.
        /// </summary>
        /// <value>
        /// The rate code.
        /// </value>
        public string RateCode
        {
            get;
            set;

        }

        /// <summary>
        /// Gets the multi level rate code.
        /// </summary>
        /// <value>
        /// The multi level rate code.
        /// </value>
        public string MultiLevelRateCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the corporate discount number.
        /// </summary>
        /// <value>
        /// The corporate discount number.
        /// </value>
        public string CorporateDiscountNumber
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether [ rate changes during stay ].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ rate changes during stay ]; otherwise, <c>false</c>.
        /// </value>
        public bool RateChangesDuringStay
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether hotel rates availability was in inside sell agreement.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ inside availability rates only ]; otherwise, <c>false</c>.
        /// </value>
        public bool InsideAvailabilityRatesOnly
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether prices include taxes or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [taxes included]; otherwise, <c>false</c>.
        /// </value>
        public bool TaxesIncluded
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating the description of a given rate.
        /// </summary>
        /// <value>
        /// The rate description.
        /// </value>
        public ReadOnlyCollection<string> RateDescription
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the pricing for a room category.
        /// </summary>
        /// <value>
        /// The rules. discount/points
        /// </value>
        public ReadOnlyCollection<HotelRoomPricing> Pricing
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating the guarantee or deposit requirements to book a hotel room.
        /// </summary>
        /// <value>
        /// The guarantee or deposit requirements.
        /// </value>
        public HotelRoomGuarantee Guarantee
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Gets the match type for the rateCategory field in the availability request.
        /// </summary>
        /// <value>
        /// The match rate category.
        /// </value>
        public MatchType MatchRateCategory { get; internal set; }

        /// <summary>
        /// Gets the match type for the roomCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match room count.
        /// </value>
        public MatchType MatchRoomCount { get; internal set; }

        /// <summary>
        /// Gets the match type for the adultCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match adult count.
        /// </value>
        public MatchType MatchAdultCount { get; internal set; }

        /// <summary>
        /// Gets the match type for the childCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match child count.
        /// </value>
        public MatchType MatchChildCount { get; internal set; }

        /// <summary>
        /// Gets the match type for the bedType field in the availability request.
        /// </summary>
        /// <value>
        /// The match bed type.
        /// </value>
        public MatchType MatchBedType { get; internal set; }

        /// <summary>
        /// Gets the match type for the adultRollawayCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match adult rollaways.
        /// </value>
        public MatchType MatchAdultRollaways { get; internal set; }

        /// <summary>
        /// Gets the match type for the childRollawayCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match child rollaways.
        /// </value>
        public MatchType MatchChildRollaways { get; internal set; }

        /// <summary>
        /// Gets the match type for the cribCount field in the availability request.
        /// </summary>
        /// <value>
        /// The match cribs.
        /// </value>
        public MatchType MatchCribs { get; internal set; }

        /// <summary>
        /// Gets a value indicating the bed type.
        /// </summary>
        /// <value>
        /// The type of the bed.
        /// </value>
        public string BedType { get; internal set; }

        /// <summary>
        /// Gets the hotel rules.
        /// </summary>
        /// <value>
        /// The hotel rules.
        /// </value>
        public HotelRules Rules
        {
            get; 
            internal set; 
        }

        /// <summary>
        /// Gets the provider info.
        /// </summary>
        /// <value>
        /// The provider info.
        /// </value>
        public ProviderInfo ProviderInfo { get; set; }

        /// <summary>
        /// Gets the hotel Status code.
        /// </summary>
        /// <value>
        /// The hotel Status code.
        /// </value>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [confirmed for frequent guest].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [confirmed for frequent guest]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfirmedForFrequentGuest { get; set; }

        /// <summary>
        /// Gets or sets a value of the rate category code returned
        /// </summary>
        /// <value>
        /// The hotel rateCatInd code.
        /// </value>
        public string RateCatInd { get; set; }

        /// <summary>
        /// Gets a value indicating the string representation of the hotel room, in this case it is the Rate code.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification="This property overwrites the default format and is meant to be easily readable")]
        public override string ToString()
        {
            // An empty or null rate code falls back to the default type name.
            if (!string.IsNullOrEmpty(RateCode))
            {
                return this.RateCode;
            }
           
            return base.ToString();
        }
    }
}
