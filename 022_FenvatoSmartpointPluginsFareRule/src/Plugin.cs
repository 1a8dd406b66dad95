/*
 * Intercepts fare rule terminal entries before they are sent and parses them with the cryptic
 * converter for the terminal's primary language. It then fetches the rule lines and shows them in
 * the terminal as a document with a link back to the previous display. Handling starts only after
 * Smartpoint signals ready, when the pre-send handler and the entry patterns are registered. The
 * display the rules came from is read from the general storage value LastCommandForFareRule, and
 * without it entries pass through untouched. Parsed entries are saved under LastFareRuleCommand so
 * that a Garrino repeat entry can replay them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.CrypticConverter;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareRules
{
	[SmartPointPluginAttribute(
		Id = "{A0ECAA9D-E8FA-4BDB-B365-3D47AEC5F8DF}",
		Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
		Developer = "Sam Sample",
		Company = "Fenvato, Inc",
		Description = "Captures entries beginning with $V for Apollo and FN* for Elsavan and executes and displays Fare Rules")]

	public class Plugin : HostPlugin
	{
		/// <summary>
		/// Copied from general storage for each captured entry. It then drives the routing, the
		/// back link label and the back command.
		/// </summary>
		private LastCommandForFareRule lastCommandForFareRule;

		public override void Execute()
		{
			CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
		}

		private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
		{
			CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;

			AddTerminalEntryAllowedExpression("^(FN\\*).*");
			AddTerminalEntryAllowedExpression("^(\\$V[0-9]{1,3}).*");
			//4F.R For Garrino
			AddTerminalEntryAllowedExpression("^(4F[.]R).*");
			//Menu and help entries on a fare rule line are not captured
			AddTerminalEntryDisallowedExpression("^(4F[.]R[0-9]{1,3}).*(MENU|HELP)");

		}

		private void OnTerminalPreSend(object sender, TerminalEventArgs e)
		{
			// Entries that do not match return here with no state changed.
			if (!TerminalEntryIsMatch(e.TerminalEntry))
				return;

			var data = CoreHelper.Instance.GetObjectFromGeneralStorage("LastCommandForFareRule");
			if (data == null)
				return;

			lastCommandForFareRule = (LastCommandForFareRule)data;

			var currentEntry = e.TerminalEntry;
			// From here on the plugin owns the entry: it is blanked and flagged handled before
			// parsing, and parse or fetch failures below are raised as exceptions carrying the
			// original text.
			e.TerminalEntry = string.Empty;
			e.Handled = true;

			//In Garrino, 4F.R* repeats the last fare rule command
			if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino && currentEntry.Contains("4F.R*"))
			{
				// For example, after "4F.R3" an entry of "4F.R*" runs "4F.R3" again. If nothing is
				// stored yet, an exception is thrown.
				currentEntry = GetLastFareRuleCommand();
				if (string.IsNullOrEmpty(currentEntry))
				{
					throw new InvalidCrypticEntryException("No Previous Fare Rule Command");
				}
			}

			//process the line
			var primaryLanuage = UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl);
			var conversionFactory = ConversionFactory.CreateFactory(primaryLanuage);
			var request = conversionFactory.ParseFareRulesCrypticRequest(currentEntry);
			if (request != null)
			{
				// Only entries that parsed are stored as the last command, so an entry that failed
				// to parse is never replayed.
				request.CommandType = lastCommandForFareRule;
				if (!string.IsNullOrEmpty(currentEntry))
				{
					CoreHelper.Instance.StoreValueInGeneralStorage("LastFareRuleCommand", currentEntry);
				}

			}
			else
			{
				throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", currentEntry);
			}
			ReadOnlyCollection<string> tempfareRuleLines = null;

			// request is always set here; an entry that did not parse was reported above.
			if (lastCommandForFareRule == LastCommandForFareRule.FareAndScheduleDisplay && !string.IsNullOrEmpty(request.LineNumber) && UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan)
			{
				var fareRulesHelper = new FareScheduleRulesHelper();
				if (!fareRulesHelper.SetFareScheduleSegementInfoForFQRD(request))
				{
					throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", currentEntry);
				}

				// Only Elsavan rules requested after a shopping display go through the paragraph
				// cache; every other case asks the reservation system directly.
				tempfareRuleLines = fareRulesHelper.GetFareRules(request);
			}
			else
			{
				// In every other case, the summary flag selects GetFareRulesSummary and otherwise
				// the multi-display fetch is used.
				var sessionedFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

				if (request.SummaryRuleDisplayRequested)
				{
					tempfareRuleLines = sessionedFactory.GetFareRulesSummary(request);

				}
				else
				{
					tempfareRuleLines = sessionedFactory.GetFareRulesUsingFareQuoteMultiDisplay(request);

				}
			}


			// A null or empty result leaves the terminal content as it was.
			if (tempfareRuleLines != null && tempfareRuleLines.Any())
			{
				DisplayFareRules(tempfareRuleLines);
			}
		}

		internal static string GetLastFareRuleCommand()
		{
			// Get the last fare rule command from the cache
			var cache = CoreHelper.Instance.GetObjectFromGeneralStorage("LastFareRuleCommand");
			return cache == null ? "" : cache.ToString();
		}



		private void DisplayFareRules(ReadOnlyCollection<string> tempfareRuleLines)
		{
			// The lines are copied so the original collection stays intact for the single-line
			// check below, and the SOM marker goes first in the displayed lines.
			var fareRuleLines = tempfareRuleLines.ToList();
			fareRuleLines.Insert(0, CoreHelper.Instance.SOM);
			FlowDocument floDoc = null;
			// Runs before the document is built because for Garrino it rewrites the lines
			// themselves, removing the category numbers.
			var aReg = EliminateCategoryNumberIntoFareRulesHeaderForGarrino(ref fareRuleLines, @"(?<=^0?(5|6|7|14|16|31){1}\.\s).*");
			// A lone NEED FARE or NEED TARIFF DISPLAY message is shown without a back command. The
			// check uses the original count, which the inserted SOM line does not affect.
			if (tempfareRuleLines.Count == 1 && (tempfareRuleLines.First().Contains("NEED FARE DISPLAY") || tempfareRuleLines.First().Contains("NEED TARIFF DISPLAY")))
			{
				floDoc = UIHelper.Instance.CreateFlowDocumentWithContent(UIHelper.Instance.CurrentTEControl, fareRuleLines, null, true);
			}
			else
			{
				floDoc = UIHelper.Instance.CreateFlowDocumentWithContent(UIHelper.Instance.CurrentTEControl, fareRuleLines, GetPreviousDisplayCommand(), lastCommandForFareRule == LastCommandForFareRule.FareAndScheduleDisplay ? NonLocalizableResources.BACK_TO_FARE_AND_SCHEDULE_DISPLAY : NonLocalizableResources.BACK_TO_FARE_DISPLAY_LINK);
			}
			UIHelper.Instance.SetTerminalContent(UIHelper.Instance.CurrentTEControl, floDoc);
			// The pattern returned earlier highlights the category headers in the displayed
			// document.
			SmartpointAttachProperties.SetHighLigthedRegex(UIHelper.Instance.CurrentTEControl.TerminalRTB.Document, aReg);
		}

		/// <summary>
		/// Removes the category number from the category header lines for Garrino and returns the pattern that highlights those headers
		/// </summary>
		/// <param name="rulesLines"></param>
		/// <param name="regExText"></param>
		/// <returns></returns>
		private string EliminateCategoryNumberIntoFareRulesHeaderForGarrino(ref List<string> rulesLines, string regExText)
		{
			var isItGarrino = UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino;
			var garrinoCategoryPrefix = string.Empty;
			if (isItGarrino)
			{
				// lines starting with a two-digit category number
				var tempRuleLines = rulesLines.FindAll(x => Regex.IsMatch(x, @"^([0-9]{2})\.\s", RegexOptions.IgnoreCase));
				if (tempRuleLines.Any())
				{
					// The highlight pattern is built from the headers before their numbers are
					// stripped, because regExText needs the number. For example, "05. ADVANCE RES"
					// matches ^0?(5|...)\.\s; Substring(3) drops "05." and TrimStart removes the
					// space, so the pattern becomes "^(ADVANCE RES|...)".
					var garrinoRules = tempRuleLines.FindAll(y => Regex.IsMatch(y, regExText, RegexOptions.IgnoreCase));
					if (garrinoRules.Any())
					{
						garrinoCategoryPrefix = garrinoRules.Select(s => s.Substring(3).TrimStart()).Aggregate((a, x) => a + "|" + x);
					}
					//replace each of these lines without its category number
					foreach (var item in tempRuleLines)
					{
						// Every line equal to the header, duplicates included, is replaced. The
						// list is rebuilt for each header and reassigned through ref, so the
						// caller sees the stripped lines.
						rulesLines = rulesLines.Select(s => s == item ? item.Substring(3).TrimStart() : s).ToList();
					}
				}
			}
			// when replacing is not required have to keep going with normal logic
			if (!isItGarrino)
			{
				// Other systems keep their lines unchanged and use the numeric pattern as given.
				return regExText;
			}
			return $@"^({garrinoCategoryPrefix})";
		}

		/// <summary>
		/// The fare-and-schedule display gets ShowLastFareScheduleResponse and every other origin
		/// gets ShowLastFareDisplayResponse, each passed the current terminal.
		/// </summary>
		private ICommand GetPreviousDisplayCommand()
		{
			if (lastCommandForFareRule == LastCommandForFareRule.FareAndScheduleDisplay)
				return new RelayCommand(x =>
				{
					var parameters = new Dictionary<string, object>(1);
					parameters.Add("Terminal", UIHelper.Instance.CurrentTEControl);
					CoreHelper.Instance.InvokePluginCommand("ShowLastFareScheduleResponse", parameters, this);
				});
			else
				return new RelayCommand(x =>
				{
					var parameters = new Dictionary<string, object>(1);
					parameters.Add("Terminal", UIHelper.Instance.CurrentTEControl);
					CoreHelper.Instance.InvokePluginCommand("ShowLastFareDisplayResponse", parameters, this);
				});
		}

		/// <summary>
		/// Drops the cached paragraphs from general storage so that the next
		/// FareScheduleRulesHelper fetches every line again, and returns no result.
		/// </summary>
		[PluginInvokedMethod(Command = "ClearFareScheduleRules")]
		public static Dictionary<string, object> ClearFareScheduleRules(IPlugin pluginSender, Dictionary<string, object> parameters)
		{
			CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.FARE_SCHEDULE_RULES_PARAGRAPHS_KEY);
			return null;
		}
	}
}
