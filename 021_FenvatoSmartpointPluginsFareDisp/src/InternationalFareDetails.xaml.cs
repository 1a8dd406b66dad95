/*
 * Turns one AirTariff into a span of fixed-width fare text that XAML binds to through DataContext.
 * The constructor sets Tariff before the format steps, because each of them reads it. The advance
 * purchase, min/max stay and seasons steps each keep either the plain run or the link in Inlines,
 * depending on whether the text is blank. Mileage/routing, day-of-week and time-of-day rules
 * become single letters.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
	public partial class InternationalFareDetails : Span
	{
		public InternationalFareDetails(AirTariff tariff)
		{
			InitializeComponent();
            DataContext = this;
			Tariff = tariff;
			FormatBookingClass();
			FormatAdvancePurchase();
			FormatMinMaxText();
			FormatSeasonsText();
			MileageOrRoutingText = Tariff.MileageBasedFare ? "M" : "R";
			DayOfWeekRestraints = Tariff.DayOfWeekRestrictions ? "D" : string.Empty;
			TimeOfDayRestraints = Tariff.FlightTimeOfDayRestrictions ? "T" : string.Empty;
		}

		public AirTariff Tariff { get; set; }

		public string BookingClass { get; private set; }

		public string AdvancePurchase { get; private set; }

		public string MinMaxText { get; private set; }

		public string SeasonsText { get; private set; }

		public string MileageOrRoutingText { get; private set; }

		public string DayOfWeekRestraints { get; private set; }

		public string TimeOfDayRestraints { get; private set; }

		private void FormatBookingClass()
		{
			string bookingClass = Tariff.BookingClass != null ? Tariff.BookingClass.Trim() : string.Empty;
			// A booking class of "00" is shown as blank.
			if (bookingClass == "00")
			{
				bookingClass = string.Empty;
			}
			BookingClass = bookingClass;
		}

		private void FormatAdvancePurchase()
		{
			string cardRule = Tariff.AdvancePurchaseRule.EmptyIfNull().Trim();
			string canxRule = Tariff.FurtherAdvancePurchaseRulesApply ? "+" : string.Empty;
			// An "||" rule without the further-rules flag shows only "+", so it formats as "   +".
			if (cardRule == "||" && canxRule == string.Empty) 
			{
				cardRule = string.Empty;
				canxRule = "+";
			}
			else if (cardRule == "--" || cardRule == "||")
			{
				cardRule = string.Empty;
			}
			// Leading zeros are dropped and the value is right-aligned to three characters, so
			// "007" becomes "  7" and "000" becomes blank.
			cardRule = cardRule.TrimStart(new char[]{'0'}).PadLeft(3, ' ');
			// An empty suffix becomes one space, so the field is always at least four characters
			// wide.
			canxRule = canxRule.PadLeft(1, ' ');
			AdvancePurchase = cardRule + canxRule;
			// When the text is blank, the link is removed and the plain run stays; otherwise the
			// run is removed.
			if (string.IsNullOrEmpty(AdvancePurchase.Trim()))
			{
				Inlines.Remove(AdvancePurchaseLink);
			}
			else
			{
				Inlines.Remove(AdvancePurchaseRun);
			}
		}

		private void FormatMinMaxText()
		{
			string min = Tariff.MinimumStayRule.EmptyIfNull().Trim().TrimStart(new char[]{'0'});
			string max = Tariff.MaximumStayRule.EmptyIfNull().Trim().TrimStart(new char[]{'0'});
			// "--" means no limit and is shown as blank, while "||" is shown as "++".
			if (min == "--")
			{
				min = string.Empty;
			}
			else if (min == "||")
			{
				min = "++";
			}
			if (max == "--")
			{
				max = string.Empty;
			}
			else if (max == "||")
			{
				max = "++";
			}
			// If min is "7" and max is blank, the result is " 7/    ".
			string sep = min != string.Empty || max != string.Empty ? "/" : " ";
			MinMaxText = min.PadLeft(2, ' ') + sep + max.PadRight(4, ' ');
			if (string.IsNullOrEmpty(MinMaxText.Trim()))
			{
				Inlines.Remove(MinMaxLink);
			}
			else
			{
				Inlines.Remove(MinMaxRun);
			}
		}

		private void FormatSeasonsText()
		{
			string startSeason = string.Empty;
			string endSeason = string.Empty;
			// Only the first season rule is used, split at '-', so "A-B" gives start "A" and end
			// "B".
			string[] seasons = (Tariff.SeasonsRules.Count > 0 ? Tariff.SeasonsRules[0] : null).EmptyIfNull().Split(new char[]{'-'});
			if (seasons.Length > 0)
			{
				startSeason = seasons[0].Trim();
				endSeason = seasons.Length > 1 ? seasons[1].Trim() : string.Empty;
			}
			string sep = startSeason != string.Empty || endSeason != string.Empty ? "-" : " ";
			// With no season, this gives thirteen spaces, which counts as blank and removes the
			// link.
			SeasonsText = startSeason.PadRight(6, ' ') + sep + endSeason.PadRight(6, ' ');
			if (string.IsNullOrEmpty(SeasonsText.Trim()))
			{
				Inlines.Remove(SeasonsLink);
			}
			else
			{
				Inlines.Remove(SeasonsRun);
			}
		}
	}
}
