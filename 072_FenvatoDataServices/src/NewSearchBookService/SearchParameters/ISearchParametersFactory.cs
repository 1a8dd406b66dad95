/*
 * Declares a factory whose methods each return an ISearchParameters built from a location, a
 * terminal entry, a command, a currency, rate codes, a hotel or availability data. It also exposes
 * CurrentSearchParameters and MaxRateAccessCodesCount, which ISearchService repeats with the same
 * names and types.
 */
using System;
using System.Collections.Generic;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.DataServices.NewSearchBookService.SearchParameters
{
    public interface ISearchParametersFactory
    {
        ISearchParameters CurrentSearchParameters { get; }

        int MaxRateAccessCodesCount { get; }

        ISearchParameters GetNewSearchParameters();

        ISearchParameters GetNewSearchParametersLocation(DescriptiveLocation location, SearchTypes searchTy, bool isSimilarNamesSearch);

        ISearchParameters GetNewSearchParametersTerminalEntry(string terminalEntry);

        ISearchParameters ModifyCurrentSearchParametersWithCurrency(string currency);

        ISearchParameters GetNewSearchParametersByUpdatingCommand(string command);

        ISearchParameters ModifySearchParametersWithRateCodeChunks(List<IRateAccessCode> rateCodes);
        
        ISearchParameters ModifySearchParametersWithTravelscreenPreferences(bool travelscreenPreferencesEnabled);

        ISearchParameters GetCopyOfSearchParametersWithCurrency(string currency);

        /// <summary>
        /// Takes a whole HotelInfo, not just an identifier.
        /// </summary>
        ISearchParameters GetCopySearchParametersNearby(HotelInfo hotel);

        /// <summary>
        /// Check-in and check-out arrive as DateTime values and the adult count as an int, and the
        /// signature itself sets no range on any of them.
        /// </summary>
        ISearchParameters ReplaceCurrentParametersWithAvailabilityData(IHotelIdentifier hotelIdentifier, DateTime checkIn, DateTime checkOut, int numberOfAdults);
    }
}
