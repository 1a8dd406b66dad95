using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Core.Domain;
using Fenvato.Controls.Models.Interfaces;
using System.Windows.Documents;

namespace Fenvato.Controls.Models.Interfaces
{
    /// <summary>
    /// Overview data shown for one hotel.
    /// </summary>
    public interface IHotelOverviewDisplayModel
    {
        string Address { get; set; }

        bool BreakfastIncludedInRates { get; set; }

        string Description { get; set; }

        /// <summary>
        /// Read-only, so a consumer cannot set it apart from the amenity data.
        /// </summary>
        bool HasAmenities { get; }

        bool HasPropertyDetails { get; }

        /// <summary>
        /// Get-only: consumers fill this dictionary but cannot replace it. Keyed by amenity type,
        /// so each type appears once.
        /// </summary>
        Dictionary<TopAmenityType, TopAmenity> TopAmenities { get; }

        List<HotelAmenityInfo> HotelAmenities { get; set; }

        string HotelId { get; set; }

        /// <summary>
        /// An observable collection, so bound views see images added or removed after creation.
        /// </summary>
        ObservableCollection<MediaInfo> Images { get; set; }

        List<PhoneInfo> PhoneNumbers { get; set; }

        string RatePlanType { get; set; }

        /// <summary>
        /// Get or sets the hotel's rate rules.
        /// </summary>
        List<IRateRuleInfoDisplayModel> RateRules { get; set; }

        /// <summary>
        /// Get or sets the hotel's room details.
        /// </summary>
        List<RoomAmenityInfo> RoomAmenities { get; set; }

        /// <summary>
        /// Gets or sets the content of the loyalty tab.
        /// </summary>
        ObservableCollection<Block> LoyaltyTabContent { get; set; }

        /// <summary>
        /// Count properties are ints, so unknown values show as 0 unless set.
        /// </summary>
        int TotalFloorsCount { get; set; }

        int TotalGuestRoomsCount { get; set; }

        int TotalMeetingRoomsCount { get; set; }

        int TotalRestaurantsCount { get; set; }
    }
}
