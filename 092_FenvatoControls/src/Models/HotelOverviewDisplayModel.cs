/*
 * Holds the data for a hotel overview screen as bindable properties, with change notification from
 * Caliburn.Micro's PropertyChangedBase. Each setter returns early when the new value matches the
 * stored one and otherwise stores it and raises a notification. Text, numbers and flags are
 * matched by value, and lists and dictionaries by instance. Two read-only flags,
 * HasPropertyDetails and HasAmenities, are computed on every read from the four counts and the
 * hotel amenity list. For that reason the setters of those inputs also raise notifications for the
 * flags they affect.
 */
namespace Fenvato.Controls.Models
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Documents;

    using Caliburn.Micro;

    using Fenvato.Controls.Models.Interfaces;
    using Fenvato.Core.Domain;

    /// <summary>
    /// Bound views observe this model through the INotifyPropertyChanged support of
    /// PropertyChangedBase. A change only reaches the view if its setter raises the notification,
    /// so values must be assigned through the properties rather than the backing fields.
    /// </summary>
    public class HotelOverviewDisplayModel : PropertyChangedBase, IHotelOverviewDisplayModel
    {
        /// <summary>
        /// Backing fields start as null, false or zero, so HasPropertyDetails and HasAmenities
        /// report false until counts or amenities are assigned.
        /// </summary>
        private ObservableCollection<MediaInfo> images;
        private List<IRateRuleInfoDisplayModel> rateRules;
        private ObservableCollection<Block> loyaltyTabContent;
        private string hotelId;
        private string ratePlanType;
        private string address;
        private List<PhoneInfo> phoneNumbers;
        private string description;
        private List<HotelAmenityInfo> hotelAmenities;
        private List<RoomAmenityInfo> roomAmenities;
        private List<HotelRecreationInfo> hotelRecreations;
        private bool breakfastIncludedInRates;
        private int totalGuestRoomsCount;
        private int totalMeetingRoomsCount;
        private int totalRestaurantsCount;
        private int totalFloorsCount;
        private Dictionary<TopAmenityType, TopAmenity> topAmenities;
        
        /// <summary>
        /// HotelId and RatePlanType are plain text values that feed no computed flag, so each
        /// raises only its own notification.
        /// </summary>
        public string HotelId
        {
            get
            {
                return this.hotelId;
            }
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so assigning
                // null over null, or the same text again, raises nothing.
                if (string.Equals(this.hotelId, value))
                {
                    return;
                }
                this.hotelId = value;
                this.NotifyOfPropertyChange(() => this.HotelId);
            }
        }
        
        public string RatePlanType
        {
            get
            {
                return this.ratePlanType;
            }
            set
            {
                if (string.Equals(this.ratePlanType, value))
                {
                    return;
                }
                this.ratePlanType = value;
                this.NotifyOfPropertyChange(() => this.RatePlanType);
            }
        }

        public string Address
        {
            get
            {
                return address;
            }

            set
            {
                if (string.Equals(this.address, value))
                {
                    return;
                }
                this.address = value;
                this.NotifyOfPropertyChange(() => this.Address);
            }
        }

        public List<PhoneInfo> PhoneNumbers
        {
            get
            {
                return phoneNumbers;
            }

            set
            {
                // Only the list instance is compared. Assigning a different list with the same
                // items still notifies, while adding to or removing from the current list raises
                // nothing because List<T> has no change events.
                if (ReferenceEquals(this.phoneNumbers, value))
                {
                    return;
                }
                this.phoneNumbers = value;
                this.NotifyOfPropertyChange(() => this.PhoneNumbers);
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                if (string.Equals(this.description, value))
                {
                    return;
                }
                this.description = value;
                this.NotifyOfPropertyChange(() => this.Description);
            }
        }

        public List<HotelAmenityInfo> HotelAmenities
        {
            get
            {
                return this.hotelAmenities;
            }

            set
            {
                if (ReferenceEquals(this.hotelAmenities, value))
                {
                    return;
                }
                this.hotelAmenities = value;
                // HasAmenities reads this list, so its notification is raised here too; without it
                // a view bound to HasAmenities would keep its old value after the list is
                // replaced.
                this.NotifyOfPropertyChange(() => this.HasAmenities);
                this.NotifyOfPropertyChange(() => this.HotelAmenities);
            }
        }

        public List<RoomAmenityInfo> RoomAmenities
        {
            get
            {
                return this.roomAmenities;
            }

            set
            {
                if (ReferenceEquals(this.roomAmenities, value))
                {
                    return;
                }
                this.roomAmenities = value;
                this.NotifyOfPropertyChange(() => this.RoomAmenities);
            }
        }

        public List<HotelRecreationInfo> HotelRecreations
        {
            get
            {
                return this.hotelRecreations;
            }

            set
            {
                if (ReferenceEquals(this.hotelRecreations, value))
                {
                    return;
                }
                this.hotelRecreations = value;
                this.NotifyOfPropertyChange(() => this.HotelRecreations);
            }
        }

        /// <summary>
        /// BreakfastIncludedInRates feeds no computed flag, so only its own notification is raised.
        /// </summary>
        public bool BreakfastIncludedInRates
        {
            get
            {
                return this.breakfastIncludedInRates;
            }
            set
            {
                if (this.breakfastIncludedInRates.Equals(value))
                {
                    return;
                }
                this.breakfastIncludedInRates = value;
                this.NotifyOfPropertyChange(() => this.BreakfastIncludedInRates);
            }
        }

        public int TotalGuestRoomsCount
        {
            get
            {
                return this.totalGuestRoomsCount;
            }
            set
            {
                if (this.totalGuestRoomsCount.Equals(value))
                {
                    return;
                }
                this.totalGuestRoomsCount = value;
                // HasPropertyDetails and HasAmenities both read this count, so both are
                // re-announced whenever it changes; the other three count setters follow the same
                // pattern.
                this.NotifyOfPropertyChange(() => this.HasPropertyDetails);
                this.NotifyOfPropertyChange(() => this.HasAmenities);
                this.NotifyOfPropertyChange(() => this.TotalGuestRoomsCount);
            }
        }

        public int TotalMeetingRoomsCount
        {
            get
            {
                return this.totalMeetingRoomsCount;
            }
            set
            {
                if (this.totalMeetingRoomsCount.Equals(value))
                {
                    return;
                }
                this.totalMeetingRoomsCount = value;
                this.NotifyOfPropertyChange(() => this.HasPropertyDetails);
                this.NotifyOfPropertyChange(() => this.HasAmenities);
                this.NotifyOfPropertyChange(() => this.TotalMeetingRoomsCount);
            }
        }

        public int TotalRestaurantsCount
        {
            get
            {
                return this.totalRestaurantsCount;
            }
            set
            {
                if (this.totalRestaurantsCount.Equals(value))
                {
                    return;
                }
                this.totalRestaurantsCount = value;
                this.NotifyOfPropertyChange(() => this.HasPropertyDetails);
                this.NotifyOfPropertyChange(() => this.HasAmenities);
                this.NotifyOfPropertyChange(() => this.TotalRestaurantsCount);
            }
        }

        public int TotalFloorsCount
        {
            get
            {
                return this.totalFloorsCount;
            }
            set
            {
                if (this.totalFloorsCount.Equals(value))
                {
                    return;
                }
                this.totalFloorsCount = value;
                this.NotifyOfPropertyChange(() => this.HasPropertyDetails);
                this.NotifyOfPropertyChange(() => this.HasAmenities);
                this.NotifyOfPropertyChange(() => this.TotalFloorsCount);
            }
        }

        public Dictionary<TopAmenityType, TopAmenity> TopAmenities
        {
            get
            {
                return this.topAmenities;
            }

            set
            {
                // Replacing the dictionary notifies, but changing entries in the existing
                // dictionary does not.
                if (ReferenceEquals(this.topAmenities, value))
                {
                    return;
                }
                this.topAmenities = value;
                this.NotifyOfPropertyChange(() => this.TopAmenities);
            }
        }
        
        public bool HasPropertyDetails
        {
            get
            {
                // True when any of the four counts is nonzero. For example, floors 0, guest rooms
                // 0, meeting rooms 2 and restaurants 0 gives true, and all four at 0 gives false.
                // Negative counts also count as details, since the test is != 0.
                return TotalFloorsCount != 0 || TotalGuestRoomsCount != 0 || TotalMeetingRoomsCount != 0 || TotalRestaurantsCount != 0;
            }
        }

        public bool HasAmenities
        {
            get
            {
                // A null amenity list is treated like an empty one. With HotelAmenities null and
                // TotalGuestRoomsCount 120 the result is true from HasPropertyDetails alone; with
                // a null list and all counts at 0 it is false.
                return (this.HotelAmenities != null ? this.HotelAmenities.Count > 0 : false) || this.HasPropertyDetails;
            }
        }
        public ObservableCollection<MediaInfo> Images
        {
            get
            {
                return this.images;
            }

            set
            {
                // object.Equals falls back to reference equality for ObservableCollection, so only
                // assigning a different collection instance notifies. Edits inside the current
                // collection reach the view through the collection's own change events instead.
                if (Equals(value, this.images))
                {
                    return;
                }
                this.images = value;
                NotifyOfPropertyChange(() => Images);
                NotifyOfPropertyChange(() => this.Images);
            }
        }

        public ObservableCollection<Block> LoyaltyTabContent
        {
            get
            {
                return this.loyaltyTabContent;
            }

            set
            {
                // Holds WPF document Blocks and uses the same instance comparison as Images.
                if (Equals(value, this.loyaltyTabContent))
                {
                    return;
                }
                this.loyaltyTabContent = value;
                NotifyOfPropertyChange(() => LoyaltyTabContent);
                NotifyOfPropertyChange(() => this.LoyaltyTabContent);
            }
        }

        public List<IRateRuleInfoDisplayModel> RateRules
        {
            get
            {
                return this.rateRules;
            }

            set
            {
                // List<T> does not override Equals, so this is an instance check like the other
                // list setters.
                if (Equals(value, this.rateRules))
                {
                    return;
                }
                rateRules = value;
                NotifyOfPropertyChange(() => RateRules);
                NotifyOfPropertyChange(() => this.RateRules);
            }
        }
    }
}
