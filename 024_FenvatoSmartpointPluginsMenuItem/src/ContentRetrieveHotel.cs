/*
 * Provides a hotel availability handler that adds menu items only to room rate lines.
 * AddHotelRoomRateActions calls every callback in the shared Plugin.FuncsDocumentsListHotel and
 * sets the combined items on the line as a single DocumentHotelOptionsViewModel action. All
 * DoIGet* checks return false, so this handler claims no hotel, name, index or room rate line.
 * Search only clears Response, and the other search and description methods return without doing
 * anything.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.HotelAvailability;
using Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.MenuItemInjector.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector
{
    public class ContentRetrieveHotel : BaseHotelAvailability
    {
        public bool firstLoad = false;
        public override void SearchAdditionalHotelList()
        {
            return;
        }
        /// <summary>
        /// Clearing Response leaves no result from an earlier search on this instance.
        /// </summary>
        public override void Search()
        {
            Response = null;
        }
        public override void SearchAdditional()
        {
            return;
        }
        public override void SearchHotelList()
        {
            return;
        }
        public override void GetHotelDescriptionCategories()
        {
            return;
        }
        public override void GetHotelDescription()
        {
            return;
        }
        public override void GetHotelRoomAvailability()
        {
            return;
        }
        public override void GetAdditionalHotelRoomAvailability()
        {
            return;
        }
        public override HotelAvailabilityLineBaseViewModel GetHotelLineSpan(HotelProperty hotelProperty, int lineNumber, string errorMessage, HotelSearch hotelSearch, int? insertAfter, Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase parentViewModel)
        {
            return null;
        }

        public override SimilarNameLineBaseViewModel GetNameLineSpan(Place place, int lineNumber, HotelSearch search, bool availabilityCall, int? insertAfter)
        {
            return null;
        }

        public override HotelIndexBaseViewModel GetIndexLineSpan(HotelProperty hotelProperty, int lineNumber, HotelSearch searchParameters, Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase parentViewModel)
        {
            return null;
        }

        /// <summary>
        /// Always false, so GetHotelLineSpan, which returns null, is not chosen through this check.
        /// </summary>
        public override bool DoIGetHotelLine(HotelProperty hotelProperty, int lineNumber, HotelSearch hotelSearch)
        {
            return false;
        }

        public override void AddHotelLineAdditionalContent(HotelAvailabilityLineBaseViewModel model)
        {
        }

        /// <summary>
        /// Gathers items from each registered hotel callback, which receives this room rate line
        /// model.
        /// </summary>
        public override void AddHotelRoomRateActions(HotelRoomRatesLineBaseViewModel model)
        {
            var list = new List<MenuItem>();

            // Items are appended in registration order, and a callback that returns an empty list
            // adds nothing.
            Plugin.FuncsDocumentsListHotel.ForEach(e => list.AddRange(e(model)));

            // When no callback yields an item, CustomActions is left as it was.
            if (list.Count > 0)
            {
                // Assigns a new list, so any actions already set on the model are replaced by this
                // single entry.
                model.CustomActions = new List<RoomRateActionBase>();
                model.CustomActions.Add(new DocumentHotelOptionsViewModel(list)
                {
                    LinkText = "Click me"
                });
            }
        }

        public override bool DoIGetNameLine(Place place, int lineNumber, HotelSearch search)
        {
            return false;
        }

        public override void AddNameLineAdditionalContent(SimilarNameLineBaseViewModel model)
        {
        }

        public override bool DoIGetIndexLine(HotelProperty hotelProperty, int lineNumber, HotelSearch searchParameters)
        {
            return false;
        }

        public override void AddIndexLineAdditionalContent(HotelIndexBaseViewModel model)
        {
        }

        public override bool DoIGetHotelRoomRateLine(HotelRoom room, int lineNumber, HotelSearch hotelSearch, HotelProperty hotelProperty, int? insertAfter)
        {
            return false;
        }

        /// <summary>
        /// Returns a new empty view model instead of null.
        /// </summary>
        public override HotelRoomRatesLineBaseViewModel GetHotelRoomRateLineSpan(HotelRoom room, int lineNumber, HotelSearch hotelSearch, HotelProperty hotelProperty, int? insertAfter)
        {
            return new HotelRoomRatesLineBaseViewModel();
        }

        public override HotelKeywordLineBaseViewModel GetHotelKeywordLineBaseViewModel(HotelProperty hotelProperty, int lineNumber, Keyword keyword)
        {
            return new HotelKeywordLineBaseViewModel();
        }
    }
}
