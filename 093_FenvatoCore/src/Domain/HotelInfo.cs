using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel as the providers return it: its content, and its rates per currency.
    /// </summary>
    public class HotelInfo
    {
        /// <summary>Phone types in the order a phone number is offered to the agent.</summary>
        private static readonly PhoneType[] PhonePriority = { PhoneType.Phone, PhoneType.Reservations, PhoneType.Sales, PhoneType.OtherPhone, PhoneType.Undefined };

        public int LineNumber { get; set; }
        public string HotelId { get; set; }
        public string HotelChainCode { get; set; }
        public string HotelChainName { get; set; }
        public HotelBrandInfo HotelBrandInfo { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        public string Currency { get; set; }
        public bool IsAvailable { get; set; }
        public bool IsNew { get; set; }
        public bool IsFeaturedProperty { get; set; }

        /// <summary>Set when a maximum rate filter removed every rate of the hotel.</summary>
        public bool IsOverrated { get; set; }

        public ContactInfo Contact { get; set; }
        public LocationInfo Location { get; set; }
        public RatingInfo Rating { get; set; }
        public SearchContextInfo SearchContext { get; set; }
        public HotelLoadingState HotelLoadingState { get; set; } = new HotelLoadingState();
        public List<HotelErrorInfo> Errors { get; set; } = new List<HotelErrorInfo>();
        public List<MediaInfo> Images { get; set; }
        public List<HotelAmenityInfo> HotelAmenities { get; set; }
        public List<HotelRecreationInfo> HotelRecreations { get; set; }
        public List<RoomAmenityInfo> RoomAmenities { get; set; }
        public int RoomsCount { get; set; }
        public int FloorsCount { get; set; }
        public int MeetingRoomsCount { get; set; }
        public int RestaurantsCount { get; set; }

        /// <summary>Rates keyed by currency code.</summary>
        public Dictionary<string, RateList> RatesByCurrency { get; set; } = new Dictionary<string, RateList>();

        public IHotelIdentifier HotelIdentifier => new HotelIdentifier(HotelChainCode, HotelId);

        /// <summary>True when loading the rates failed in any currency.</summary>
        public bool HasRatesLoadingError => RatesByCurrency?.Values.Any(r => r != null && r.RatesLoadingFailed) == true;

        /// <summary>
        /// The phone number to show: the first of the contact's numbers by phone type (hotel
        /// phone, reservations, sales, other); fax numbers are not offered. Null when there is none.
        /// </summary>
        public PhoneInfo GetPrioritizedPhone()
        {
            var phones = Contact?.PhoneNumbers;
            if (phones == null)
            {
                return null;
            }

            return phones.Where(p => p != null && PhonePriority.Contains(p.Type))
                .OrderBy(p => System.Array.IndexOf(PhonePriority, p.Type))
                .FirstOrDefault();
        }
    }
}
