using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// A hotel content extension (module): it runs the hotel searches of its source, leaving the
    /// answer in <see cref="Response"/>, says which lines it draws and draws them, and adds its
    /// own content and actions to the lines.
    /// </summary>
    public abstract class BaseHotelAvailability
    {
        /// <summary>
        /// Gets or sets the answer of the last search; null when there is none.
        /// </summary>
        public HotelResponse Response { get; set; }

        public abstract void Search();

        public abstract void SearchAdditional();

        public abstract void SearchHotelList();

        public abstract void SearchAdditionalHotelList();

        public abstract void GetHotelDescriptionCategories();

        public abstract void GetHotelDescription();

        public abstract void GetHotelRoomAvailability();

        public abstract void GetAdditionalHotelRoomAvailability();

        public abstract bool DoIGetHotelLine(HotelProperty hotelProperty, int lineNumber, HotelSearch hotelSearch);

        public abstract HotelAvailabilityLineBaseViewModel GetHotelLineSpan(HotelProperty hotelProperty, int lineNumber, string errorMessage, HotelSearch hotelSearch, int? insertAfter, SimpleViewModelBase parentViewModel);

        public abstract void AddHotelLineAdditionalContent(HotelAvailabilityLineBaseViewModel model);

        public abstract bool DoIGetNameLine(Place place, int lineNumber, HotelSearch search);

        public abstract SimilarNameLineBaseViewModel GetNameLineSpan(Place place, int lineNumber, HotelSearch search, bool availabilityCall, int? insertAfter);

        public abstract void AddNameLineAdditionalContent(SimilarNameLineBaseViewModel model);

        public abstract bool DoIGetIndexLine(HotelProperty hotelProperty, int lineNumber, HotelSearch searchParameters);

        public abstract HotelIndexBaseViewModel GetIndexLineSpan(HotelProperty hotelProperty, int lineNumber, HotelSearch searchParameters, SimpleViewModelBase parentViewModel);

        public abstract void AddIndexLineAdditionalContent(HotelIndexBaseViewModel model);

        public abstract bool DoIGetHotelRoomRateLine(HotelRoom room, int lineNumber, HotelSearch hotelSearch, HotelProperty hotelProperty, int? insertAfter);

        public abstract HotelRoomRatesLineBaseViewModel GetHotelRoomRateLineSpan(HotelRoom room, int lineNumber, HotelSearch hotelSearch, HotelProperty hotelProperty, int? insertAfter);

        public abstract void AddHotelRoomRateActions(HotelRoomRatesLineBaseViewModel model);

        public abstract HotelKeywordLineBaseViewModel GetHotelKeywordLineBaseViewModel(HotelProperty hotelProperty, int lineNumber, Keyword keyword);
    }
}
