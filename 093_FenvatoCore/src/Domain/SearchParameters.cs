/*
 * Holds every setting of one hotel search as plain settable properties behind ISearchParameters,
 * with no checks between them. Two values are derived: a key made once when the object is built,
 * and a flag computed from Currency on each read. GetShallowCopy duplicates the object field by
 * field, so copies of one search share its key and can be told apart from other searches by it.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The parameters of one hotel search, as parsed from a command or set on the search form.
    /// Lists are null until a populator sets them.
    /// </summary>
    public class SearchParameters : ISearchParameters
    {
        public SearchTypes SearchType { get; set; }
        public string GdsProvider { get; set; }
        public string TerminalEntry { get; set; }
        public string Airport { get; set; }
        public int Segment { get; set; }
        /// <summary>
        /// Check-in, check-out and NumberOfNights are set independently, and nothing here keeps the
        /// night count in step with the dates, so the caller must match a change to one with the
        /// others.
        /// </summary>
        public DateTime CheckinDate { get; set; }
        public DateTime CheckoutDate { get; set; }
        public string HotelChain { get; set; }
        public int NumberOfAdults { get; set; }
        public int NumberOfChildren { get; set; }
        public int NumberOfNights { get; set; }
        public int NumberOfRooms { get; set; }
        public List<IRateAccessCode> ConsortiumCodes { get; set; }
        public List<IRateAccessCode> NegotiatedCodes { get; set; }
        public List<IRateAccessCode> FenvatoExclusiveCodes { get; set; }
        public List<IRateAccessCode> OtherCodes { get; set; }
        public List<IFrequentGuestPreference> FrequentGuestPreferences { get; set; }
        public List<List<IRateAccessCode>> RateCodeChunksForSearch { get; set; }
        public bool EnableHotelsSearchWithoutRateCodes { get; set; }
        public List<List<IRateAccessCode>> OriginalRateCodeChunks { get; set; }
        public IFrequentGuestInfo FrequentGuest { get; set; }
        public IAddressParameters HotelAddressParameters { get; set; }
        public IDistanceParameters DistanceParameters { get; set; }
        public string PccCode { get; set; }
        /// <summary>
        /// IsDefaultCurrency reads this: null, "" and exactly "Default" count as default, but the
        /// test is case-sensitive, so "DEFAULT" or "default" is treated as a currency that was
        /// asked for.
        /// </summary>
        public string Currency { get; set; }
        public string AgencyCurrency { get; set; }
        public IPropertyTypeParameters PropertyTypeParameters { get; set; }
        public List<RoomType> RoomTypesForSearch { get; set; }
        public ITransportationParameters TransportationParameters { get; set; }
        public List<string> ChainCodesForSearch { get; set; }
        public List<string> PropertyNamesForSearch { get; set; }
        public IGeoCoordinates GeoCoordinatesForSearch { get; set; }
        public string SearchParametersWarning { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays null and is distinct from false.
        /// </summary>
        public bool? OnlyAvailable { get; set; }
        public IRatingParameters RatingParameters { get; set; }
        public List<IHotelIdentifier> SearchPropertyIdentifiers { get; set; }
        public bool DatesAutomaticallyGenerated { get; set; }
        public bool NumberOfAdultsAutomaticallyGenerated { get; set; }
        public IAmenityParameters AmenityParameters { get; set; }
        public int MaximumRateValue { get; set; }
        public bool AreModified { get; set; }
        public bool IsNextSegmentFlight { get; set; }
        public bool HasOriginal3LettersCityCode { get; set; }
        public List<int> ChildrenAges { get; set; }
        public bool IgnoreTravelscreenPreferences { get; set; }
        public bool ShowAverageDailyRates { get; set; }

        /// <summary>Identifies this search; a shallow copy keeps it.</summary>
        public Guid UniqueKey { get; } = Guid.NewGuid();

        /// <summary>True when no currency was asked for (none, or "Default"), so rates come in the default currency.</summary>
        public bool IsDefaultCurrency => string.IsNullOrEmpty(Currency) || Currency == "Default";

        /// <summary>A copy of the values; lists and parameter objects are shared with this one.</summary>
        public ISearchParameters GetShallowCopy()
        {
            // The cast holds because the class implements ISearchParameters. Since lists are
            // shared, adding a code to the copy's OtherCodes also adds it here, so assign a new
            // list on the copy to change it alone.
            return (ISearchParameters)MemberwiseClone();
        }
    }
}
