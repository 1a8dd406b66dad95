/*
 * Merges supplier responses into hotels already loaded, matched by hotel identifier, changing the
 * loaded HotelInfo objects in place. MergeRates folds in rating, location and per-currency rate
 * lists, adding only rates with an unseen rate plan type and flagging which rates arrived this
 * round. MergeDetails fills descriptive fields, amenities, images and counts from a detail
 * response, and MergeImages replaces one hotel's images. The list and enumerable overloads build
 * identifier-keyed dictionaries and hand off to the dictionary forms. Incoming hotels with no
 * loaded counterpart are ignored by both merges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.DataServices.NewSearchBookService.Merging
{
	public class HotelMergeStrategy : IMergeStrategy
	{
		/// <summary>
		/// A null loadedHotels skips every hotel, but a null hotelsWithRates or searchParameters
		/// throws.
		/// </summary>
		public void MergeRates(IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithRates, ISearchParameters searchParameters, bool useMarkIsNewInRates = true)
		{
			string searchCurrency = searchParameters.Currency;
			foreach (KeyValuePair<IHotelIdentifier, HotelInfo> hotelWithRates in hotelsWithRates)
			{
				if (loadedHotels == null || !loadedHotels.TryGetValue(hotelWithRates.Key, out var loadedHotel))
				{
					continue;
				}
				// Rating is adopted when the loaded hotel has none and merged when both sides have
				// one.
				if (loadedHotel.Rating == null)
				{
					loadedHotel.Rating = hotelWithRates.Value.Rating;
				}
				else if (hotelWithRates.Value.Rating != null)
				{
					loadedHotel.Rating.Merge(hotelWithRates.Value.Rating);
				}
				// Location is taken from the supplier when missing; if both sides lack it, it
				// stays null.
				loadedHotel.Location = loadedHotel.Location ?? hotelWithRates.Value.Location;
				LocationInfo location = loadedHotel.Location;
				if (location != null)
				{
					// Fills LocationCode from the incoming hotel only when the loaded location
					// lacks one.
					location.LocationCode = loadedHotel.Location.LocationCode ?? hotelWithRates.Value.Location?.LocationCode;
				}
				foreach (KeyValuePair<string, RateList> currencyRates in hotelWithRates.Value.RatesByCurrency)
				{
					// A currency seen for the first time gets an empty list registered in the
					// dictionary, so the steps below append to it.
					if (!loadedHotel.RatesByCurrency.TryGetValue(currencyRates.Key, out var loadedRates))
					{
						Dictionary<string, RateList> ratesByCurrency = loadedHotel.RatesByCurrency;
						loadedRates = new RateList();
						ratesByCurrency.Add(currencyRates.Key, loadedRates);
					}
					// These flags and vendor messages are replaced by the latest response, not
					// combined.
					loadedRates.HasRatesForLoading = currencyRates.Value.HasRatesForLoading;
					loadedRates.RatesLoadingFailed = currencyRates.Value.RatesLoadingFailed;
					loadedRates.VendorMessages = currencyRates.Value.VendorMessages;
					// Only when rates already exist in this currency: old rates lose IsNew and, if
					// useMarkIsNewInRates, every incoming rate gets it, including ones dropped
					// below; on a first load IsNew is left as received.
					if (loadedRates.Any())
					{
						loadedRates.ForEach(delegate(RateInfo t)
						{
							t.IsNew = false;
						});
						if (useMarkIsNewInRates)
						{
							currencyRates.Value.ForEach(delegate(RateInfo t)
							{
								t.IsNew = true;
							});
						}
					}
					// Drops incoming rates whose RatePlanType is already loaded: loaded {A, B}
					// with incoming {B, C} adds only C. Two incoming rates sharing a new type are
					// both added, since they are compared only with loadedRates.
					List<RateInfo> newRates = currencyRates.Value.Where((RateInfo newRate) => !loadedRates.Any((RateInfo existing) => existing.RatePlanType == newRate.RatePlanType)).ToList();
					newRates.ForEach(delegate(RateInfo r)
					{
						// Only newly added rates are switched, to Average or PerStayAveraged
						// depending on ShowAverageDailyRates.
						r.SwapDailyPriceType((searchParameters.ShowAverageDailyRates ? DailyRatePriceType.Average : DailyRatePriceType.PerStayAveraged));
					});
					loadedRates.AddRange(newRates);
					loadedRates.MoreRatesTokens = currencyRates.Value.MoreRatesTokens;
				}
				RateList searchCurrencyRates;
				// The hotel's Currency becomes the search currency only if that currency's list
				// exists and either expects more rates or holds a rate with a non-blank DailyRate;
				// otherwise it keeps its earlier value.
				bool hasSearchCurrencyRates = loadedHotel.RatesByCurrency.TryGetValue(searchParameters.Currency, out searchCurrencyRates);
				if (hasSearchCurrencyRates && (searchCurrencyRates.HasRatesForLoading || searchCurrencyRates.Any((RateInfo r) => !string.IsNullOrWhiteSpace(r.DailyRate))))
				{
					loadedHotel.Currency = searchCurrency;
				}
			}
		}

		public void MergeDetails(IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithDetails)
		{
			if (loadedHotels == null || hotelsWithDetails == null)
			{
				return;
			}
			// The Join runs only for its side effect, and ToList forces it; without that the lazy
			// query would never execute and nothing would merge.
			hotelsWithDetails.Join(loadedHotels, (KeyValuePair<IHotelIdentifier, HotelInfo> hotelWithDetails) => hotelWithDetails.Key, (KeyValuePair<IHotelIdentifier, HotelInfo> newHotel) => newHotel.Key, delegate(KeyValuePair<IHotelIdentifier, HotelInfo> hotelWithDetails, KeyValuePair<IHotelIdentifier, HotelInfo> newHotel)
			{
				MergeDetails(newHotel.Value, hotelWithDetails.Value);
				return newHotel;
			}).ToList();
		}

		public void MergeDetails(IEnumerable<HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithDetails)
		{
			if (loadedHotels == null || hotelsWithDetails == null)
			{
				return;
			}
			hotelsWithDetails.Join(loadedHotels, (KeyValuePair<IHotelIdentifier, HotelInfo> hotelWithDetails) => hotelWithDetails.Key, (HotelInfo newHotel) => newHotel.HotelIdentifier, delegate(KeyValuePair<IHotelIdentifier, HotelInfo> hotelWithDetails, HotelInfo newHotel)
			{
				MergeDetails(newHotel, hotelWithDetails.Value);
				return newHotel;
			}).ToList();
		}

		public void MergeDetails(IEnumerable<HotelInfo> loadedHotels, IEnumerable<HotelInfo> hotelsWithDetails)
		{
			if (loadedHotels != null && hotelsWithDetails != null)
			{
				// ToDictionary throws if two detail hotels share an identifier.
				IDictionary<IHotelIdentifier, HotelInfo> loadedHotelDictionary = hotelsWithDetails.ToDictionary((HotelInfo x) => x.HotelIdentifier, (HotelInfo x) => x);
				MergeDetails(loadedHotels, loadedHotelDictionary);
			}
		}

		public void MergeDetails(HotelInfo newHotel, HotelInfo hotelWithDetails)
		{
			if (newHotel == null || hotelWithDetails == null)
			{
				return;
			}
			newHotel.ShortName = newHotel.ShortName ?? hotelWithDetails.ShortName;
			newHotel.HotelChainCode = newHotel.HotelChainCode ?? hotelWithDetails.HotelChainCode;
			newHotel.HotelChainName = newHotel.HotelChainName ?? hotelWithDetails.HotelChainName;
			newHotel.Location = newHotel.Location ?? hotelWithDetails.Location;
			newHotel.Description = newHotel.Description ?? hotelWithDetails.Description;
			newHotel.RoomAmenities = newHotel.RoomAmenities ?? hotelWithDetails.RoomAmenities;
			// Availability always follows the detail response, while the featured flag stays true
			// once either side sets it.
			newHotel.IsAvailable = hotelWithDetails.IsAvailable;
			newHotel.IsFeaturedProperty = newHotel.IsFeaturedProperty || hotelWithDetails.IsFeaturedProperty;
			// Amenity and recreation lists always come from the detail hotel, or become empty, so
			// they are never null afterwards.
			newHotel.RoomAmenities = hotelWithDetails.RoomAmenities ?? new List<RoomAmenityInfo>();
			newHotel.HotelAmenities = hotelWithDetails.HotelAmenities ?? new List<HotelAmenityInfo>();
			newHotel.HotelRecreations = hotelWithDetails.HotelRecreations ?? new List<HotelRecreationInfo>();
			if (newHotel.Rating == null)
			{
				newHotel.Rating = hotelWithDetails.Rating;
			}
			else if (hotelWithDetails.Rating != null)
			{
				newHotel.Rating.Merge(hotelWithDetails.Rating);
			}
			if (newHotel.Contact == null)
			{
				newHotel.Contact = hotelWithDetails.Contact;
			}
			else if (hotelWithDetails.Contact != null)
			{
				// Contacts merge only when both sides have one; otherwise the loaded contact is
				// kept or adopted.
				newHotel.Contact.Merge(hotelWithDetails.Contact, true);
			}
			// These reassign the values filled above, so the detail hotel's description and chain
			// fields win even when they are null.
			newHotel.Description = hotelWithDetails.Description;
			newHotel.HotelChainCode = hotelWithDetails.HotelChainCode;
			newHotel.HotelChainName = hotelWithDetails.HotelChainName;
			newHotel.Location = newHotel.Location ?? hotelWithDetails.Location;
			if (newHotel.Location != null)
			{
				// Each coordinate is filled from the detail hotel only when the loaded one is
				// missing.
				newHotel.Location.Latitude = newHotel.Location.Latitude ?? hotelWithDetails.Location?.Latitude;
				newHotel.Location.Longitude = newHotel.Location.Longitude ?? hotelWithDetails.Location?.Longitude;
			}
			newHotel.Images = hotelWithDetails.Images ?? new List<MediaInfo>();
			newHotel.RoomsCount = hotelWithDetails.RoomsCount;
			newHotel.FloorsCount = hotelWithDetails.FloorsCount;
			newHotel.MeetingRoomsCount = hotelWithDetails.MeetingRoomsCount;
			newHotel.RestaurantsCount = hotelWithDetails.RestaurantsCount;
		}

		public void MergeImages(IHotelIdentifier hotelIdentifier, IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, List<MediaInfo> mediaInfo)
		{
			// A null loadedHotels or a null entry leads to the ArgumentException; an absent key
			// makes the IDictionary indexer throw KeyNotFoundException instead.
			HotelInfo hotelInfo = loadedHotels?[hotelIdentifier];
			if (hotelInfo == null)
			{
				throw new ArgumentException("No hotel " + hotelIdentifier.HotelChain + " / " + hotelIdentifier.PropertyIdentifier + " found in loadedHotels");
			}
			hotelInfo.Images = mediaInfo;
		}

		public void MergeRates(List<HotelInfo> newHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithRates, ISearchParameters searchParameters)
		{
			// Throws if two hotels in the list share an identifier; rates are flagged as new by
			// the default useMarkIsNewInRates.
			Dictionary<IHotelIdentifier, HotelInfo> loadedHotels = newHotels.ToDictionary((HotelInfo i) => i.HotelIdentifier, (HotelInfo i) => i);
			MergeRates(loadedHotels, hotelsWithRates, searchParameters);
		}
	}
}
