/*
 * Collects the starting values for a hotel search from a booking: the city and dates around a
 * flight segment, the number of adults, rate access codes and rate categories read from hotel
 * remarks, and default rate codes from the hotel policy helper. The four-argument constructor
 * stores its inputs and then runs the loaders in a fixed order. Every loader writes only to the
 * internal properties, which callers read afterwards. The remark loaders share one approach: keep
 * remarks in categories H, HH or H*, apply a regex from settings, and take capture group 1 of each
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.TravelData;
using Converters = Fenvato.TravelData.Helpers.Converters;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Helpers
{
	public class HotelSearchCommon
	{
		/// <summary>
		/// LoadSegmentValues runs only when a segment is given, because it reads Segment without a
		/// null check. The rate loaders guard against a null BookingFile themselves.
		/// </summary>
		public HotelSearchCommon(BookingFile bookingFile, Segment segment, Segment nextSegment, HotelSearchViewModel hotelSearchViewModel)
		{
			Segment = segment;
			NextSegment = nextSegment;
			BookingFile = bookingFile;
			HotelSearchViewModel = hotelSearchViewModel;
            
            if (segment != null)
			{
				LoadSegmentValues();
			}

			LoadRateCodes();
			LoadDefaultRateCodes();
			LoadRateCategories();
		}

		/// <summary>
		/// Sets nothing, so every property keeps its default. The remark loaders return early
		/// because BookingFile is null.
		/// </summary>
		public HotelSearchCommon()
		{
		}

		internal string IataLocationCode { get; set; }

		internal string RateAccessCode1 { get; set; }

		internal string RateAccessCode2 { get; set; }

		internal string RateAccessCode3 { get; set; }

		internal string RateAccessCode4 { get; set; }

		internal List<string> DefaultRateAccessCodes { get; set; }

		internal string RateCategory1 { get; set; }

		internal string RateCategory2 { get; set; }

		internal string RateCategory3 { get; set; }

		internal int AdultNumber { get; set; }

		internal DateTime? StartDate { get; set; }

		internal DateTime? EndDate { get; set; }

		private BookingFile BookingFile { get; set; }

		private Segment Segment { get; set; }

		private Segment NextSegment { get; set; }

		private HotelSearchViewModel HotelSearchViewModel { get; set; }

		/// <summary>
		/// The check-in date is the flight's EndDateTime and check-out is the next segment's
		/// StartDateTime. The type tests match the exact runtime type, so a subclass of either
		/// segment type reads no values and keeps one adult.
		/// </summary>
		internal void LoadSegmentValues()
		{
			IataLocation iataLocation = null;
			DateTime tempStartDate = DateTime.MinValue;
			DateTime tempEndDate = DateTime.MinValue;
			int passengerNumber = 1;

			if (Segment.GetType().Equals(typeof(OpenAirSegment)))
			{
				OpenAirSegment openAirSegment = (OpenAirSegment)Segment;
				iataLocation = openAirSegment.Destination;
				tempStartDate = openAirSegment.StartDateTime;
				tempEndDate = openAirSegment.EndDateTime;
				passengerNumber = openAirSegment.NumberOfSeats;
			}
			else if (Segment.GetType().Equals(typeof(AirSegment)))
			{
				AirSegment airSegment = (AirSegment)Segment;
				iataLocation = airSegment.Destination;
				tempEndDate = airSegment.EndDateTime;
				tempStartDate = airSegment.StartDateTime;
				passengerNumber = airSegment.NumberOfSeats;
			}

			if (iataLocation != null)
			{
				IataLocationCode = iataLocation.Code;
			}

			StartDate = tempEndDate;
			if (NextSegment != null)
			{
				EndDate = NextSegment.StartDateTime;
			}

			// DateTime.MinValue means the segment gave no date. Example: if the end time is unset
			// but the start time is set, the start time is used; if both are unset, StartDate
			// becomes null.
			if (StartDate.Equals(DateTime.MinValue))
			{
				if (!tempStartDate.Equals(DateTime.MinValue))
				{
					StartDate = tempStartDate;
				}
				else
				{
					StartDate = null;
				}
			}

			// EndDate stays null when there is no next segment, and Equals on an empty nullable
			// returns false, so this only clears an unset next-segment start.
			if (EndDate.Equals(DateTime.MinValue))
			{
				EndDate = null;
			}

			AdultNumber = passengerNumber;
		}

		internal void LoadRateCategories()
		{
			if (BookingFile != null && BookingFile.Remarks != null)
			{
				string rateCategoryPattern = Settings.Default.HotelRateCategoryPattern;
				if (!String.IsNullOrEmpty(rateCategoryPattern))
				{
					var statusCodeList = new List<string>()
					{
						"H", "HH", "H*"
					};

					// A match that runs past the two-second timeout throws
					// RegexMatchTimeoutException out of the constructor.
					var rateCategoryRegex = new Regex(rateCategoryPattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2));
					var matches = BookingFile.Remarks
						.Where(r => statusCodeList.Contains(r.Category) && rateCategoryRegex.IsMatch(r.Text)).ToList();
					if (matches.Any())
					{
						List<string> rateCategory;
						// One matching remark may list several values in group 1, which are split
						// on the separator character from settings. With a comma separator, "A,B"
						// gives ["A","B"]. Several matching remarks give one value each, from at
						// most the first three.
						if (matches.Count() == 1)
						{
							rateCategory = rateCategoryRegex
							.Match(matches.First().Text).Groups[1].Value
							.Split(Settings.Default.PatternSeparatorChar).ToList();
						}
						else
						{
							rateCategory = matches.Take(3)
								.Select(m => rateCategoryRegex.Match(m.Text).Groups[1].ToString()).ToList();
						}

						if (rateCategory.Any())
						{
							SetRateCategoryFields(rateCategory);
						}
					}
				}
			}
		}

		internal void LoadRateCodes()
		{
			if (BookingFile != null && BookingFile.Remarks != null)
			{
				string rateCodePattern = Settings.Default.HotelRateCodePattern;
				if (!string.IsNullOrEmpty(rateCodePattern))
				{
					var statusCodeList = new List<string>()
					{
						"H", "HH", "H*"
					};

					var rateCodeRegex = new Regex(rateCodePattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2));
					var matches = BookingFile.Remarks.Where(r => statusCodeList.Contains(r.Category) && rateCodeRegex.IsMatch(r.Text)).ToList();
					if (matches.Any())
					{
						List<string> rateCode;
						// Same shape as the category loader, but up to four remarks are read
						// because there are four rate access code slots.
						if (matches.Count() == 1)
						{
							rateCode = rateCodeRegex
							.Match(matches.First().Text).Groups[1].Value
							.Split(Settings.Default.PatternSeparatorChar).ToList();
						}
						else
						{
							rateCode = matches
							.Take(4)
							.Select(m => rateCodeRegex.Match(m.Text).Groups[1].ToString()).ToList();
						}

						if (rateCode.Any())
						{
							SetRateCodeFields(rateCode);
						}
					}
				}
			}
		}

		internal void LoadDefaultRateCodes()
		{
			var defaultValueFromPolicy = new List<string>();
			// Whatever the list holds after the policy call is copied, so DefaultRateAccessCodes
			// is a separate list from the one passed in.
			PolicyIntegrationHelper.Instance.SetHotelPolicies(defaultValueFromPolicy);
			DefaultRateAccessCodes = new List<string>(defaultValueFromPolicy);
		}

		internal void SetRateCodeFields(List<string> rateCodes)
		{
			if (rateCodes.Any())
			{
				int rateCodeCount = 0;
				// The counter maps list position to a slot. Entries past the fourth match no case
				// and are dropped, which also trims a long split list from a single remark.
				rateCodes.ForEach(r =>
				{
					switch (++rateCodeCount)
					{
						case 1:
							RateAccessCode1 = r;
							break;
						case 2:
							RateAccessCode2 = r;
							break;
						case 3:
							RateAccessCode3 = r;
							break;
						case 4:
							RateAccessCode4 = r;
							break;
					}
				});
			}
		}

		internal void SetRateCategoryFields(List<string> rateCategories)
		{
			if (rateCategories.Any())
			{
				int rateCategoryCount = 0;
				// Each value goes through Converters.GetRateCategoryCode before it is stored. Only
				// the first three values are kept.
				rateCategories.ForEach(r =>
				{
					switch (++rateCategoryCount)
					{
						case 1:
							RateCategory1 = Converters.GetRateCategoryCode(r);
							break;
						case 2:
							RateCategory2 = Converters.GetRateCategoryCode(r);
							break;
						case 3:
							RateCategory3 = Converters.GetRateCategoryCode(r);
							break;
					}
				});
			}
		}
	}
}
