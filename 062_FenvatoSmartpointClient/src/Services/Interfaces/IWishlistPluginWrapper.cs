/*
 * Wraps the wishlist plugin: Initialize takes a function building search parameters from a
 * HotelSearch and a string, plus a callback for trip quote changes; afterwards quotes can be
 * listed, optionally lightweight, and removed.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Services.Interfaces
{
	/// <summary>
	/// Interface defining methods for interacting with the smartpoint wishlist plugin.
	/// </summary>
	public interface IWishlistPluginWrapper
	{
		bool Initialize(
			System.Func<HotelSearch, string, ISearchParameters> searchParameterPopulatorFunc,
			System.Action<TripQuoteChangedArgs> collectionChangedParam);

		IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false);

		void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes);
	}
}
