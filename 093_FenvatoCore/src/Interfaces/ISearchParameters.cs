/*
 * Full hotel search request passed between parsers, populators and clients: dates and guests, rate
 * codes in several lists and chunks, nested filter groups, location and currency. Most members are
 * settable, and callers such as UpdateParameters and PopulateGeoCoordinates change one object in
 * place.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface ISearchParameters
    {
        /// <summary>
        /// Aliased SearchTypes names compare equal here.
        /// </summary>
        SearchTypes SearchType { get; set; }
        string GdsProvider { get; set; }
        string TerminalEntry { get; set; }
        string Airport { get; set; }
        int Segment { get; set; }
        /// <summary>
        /// Dates and NumberOfNights are set separately; the interface does not tie them together.
        /// </summary>
        DateTime CheckinDate { get; set; }
        DateTime CheckoutDate { get; set; }
        string HotelChain { get; set; }
        int NumberOfAdults { get; set; }
        int NumberOfChildren { get; set; }
        int NumberOfNights { get; set; }
        int NumberOfRooms { get; set; }
        List<IRateAccessCode> ConsortiumCodes { get; set; }
        List<IRateAccessCode> NegotiatedCodes { get; set; }
        List<IRateAccessCode> FenvatoExclusiveCodes { get; set; }
        List<IRateAccessCode> OtherCodes { get; set; }
        List<IFrequentGuestPreference> FrequentGuestPreferences { get; set; }
        /// <summary>
        /// Lists of lists in which each inner list is one chunk of rate access codes;
        /// OriginalRateCodeChunks has the same shape.
        /// </summary>
        List<List<IRateAccessCode>> RateCodeChunksForSearch { get; set; }
        bool EnableHotelsSearchWithoutRateCodes { get; set; }
        List<List<IRateAccessCode>> OriginalRateCodeChunks { get; set; }
        IFrequentGuestInfo FrequentGuest { get; set; }
        IAddressParameters HotelAddressParameters { get; set; } 
        IDistanceParameters DistanceParameters { get; set; }
        string PccCode { get; set; }
        string Currency { get; set; }
        string AgencyCurrency { get; set; }
        IPropertyTypeParameters PropertyTypeParameters { get; set; }
        List<RoomType> RoomTypesForSearch { get; set; }
        ITransportationParameters TransportationParameters { get; set; }
        List<string> ChainCodesForSearch { get; set; }
        bool IsDefaultCurrency { get; }
        List<string> PropertyNamesForSearch { get; set; }
        IGeoCoordinates GeoCoordinatesForSearch { get; set; }
        string SearchParametersWarning { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false.
        /// </summary>
        bool? OnlyAvailable { get; set; }
        IRatingParameters RatingParameters { get; set; }
        List<IHotelIdentifier> SearchPropertyIdentifiers { get; set; }
        bool DatesAutomaticallyGenerated { get; set; }
        bool NumberOfAdultsAutomaticallyGenerated { get; set; }
        IAmenityParameters AmenityParameters { get; set; }
        int MaximumRateValue { get; set; }
        Guid UniqueKey { get; }
        bool AreModified { get; set; }
        bool IsNextSegmentFlight { get; set; }
        bool HasOriginal3LettersCityCode { get; set; }
        List<int> ChildrenAges { get; set; }
        bool IgnoreTravelscreenPreferences { get; set; }
        bool ShowAverageDailyRates { get; set; }
        
        /// <summary>
        /// If this copies only the top-level members, lists and nested groups stay shared, so
        /// change them on a copy by replacing them, not by editing.
        /// </summary>
        ISearchParameters GetShallowCopy();
    }
}
