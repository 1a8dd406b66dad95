/*
 * Resolves fare rule text for a fare-and-schedule line in one of two ways. It either asks the
 * Elsavan communication factory for a summary, or fetches all rule paragraphs of a line once,
 * caches them in general storage by line number and filters them by the requested categories.
 * Requested categories arrive as one string of numbers, names and hyphen ranges, which are turned
 * into paragraph numbers through a name table built on first use. The plugin first calls
 * SetFareScheduleSegementInfoForFQRD to fill the request's route, date, fare basis and carrier,
 * and only then calls GetFareRules.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareRules
{
	public class FareScheduleRulesHelper
	{
		/// <summary>
		/// The outer key is the request's line number, and the inner map goes from paragraph number
		/// to that paragraph's text lines. The map is re-read from general storage on each load, so
		/// cached lines outlive a single helper instance.
		/// </summary>
		private Dictionary<string, Dictionary<int, List<string>>> fareRuleParagraphs; // Key: LineNumber, Value: List of Paragraph Numbers with Paragraph Information as string
		/// <summary>
		/// Stays null until the first name lookup, when LoadCategoryCodes builds it.
		/// </summary>
		private Dictionary<string, int> categoryCodes; // Key: Name of the Category, Value: Corresponding paragraph Number

		/// <summary>
		/// The stored map is reused when present, and an empty map is used otherwise. The host is
		/// queried only when the line is not cached yet, so repeated requests for one line cost a
		/// single call.
		/// </summary>
		private void LoadAllFareRules(FareRulesRequest fareRulesRequest)
		{
			var generalValue = CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY);
			if (generalValue != null)
			{
				fareRuleParagraphs = generalValue as Dictionary<string, Dictionary<int, List<string>>>;
			}

			if (fareRuleParagraphs == null)
			{
				fareRuleParagraphs = new Dictionary<string, Dictionary<int, List<string>>>();
			}

			if (!fareRuleParagraphs.ContainsKey(fareRulesRequest.LineNumber))
			{
				var elsavanFactory = (ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
				// AllParagraphRequested is forced to true so the whole rule set is fetched, then
				// restored so the caller's request keeps its own mode for the branches that
				// follow.
				var originalValue = fareRulesRequest.AllParagraphRequested;
				fareRulesRequest.AllParagraphRequested = true;
				var rulesinfo = elsavanFactory.GetFareRules(fareRulesRequest) as Dictionary<int, List<string>>;
				fareRulesRequest.AllParagraphRequested = originalValue;
				// An empty or non-dictionary result is not cached. The line then stays absent and
				// GetFareRules falls through to the direct summary call.
				if (rulesinfo == null || !rulesinfo.Any())
				{
					return;
				}

				fareRuleParagraphs.Add(fareRulesRequest.LineNumber, rulesinfo);
				CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY, fareRuleParagraphs);
			}
		}

		private ReadOnlyCollection<string> GetRulesInfoOrSummary(FareRulesRequest fareRulesRequest)
		{
			ReadOnlyCollection<string> ruleInfoOrSummary = null;
			var elsavanFactory = (ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
			ruleInfoOrSummary = ((SessionedCommunicationFactory)elsavanFactory).GetFareRulesSummary(fareRulesRequest);
			return ruleInfoOrSummary;
		}

		/// <summary>
		/// Sources are tried in order. A summary request goes straight to the host. An
		/// all-paragraphs request returns every cached paragraph flattened into one list. A
		/// category list returns only the matching paragraphs. Anything else, including a line
		/// whose rules could not be loaded, falls back to GetRulesInfoOrSummary.
		/// </summary>
		public ReadOnlyCollection<string> GetFareRules(FareRulesRequest fareRulesRequest)
		{
			if (fareRulesRequest.SummaryRuleDisplayRequested)
			{
				return GetRulesInfoOrSummary(fareRulesRequest);
			}

			if (fareRulesRequest.AllParagraphRequested)
			{
				LoadAllFareRules(fareRulesRequest);
				if (fareRuleParagraphs.TryGetValue(fareRulesRequest.LineNumber, out Dictionary<int, List<string>> paraGraphs))
				{
					return paraGraphs.SelectMany(x => x.Value).ToList().AsReadOnly();
				}
			}

			if (!string.IsNullOrEmpty(fareRulesRequest.Categories))
			{
				LoadAllFareRules(fareRulesRequest);
				var paragraphNumbers = GetParagraphNumbers(fareRulesRequest.Categories);
				if (fareRuleParagraphs.TryGetValue(fareRulesRequest.LineNumber, out Dictionary<int, List<string>> paraGraphs))
				{
					// For example, categories "MIN,16" give paragraphs 6 and 16, so only those two
					// entries' lines are returned; requested numbers that are not in the cache
					// contribute nothing.
					return paraGraphs.Where(x => paragraphNumbers.Contains(x.Key)).SelectMany(x => x.Value).ToList().AsReadOnly();
				}
			}

			return GetRulesInfoOrSummary(fareRulesRequest);
		}

		private List<int> GetParagraphNumbers(string categories)
		{
			var paragraphNumbers = new List<int>();
			var paragraphRange = new List<int>();
			// Splitting on '.', ',', '+' and '/' turns "ADV.5-7" into "ADV" and "5-7".
			var categoriesArray = categories.Split(new char[] { '.', ',', '+', '/' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string category in categoriesArray.Where(st => !st.Contains('-')))
			{
				int paragraphNumber = GetParagraphNumber(category);
				if (paragraphNumber >= 0)
				{
					paragraphNumbers.Add(paragraphNumber);
				}
			}

			// Hyphenated pieces are split into their endpoints, which are pooled and expanded
			// below. For example, "5-7" gives endpoints 5 and 7, and the span adds 5, 6 and 7.
			var paragraphRanges = categoriesArray.Where(st => st.Contains("-")).SelectMany(st => st.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
			if (paragraphRanges.Any())
			{
				foreach (var categoryRange in paragraphRanges)
				{
					int paragraphNumber = GetParagraphNumber(categoryRange);
					if (paragraphNumber >= 0)
					{
						paragraphRange.Add(paragraphNumber);
					}
				}
			}

			if (paragraphRange.Any(x => x >= 0))
			{
				var min = paragraphRange.Min();
				var max = paragraphRange.Max();
				// Endpoints that resolve to the same number, or a piece like "9-" that leaves only
				// "9", add that number once.
				if (max != min)
				{
					paragraphNumbers.AddRange(Enumerable.Range(min, (max + 1 - min)));
				}
				else
				{
					paragraphNumbers.Add(max);
				}
			}

			// Duplicates produced by overlapping names and ranges are removed here.
			return paragraphNumbers.Where(num => num >= 0).Distinct().ToList();
		}

		/// <summary>
		/// Digits parse directly, so "16" gives 16 without touching the table. Anything else is
		/// looked up by name, and -1 marks an unknown name that callers drop.
		/// </summary>
		private int GetParagraphNumber(string category)
		{
			var paragraphNumber = -1;
			if (int.TryParse(category, out paragraphNumber))
			{
				return paragraphNumber;
			}

			if (categoryCodes == null || !categoryCodes.Any())
			{
				LoadCategoryCodes();
			}

			if (categoryCodes.TryGetValue(category, out paragraphNumber))
			{
				return paragraphNumber;
			}

			return -1;
		}

		/// <summary>
		/// Asks the plugin command GetFareScheduleSegmentDetails for the segment and fare behind
		/// the request's line number, then copies them into the request. It returns false, leaving
		/// the request unchanged, when there is no result, no fare schedule, or a null segment or
		/// fare.
		/// </summary>
		internal bool SetFareScheduleSegementInfoForFQRD(FareRulesRequest fareRulesRequest)
		{
			if (fareRulesRequest == null)
			{
				return false;
			}

			var parameters = new Dictionary<string, object>();
			parameters.Add("Terminal", UIHelper.Instance.CurrentTEControl);
			parameters.Add("SegmentNumber", fareRulesRequest.LineNumber);
			var resultParam = CoreHelper.Instance.InvokePluginCommand("GetFareScheduleSegmentDetails", parameters);

			if (resultParam == null)
			{
				return false;
			}

			var fsExist = (bool)resultParam["FareScheduleExists"];
			if (!fsExist || (resultParam.ContainsKey("Segment") && resultParam["Segment"] == null) || (resultParam.ContainsKey("Fare") && resultParam["Fare"] == null))
			{
				return false;
			}

			var fsAirSegment = (AirSegment)resultParam["Segment"];
			var fsDispFare = (FareScheduleDisplayFare)resultParam["Fare"];

			var fsconnGrp = fsAirSegment.GetConnectionGroup();
			// Origin, date and carrier come from the first segment of the connection group and the
			// destination from its last, so a connecting trip A-B-C yields A to C.
			fareRulesRequest.Origin = fsconnGrp[0].Origin;
			fareRulesRequest.Destination = fsconnGrp[fsconnGrp.Count - 1].Destination;
			fareRulesRequest.DepartureDate = fsconnGrp[0].StartDateTime;
			fareRulesRequest.FareBasis = fsDispFare.FareBasis;
			fareRulesRequest.CarrierCode = fsconnGrp[0].Carrier;
			fareRulesRequest.ActionCode = "034";
			return true;
		}

		/// <summary>
		/// Keys are matched case-sensitively. Numbers missing from the table, such as 24, 27 and
		/// 28, can only be requested as digits.
		/// </summary>
		private void LoadCategoryCodes()
		{
			categoryCodes = new Dictionary<string, int>()
			{
				{ "APP", 0 },
				{ "WHO", 1 },
				{ "DAY", 2 },
				{ "SEA", 3 },
				{ "FLT", 4 },
				{ "ADV", 5 },
				{ "MIN", 6 },
				{ "MAX", 7 },
				{ "STP", 8 },
				{ "TRF", 9 },
				{ "CMB", 10 },
				{ "B/O", 11 },
				{ "SUR", 12 },
				{ "ACC", 13 },
				{ "TVL", 14 },
				{ "TKT", 15 },
				{ "CHG", 16 },
				{ "HIP", 17 },
				{ "END", 18 },
				{ "CHD", 19 },
				{ "TUC", 20 },
				{ "AGT", 21 },
				{ "DSC", 22 },
				{ "MIS", 23 },
				{ "FBR", 25 },
				{ "GRP", 26 },
				{ "DEP", 29 },
				{ "VOL", 31 },
				{ "NET", 35 },
				{ "OTH", 90 },
			};
		}
	}
}
