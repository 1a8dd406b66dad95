/*
 * Turns the selected hotel's raw rates, in that hotel's current currency, into display models and
 * keeps them in a cache that every filter, sort and lookup reads from. LoadSelectedHotelRates,
 * GetRateDisplayModel and LoadMoreRatesForSelectedHotel rebuild that cache from the hotel data
 * service's selected hotel. Each rebuild marks the rate plans that are already in a trip quote for
 * the same hotel and search dates. Filtering and sorting go through injected strategies, and the
 * result replaces FilteredSortedRates with one-based line numbers. Trip quote changes raised by
 * the search service refresh the cached models' added flag and are re-published through the event
 * aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.DataServices.NewSearchBookService.Search;
using static Fenvato.Tracking.Telemetry;
using TripQuoteChangedEvent = Fenvato.Controls.Events.ViewModelEvents.TripQuoteChangedEvent;

namespace Fenvato.Controls.Services.Data.RateData
{
	public class RateDataService : IRateDataService
	{
		private readonly ISearchService searchService;
		private readonly IHotelDataService hotelDataService;
		private readonly IRateDisplayInfoFactory rateDisplayInfoFactory;
		private readonly IRateFilteringStrategy rateFilteringStrategy;
		private readonly IRateSortingStrategy rateSortingStrategy;
		private readonly IEventAggregator eventAggregator;

		/// <summary>
		/// GetNoItemsText chooses between the first two messages, and AddToTripQuote publishes the
		/// third on success.
		/// </summary>
		public const string NonRefundableText = "ONLY NON-REFUNDABLE RATES AVAILABLE.\nCLICK {HERE} TO VIEW NON-REFUNDABLE RATES.";
		public const string NoRatesText = "NO RATES FOUND MATCHING FILTER CRITERIA. CLICK {HERE} TO REMOVE FILTERS.";
		public const string RateAddedToTripQuoteMessage = "OPTION ADDED TO TRIP QUOTE.";

		public List<IRateInfoDisplayModel> FilteredSortedRates { get; set; }
		public IRateInfoDisplayModel SelectedRate { get; set; }

		/// <summary>
		/// True only when the selected hotel has a currency, a rate list exists for that currency,
		/// and at least one more-rates token has a non-blank NextResultReference; a null token list
		/// compares unequal to true and gives false.
		/// </summary>
		public bool CanLoadMoreRates
		{
			get
			{
				var hotel = hotelDataService.GetSelectedUnmappedHotel();
				bool result = false;
				var currency = hotel?.Currency;
				if (currency != null && hotel.RatesByCurrency.TryGetValue(currency, out var rateList))
				{
					var tokens = rateList.MoreRatesTokens;
					result = tokens?.Any(r => !string.IsNullOrWhiteSpace(r.NextResultReference)) == true;
				}

				return result;
			}
		}

		/// <summary>
		/// Cache of display models for the selected hotel's current-currency rates, replaced on
		/// each rebuild and emptied by ClearRates.
		/// </summary>
		List<IRateInfoDisplayModel> mappedRates = new List<IRateInfoDisplayModel>();

		public RateDataService(ISearchService searchService, IHotelDataService hotelDataService, IRateDisplayInfoFactory rateDisplayInfoFactory, IRateFilteringStrategy rateFilteringStrategy, IRateSortingStrategy rateSortingStrategy, IEventAggregator eventAggregator)
		{
			this.searchService = searchService;
			this.hotelDataService = hotelDataService;
			this.rateDisplayInfoFactory = rateDisplayInfoFactory;
			this.rateFilteringStrategy = rateFilteringStrategy;
			this.rateSortingStrategy = rateSortingStrategy;
			this.eventAggregator = eventAggregator;
			FilteredSortedRates = new List<IRateInfoDisplayModel>();

			// From here on, trip quote changes update the cached models' IsAddedToTripQuote flags.
			this.searchService.TripQuoteChanged += TripQuoteChanged;
		}

		/// <summary>
		/// Returns false and leaves the previous cache untouched when no hotel is selected, it has
		/// no currency, or it has no non-empty rate list for that currency.
		/// </summary>
		public bool LoadSelectedHotelRates()
		{
			var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
			if (selectedHotel?.Currency == null)
			{
				return false;
			}

			if (!selectedHotel.RatesByCurrency.TryGetValue(selectedHotel.Currency, out var rateList) || rateList == null || !rateList.Any())
			{
				return false;
			}

			var alreadyAddedRateToQoute = GetAlreadyAddedRatesToTripQoute(selectedHotel.HotelIdentifier);
			mappedRates = rateDisplayInfoFactory.Convert(rateList, selectedHotel, alreadyAddedRateToQoute).ToList();
			return true;
		}

		public IEnumerable<IRateInfoDisplayModel> GetRatesWithFilteringAndSorting(IRateFilteringParameters rateFilteringParameters, IRateSortingParameters sortingParameters)
		{
			// Clearing in place also empties the list returned by the previous call, since the
			// same object was handed out.
			FilteredSortedRates.Clear();
			if (mappedRates == null)
			{
				return FilteredSortedRates;
			}

			// Zeroing every line number first leaves rates that the filter drops at 0, so only the
			// rates that remain carry positions.
			foreach (var rate in mappedRates)
			{
				rate.LineNumber = 0;
			}

			var mappedRatesAfterFiltering = rateFilteringStrategy.FilterRates(mappedRates, rateFilteringParameters);
			var mappedRatesAfterSorting = rateSortingStrategy.SortRates(mappedRatesAfterFiltering, sortingParameters.SelectedSortType, sortingParameters.SelectedSortOrder);

			// If the sorting strategy returns null, FilteredSortedRates stays the empty list
			// cleared above.
			if (mappedRatesAfterSorting != null)
			{
				int counting = 1;
				var mappedRatesList = mappedRatesAfterSorting.ToList();
				// Nulls stay in the list but get no number, so a sorted [A, null, B] numbers A as
				// 1 and B as 2.
				foreach (var rate in mappedRatesList.Where(rate => rate != null))
				{
					rate.SearchedText = rateFilteringParameters.IsNameSearchFilter ? rateFilteringParameters.NameSearchText : string.Empty;
					rate.LineNumber = counting++;
				}

				FilteredSortedRates = mappedRatesList;
			}

			return FilteredSortedRates;
		}

		/// <summary>
		/// Checks the whole cache, not the filtered list, so it still reports non-refundable rates
		/// that the filter has hidden.
		/// </summary>
		public bool ContainsNonRefundableRates()
		{
			return mappedRates?.Any(rate => rate.ExcludeNonRefundableIndicator) == true;
		}

		public bool ContainsNewRates()
		{
			return mappedRates?.Any(rate => rate.IsNew) == true;
		}

		/// <summary>
		/// Rebuilds the cache the same way LoadSelectedHotelRates does, then returns the first
		/// model whose RatePlanType equals the argument exactly; null if nothing is loaded or
		/// nothing matches.
		/// </summary>
		public IRateInfoDisplayModel GetRateDisplayModel(string rate)
		{
			var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
			if (selectedHotel?.Currency == null)
			{
				return null;
			}

			if (!selectedHotel.RatesByCurrency.TryGetValue(selectedHotel.Currency, out var rateList) || rateList == null || !rateList.Any())
			{
				return null;
			}

			var alreadyAddedRateToQoute = GetAlreadyAddedRatesToTripQoute(selectedHotel.HotelIdentifier);
			var ratesList = rateDisplayInfoFactory.Convert(rateList, selectedHotel, alreadyAddedRateToQoute).ToList();
			mappedRates = ratesList;
			return ratesList.FirstOrDefault(el => el.RatePlanType == rate);
		}

		public void ClearRates()
		{
			FilteredSortedRates?.Clear();
			mappedRates?.Clear();
		}

		/// <summary>
		/// Always returns true once the search service call completes. The cache is not rebuilt
		/// here, so the display models keep their old values until a load call runs.
		/// </summary>
		public async Task<bool> ChangeRatesCurrencyForSelectedHotel(string currencyCode)
		{
			var hotel = await searchService.UpdateRatesOneHotel(hotelDataService.SelectedHotelIdentifier, currencyCode);
			if (hotel.RatesByCurrency.ContainsKey(currencyCode))
			{
				if (hotel.RatesByCurrency[currencyCode].Any(rate => rate.IsCurrencyConverted))
				{
					eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Hotel rates in converted currency are not guaranteed."));
				}
			}

			return true;
		}

		/// <summary>
		/// Rebuilds the cache only if the hotel is still the selected one after the await. Any
		/// exception is tracked, published as a host error, and returns false.
		/// </summary>
		public async Task<bool> LoadMoreRatesForSelectedHotel()
		{
			var hotel = hotelDataService.GetSelectedUnmappedHotel();
			if (hotel?.Currency == null)
			{
				return false;
			}

			try
			{
				await searchService.LoadMoreRatesOneHotel(hotel.HotelIdentifier, hotel.Currency);
				if (!hotel.RatesByCurrency.TryGetValue(hotel.Currency, out var rateList) || rateList == null || !rateList.Any())
				{
					return false;
				}

				var alreadyAddedRateToQoute = GetAlreadyAddedRatesToTripQoute(hotel.HotelIdentifier);
				if (hotelDataService.SelectedHotelIdentifier != null && hotelDataService.SelectedHotelIdentifier.Equals(hotel.HotelIdentifier))
				{
					mappedRates = rateDisplayInfoFactory.Convert(rateList, hotel, alreadyAddedRateToQoute).ToList();

					hotelDataService.UpdateSelectedHotelWithCurrency(hotel.Currency);
				}
			}
			catch (Exception ex)
			{
				Tracker.TrackError(ex, nameof(RateDataService));

				eventAggregator.PublishOnUIThread(new HostErrorEvent(ex.Message, null));
				return false;
			}

			return true;
		}

		/// <summary>
		/// NonRefundableText comes back only when no breakfast, name-search or non-smoking flag is
		/// set, non-refundable rates are excluded, and the cache holds at least one of them. That
		/// means the non-refundable filter alone is hiding rates. With all flags off and one
		/// excluded rate cached, it returns NonRefundableText.
		/// </summary>
		public string GetNoItemsText(IRateFilteringParameters rateFilteringParameters)
		{
			if (mappedRates == null)
			{
				return NoRatesText;
			}

			return rateFilteringParameters.IsBreakfast || rateFilteringParameters.IsNameSearchFilter || rateFilteringParameters.IsNonSmoking || rateFilteringParameters.IsNonRefundableIncluded || !mappedRates.Any(t => t.ExcludeNonRefundableIndicator) ? NoRatesText : NonRefundableText;
		}

		/// <summary>
		/// Returns false without publishing when no hotel is selected or the search service returns
		/// null. Otherwise it publishes either the success message or the result's error message
		/// and returns IsSuccess.
		/// </summary>
		public async Task<bool> AddToTripQuote(string ratePlanType)
		{
			var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
			if (selectedHotel == null)
			{
				return await Task.FromResult(false);
			}

			var addingToTripQuoteResult = await searchService.AddToTripQuote(selectedHotel.HotelIdentifier, ratePlanType);
			if (addingToTripQuoteResult == null)
			{
				return await Task.FromResult(false);
			}

			if (addingToTripQuoteResult.IsSuccess)
			{
				eventAggregator.PublishOnUIThread(new TerminalMessageEvent(RateAddedToTripQuoteMessage));
			}
			else
			{
				eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent(addingToTripQuoteResult.ErrorMessage));
			}

			return await Task.FromResult(addingToTripQuoteResult.IsSuccess);
		}

		/// <summary>
		/// With a rate, it matches the cache on rate type, daily rate and access code, all by
		/// equality, and returns null when none match. Without one, it returns the first filtered
		/// and sorted model, or null if that list is empty.
		/// </summary>
		public IRateInfoDisplayModel GetMostSuitableRate(RateInfo rate)
		{
			if (rate != null)
			{
				return mappedRates?.FirstOrDefault(t => t.RateType == rate.RateType && t.DailyRate == rate.DailyRate && t.RateAccessCode == rate.RateAccessCode);
			}

			return FilteredSortedRates?.FirstOrDefault();
		}

		/// <summary>
		/// Updates only the models in the current filtered list, in place, from the raw rate with
		/// the same plan type; originalRate is null when no plan type matches and is passed on as
		/// null.
		/// </summary>
		public void UpdateRateModels()
		{
			var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
			if (selectedHotel == null || selectedHotel?.Currency == null)
			{
				return;
			}

			foreach (var model in FilteredSortedRates)
			{
				if (selectedHotel.RatesByCurrency.TryGetValue(selectedHotel.Currency, out var rateList) && rateList != null && rateList.Any())
				{
					var originalRate = rateList.FirstOrDefault(r => r.RatePlanType == model.RatePlanType);
					rateDisplayInfoFactory.UpdateModel(selectedHotel, originalRate, model);
				}
			}
		}

		/// <summary>
		/// Collects the plan types of trip quotes for this hotel whose check-in and check-out dates
		/// match the current search according to DateTimeHelper.AreDatesEqual; it is empty when
		/// there are no search parameters.
		/// </summary>
		private List<string> GetAlreadyAddedRatesToTripQoute(IHotelIdentifier hotelIdentifier)
		{
			if (searchService.CurrentSearchParameters == null)
			{
				return new List<string>();
			}

			var checkinDate = searchService.CurrentSearchParameters.CheckinDate;
			var checkotDate = searchService.CurrentSearchParameters.CheckoutDate;
			return searchService.GetTripQuotes(true)
				.Where(tq => hotelIdentifier.Equals(tq.Hotel?.HotelIdentifier) && Core.Helpers.DateTimeHelper.AreDatesEqual(tq.CheckinDate, checkinDate) && Core.Helpers.DateTimeHelper.AreDatesEqual(tq.CheckoutDate, checkotDate))
				.Select(tq => tq.RatePlanType)
				.ToList();
		}

		/// <summary>
		/// Add and Remove refresh the flag for each new or old item, and the other listed actions
		/// change nothing here. An unlisted action throws before anything is published. Two events
		/// follow: the full change on a background thread, and a Reset carrying only the count on
		/// the UI thread.
		/// </summary>
		private void TripQuoteChanged(object sender, TripQuoteChangedArgs args)
		{
			switch (args.Action)
			{
				case TripQuoteAction.Add:
					args.NewItems?.ToList().ForEach(UpdateTripQuoteAddedRate);
					break;
				case TripQuoteAction.Remove:
					args.OldItems?.ToList().ForEach(UpdateTripQuoteAddedRate);
					break;
				case TripQuoteAction.Replace:
				case TripQuoteAction.Move:
				case TripQuoteAction.Update:
				case TripQuoteAction.Reset:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			eventAggregator.PublishOnBackgroundThread(new TripQuoteChangedEvent { Count = args.Count, Action = args.Action, NewItems = args.NewItems, OldItems = args.OldItems });
			eventAggregator.PublishOnUIThread(new TripQuoteChangedEvent { Count = args.Count, Action = TripQuoteAction.Reset });
		}

		/// <summary>
		/// Ignores quotes for hotels other than the selected one. The flag is recomputed from the
		/// full trip quote list, so removing one of two quotes for the same plan keeps it true. The
		/// cache lookup compares plan types exactly, but the membership test ignores case.
		/// </summary>
		private void UpdateTripQuoteAddedRate(TripQuote tripQuote)
		{
			var selectedHotel = hotelDataService.GetSelectedUnmappedHotel();
			if (selectedHotel == null || !selectedHotel.HotelIdentifier.Equals(tripQuote.Hotel?.HotelIdentifier))
			{
				return;
			}

			var alreadyAddedRateToQoute = GetAlreadyAddedRatesToTripQoute(selectedHotel.HotelIdentifier);
			var currentRate = mappedRates?.FirstOrDefault(r => r.RatePlanType == tripQuote.RatePlanType);
			if (currentRate != null)
			{
				var isRateAdded = alreadyAddedRateToQoute != null && alreadyAddedRateToQoute.Contains(currentRate.RatePlanType, StringComparer.InvariantCultureIgnoreCase);
				currentRate.IsAddedToTripQuote = isRateAdded;
			}
		}
	}
}
