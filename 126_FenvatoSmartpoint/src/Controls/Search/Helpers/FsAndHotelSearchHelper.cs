/*
 * Runs a combined flight-shopping and hotel search on two terminal controls through one shared
 * instance. DoSearchFsAndHotel sends the shopping search to the top terminal first. Only if that
 * succeeds may it move the hotel arrival date, and it then sends the hotel search to the bottom
 * terminal. GetFirstArrivalDate reads the arrival time of the first itinerary in a shopping
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Properties;
using System.Windows;

namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
	/// <summary>
	/// Helper class for handling focalpoint shopping and hotel availability search
	/// </summary>
	public sealed class FsAndHotelSearchHelper
	{
		/// <summary>
		/// implementation of singleton class
		/// </summary>
		private FsAndHotelSearchHelper()
		{
		}

		private static readonly object padlock = new object();
		private static volatile FsAndHotelSearchHelper instance = null;

		/// <summary>
		///  Instance of the singleton class with thread safety
		/// </summary>
		public static FsAndHotelSearchHelper Instance
		{
			get
			{
				// Double-checked locking: the lock is taken only while no instance exists, and the
				// inner check stops two threads that both passed the outer one from creating two
				// instances.
				if (instance == null)
				{
					lock (padlock)
					{
						if (instance == null)
						{
							instance = new FsAndHotelSearchHelper();
						}
					}
				}
				return instance;
			}
		}

		internal List<LowCostFareResponse> LowCostFareResponse { get; set; }

		public bool DoSearchFsAndHotel(FsAndHotelContainerViewModel viewModel)
		{
			bool flightResult = false;
			bool hotelResult = false;
			if (viewModel != null)
			{
				TEControl teControl = UIHelper.Instance.GetTopTEControl(true);
				UIHelper.Instance.EnsureTEControlIsVisible(teControl);
				// This is set before either search runs, and HotelSearch keeps a title that is
				// already set, so the hotel entry also carries this combined title.
				teControl.SourceUIForCrytpicEntry = Resources.FS_AND_HOTEL_SEARCH_TITLE;
				flightResult = AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch(viewModel.AirAvailabilityAndFsViewModel, teControl);
				if (flightResult)
				{
					// The hotel arrival is replaced only when it falls on the flight's start day,
					// both cities match and the top terminal has a recorded date. For example,
					// start and arrival on 3 May, DFW on both sides and a recorded first-option
					// arrival of 4 May 06:10 give a hotel arrival of 4 May 06:10.
					if (viewModel.AirAvailabilityAndFsViewModel.StartDate.ToShortDateString().Equals(viewModel.HotelSearchViewModel.ArrivalDate.ToShortDateString())
						&& viewModel.HotelSearchViewModel.CityComboControlVM.SelectedCity != null
						&& viewModel.AirAvailabilityAndFsViewModel.CityComboControlVMDestination.SelectedCity.IataCode.Equals(viewModel.HotelSearchViewModel.CityComboControlVM.SelectedCity.IataCode)
						&& SearchHelper.LastShoppingArrivalDateFirstOption != null
						&& SearchHelper.LastShoppingArrivalDateFirstOption.ContainsKey(teControl)
						&& !DateTime.MinValue.Equals(SearchHelper.LastShoppingArrivalDateFirstOption[teControl]))
					{
						viewModel.HotelSearchViewModel.ArrivalDate = SearchHelper.LastShoppingArrivalDateFirstOption[teControl];
					}
					teControl = UIHelper.Instance.GetBottomTEControl(true);
					teControl.SourceUIForCrytpicEntry = Resources.FS_AND_HOTEL_SEARCH_TITLE;
					hotelResult = HotelSearchHelper.HotelSearch(viewModel.HotelSearchViewModel, teControl);
				}
				// teControl is still the top control when the flight search failed and is the
				// bottom one otherwise, so only that control is reset here.
				teControl.SourceUIForCrytpicEntry = string.Empty;
			}
			return flightResult && hotelResult;
		}

		/// <summary>
		/// Returns the arrival date from the Focalpoint Shopping response
		/// </summary>
		/// <param name="focalpointShoppingResponse"></param>
		/// <returns></returns>
		internal static DateTime GetFirstArrivalDate(LowCostFareResponse focalpointShoppingResponse)
		{
			AirfareQuote firstFareQuote = focalpointShoppingResponse.FareQuotes.First();
			// Takes the end time of the last segment of the first solution. First throws
			// InvalidOperationException when any of these lists is empty.
			DateTime date = ((Segment)firstFareQuote.OriginDestinations.First().Solutions.First().Segments.Last()).EndDateTime;

			return date;
		}
	}
}
