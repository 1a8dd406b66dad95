/*
 * Builds the display model for a hotel overview from a HotelInfo. Create keeps only phone numbers
 * with non-blank formatted text and orders them by the fixed type ranks in phonesOrder. It moves
 * chosen image categories to the front, flattens the description onto one line and copies counts
 * and amenity lists. HotelAmenitiesFromHotelProperties then adds count entries to the front of the
 * hotel's amenity list. The launch parameters service only decides how the hotel id is formed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Controls.Controls.Sorters;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Factories
{
    public class HotelOverviewDisplayModelFactory : IHotelOverviewDisplayModelFactory
    {
        /// <summary>
        /// Rank of each phone type, where lower values sort first; types missing from the table
        /// take the Unknown rank.
        /// </summary>
        private static readonly Dictionary<PhoneType, int> phonesOrder;

        private readonly ILaunchParametersService launchParametersService;

        public HotelOverviewDisplayModelFactory(ILaunchParametersService launchParametersService)
        {
            this.launchParametersService = launchParametersService;
        }

        /// <summary>
        /// Ranks follow the Add order, so HOT gets 0 and Unknown gets 8; moving a line changes the
        /// display order.
        /// </summary>
        static HotelOverviewDisplayModelFactory()
        {
            var index = 0;
            phonesOrder = new Dictionary<PhoneType, int>();
            phonesOrder.Add(PhoneType.HOT, index++);
            phonesOrder.Add(PhoneType.URL, index++);
            phonesOrder.Add(PhoneType.BOO, index++);
            phonesOrder.Add(PhoneType.FAX, index++);
            phonesOrder.Add(PhoneType.IN, index++);
            phonesOrder.Add(PhoneType.OUT, index++);
            phonesOrder.Add(PhoneType.TEL, index++);
            phonesOrder.Add(PhoneType.LocalInRoom, index++);
            phonesOrder.Add(PhoneType.Unknown, index++);
        }

        public IHotelOverviewDisplayModel Create(HotelInfo hotel)
        {
            // A null contact or phone list gives an empty list instead of an exception.
            var phoneNumbers = hotel.Contact?.PhoneNumbers?.Where(p => !string.IsNullOrWhiteSpace(p.FormattedPhoneNumber));
            phoneNumbers = phoneNumbers?.ToList() ?? new List<PhoneInfo>();
            var phonesList = phoneNumbers.ToList();
            // List.Sort is not stable, so phones of the same type may not keep their input order.
            phonesList.Sort(SortPhones);

            // With GDS provider "1P" the chain code is prefixed, so chain "HI" and id "12345" give
            // "HI12345"; a null service or parameters uses the plain id. Breakfast is true if any
            // rate in any currency includes it, and a null RatesByCurrency gives false.
            var model = new HotelOverviewDisplayModel
            {
                HotelId = this.launchParametersService?.LaunchParameters?.GdsProvider == "1P" ? string.Format("{0}{1}", hotel.HotelChainCode, hotel.HotelId) : hotel.HotelId,
                Address = hotel.Contact?.Address,
                PhoneNumbers = phonesList,
                RoomAmenities = hotel.RoomAmenities,
                HotelAmenities = hotel.HotelAmenities,
                HotelRecreations = hotel.HotelRecreations,
                BreakfastIncludedInRates = hotel.RatesByCurrency?.Values.SelectMany(l => (IEnumerable<RateInfo>)l).Any(r => r.BreakfastIncluded) == true,
                Images = new ObservableCollection<MediaInfo>(SortMediaItemsByCategory(hotel.Images, true, new List<ImageCategories>{ ImageCategories.ExteriorView, ImageCategories.LobbyView, ImageCategories.BarLounge, ImageCategories.GuestRoom })),
                TotalFloorsCount = hotel.FloorsCount,
                TotalGuestRoomsCount = hotel.RoomsCount,
                TotalMeetingRoomsCount = hotel.MeetingRoomsCount,
                TotalRestaurantsCount = hotel.RestaurantsCount,
                TopAmenities = TopAmenityHelper.GetTopAmenities(hotel.HotelAmenities, hotel.HotelRecreations)
            };

            // Must run after the model exists, since it reads the model's count properties.
            HotelAmenitiesFromHotelProperties(hotel, model);

            if (!string.IsNullOrEmpty(hotel.Description))
            {
                // Each line break and each run of two or more spaces becomes one space, so
                // "Pool\r\n  Spa" becomes "Pool  Spa" with two spaces.
                model.Description = Regex.Replace(hotel.Description, @"\r\n|\n|\r|[ ]{2,}", " ");
            }

            return model;
        }

        /// <summary>
        /// An entry is added only for a nonzero count whose label is not already the start of an
        /// existing description. The check reads model.HotelAmenities but the insert goes into
        /// hotel.HotelAmenities. Each insert goes to index 0, so the final order is rooms, meeting
        /// rooms, restaurants, floors.
        /// </summary>
        private static void HotelAmenitiesFromHotelProperties(HotelInfo hotel, HotelOverviewDisplayModel model)
        {
            if (model.TotalFloorsCount != default(int))
            {
                if (!model.HotelAmenities.Any(el => el.Description.StartsWith("Number of floors")))
                {
                    hotel.HotelAmenities.Insert(0, new HotelAmenityInfo { Description = $"Number of floors - {model.TotalFloorsCount}" });
                }
            }

            if (model.TotalRestaurantsCount != default(int))
            {
                if (!model.HotelAmenities.Any(el => el.Description.StartsWith("Number of restaurants")))
                {
                    hotel.HotelAmenities.Insert(0, new HotelAmenityInfo { Description = $"Number of restaurants - {model.TotalRestaurantsCount}" });
                }
            }

            if (model.TotalMeetingRoomsCount != default(int))
            {
                if (!model.HotelAmenities.Any(el => el.Description.StartsWith("Total meeting rooms")))
                {
                    hotel.HotelAmenities.Insert(0, new HotelAmenityInfo { Description = $"Total meeting rooms - {model.TotalMeetingRoomsCount}" });

                }
            }

            if (model.TotalGuestRoomsCount != default(int))
            {
                if (!model.HotelAmenities.Any(el => el.Description.StartsWith("Total rooms")))
                {
                    hotel.HotelAmenities.Insert(0, new HotelAmenityInfo { Description = $"Total rooms - {model.TotalGuestRoomsCount}" });
                }
            }
        }

        /// <summary>
        /// Returns a new list, empty for null or empty input. The custom categories are moved to
        /// the front in reverse order, so the first listed one ends up first. Given Exterior,
        /// Lobby, Bar, Room, the Room items move first and Exterior items last. Where keeps the
        /// order of items within each category.
        /// </summary>
        private static List<MediaInfo> SortMediaItemsByCategory(List<MediaInfo> unsortedList, bool enumIndexOrder, List<ImageCategories> customSortOrder)
        {
            if (unsortedList == null || !unsortedList.Any())
                return new List<MediaInfo>();

            List<MediaInfo> sorted = enumIndexOrder ? unsortedList.OrderBy(t => t, new MediaInfoCategorySorter()).ToList() : new List<MediaInfo>(unsortedList);

            if (customSortOrder == null || !customSortOrder.Any())
            {
                return sorted;
            }

            for (var i = customSortOrder.Count - 1; i >= 0; i--)
            {
                var arrayForInsertion = sorted.Where(t => t.ImageCategory == customSortOrder[i]).ToArray();

                sorted.RemoveAll(t => t.ImageCategory == customSortOrder[i]);
                sorted.InsertRange(0, arrayForInsertion);
            }
            return sorted;
        }

        /// <summary>
        /// Comparison for List.Sort that compares the ranks of the two phone types.
        /// </summary>
        private static int SortPhones(PhoneInfo phone1, PhoneInfo phone2)
        {
            int order1;
            if (!phonesOrder.TryGetValue(phone1.Type, out order1))
                order1 = phonesOrder[PhoneType.Unknown];

            int order2;
            if (!phonesOrder.TryGetValue(phone2.Type, out order2))
                order2 = phonesOrder[PhoneType.Unknown];

            return order1.CompareTo(order2);
        }
    }
}
