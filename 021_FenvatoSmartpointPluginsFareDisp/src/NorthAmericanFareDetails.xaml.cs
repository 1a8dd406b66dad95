/*
 * Formats one North American tariff's rule fields into fixed-width strings for the markup to bind
 * to. The constructor stores the tariff and fills every text property before RemoveLinks reads
 * them. For each of min/max, travel dates and ticket dates, the span keeps either the hyperlink or
 * the plain run, depending on whether the text is only a placeholder. Dates in "MMdd" form are
 * shown as "ddMMM" in upper case, for example "0415" becomes "15APR".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Interaction logic for NorthAmericanFareDetails.xaml
    /// </summary>
    public partial class NorthAmericanFareDetails : Span
    {
        public NorthAmericanFareDetails(AirTariff tariff)
        {
            this.InitializeComponent();
            this.DataContext = this;

            Tariff = tariff;

            FormatAdvancePurchase();
            FormatMinMaxText();
            FormatPenaltiesText();
            FormatTravelDates();
            FormatTicketDates();
            // This must run last, because it trims texts set by the format calls above.
            RemoveLinks();
        }

        public AirTariff Tariff { get; set; }

        // FareDetails

        public string AdvancePurchase { get; private set; }
        public string MinMaxText { get; private set; }
        public string PenaltiesText { get; private set; }

        // FareDetails2
        // Travel Dates/Ticket Dates/Status

        public string TravelDatesText { get; private set; }
        public string TicketDatesText { get; private set; }

        #region Helper Methods

        /// <summary>
        /// Removes links that provide no detail
        /// </summary>
        private void RemoveLinks()
        {
            // The tariff's own "--" values give "--/-- " here, which trims to "--/--". The link is
            // then dropped and only the plain run remains. Any other value drops the run and keeps
            // the link.
            if (MinMaxText.Trim() == "--/--")
            {
                RemoveLink(MinMaxLink);
            }
            else
            {
                this.Inlines.Remove(this.MinMaxRun);
            }

            // This text is only "-/-" after trimming when both dates are missing and there is no
            // "C" flag. With the flag, "    -/-    C" trims to "-/-    C", so the link stays.
            if (TravelDatesText.Trim() == "-/-")
            {
                RemoveLink(TravelDatesLink);
            }
            else
            {
                this.Inlines.Remove(this.TravelDatesRun);
            }

            if (TicketDatesText.Trim() == "-/-")
            {
                RemoveLink(TicketDatesLink);
            }
            else
            {
                this.Inlines.Remove(this.TicketDatesRun);
            }
        }

        /// <summary>
        /// Removes link for the tariff
        /// </summary>
        private void RemoveLink(Hyperlink link)
        {
            this.Inlines.Remove(link);
        }

        /// <summary>
        /// Formats Advance purchase text
        /// </summary>
        private void FormatAdvancePurchase()
        {
            string advPurchase = Tariff.AdvancePurchaseRule.EmptyIfNull().Trim();
            string furtherAdvPurchase = Tariff.FurtherAdvancePurchaseRulesApply ? "+" : string.Empty;

            // "||" is only rewritten when no further rules apply. In that case "++" is padded to
            // "++ ". Other examples: "14" with further rules gives "14+", and an empty rule gives
            // three spaces.
            if (advPurchase == "||" && furtherAdvPurchase == string.Empty)
            {
                advPurchase = "++";
                furtherAdvPurchase = string.Empty;
            }

            // The result is always at least three characters: two right-aligned characters plus
            // the flag column.
            AdvancePurchase = advPurchase.PadLeft(2, ' ') + furtherAdvPurchase.PadRight(1, ' ');
        }

        /// <summary>
        /// Formats min/max text
        /// </summary>
        private void FormatMinMaxText()
        {
            // Both parts are trimmed and then padded. For example, "3" and "30" give " 3/30 ".
            MinMaxText =
                Tariff.MinimumStayRule.EmptyIfNull().Trim().PadLeft(2, ' ') + "/" +
                Tariff.MaximumStayRule.EmptyIfNull().Trim().PadRight(3, ' ');
        }

        /// <summary>
        /// Formats penalties text
        /// </summary>
        private void FormatPenaltiesText()
        {
            string penalties = Tariff.PenaltyInformation.EmptyIfNull();

            // Only an exact "||" becomes "++". The value is not trimmed, so surrounding spaces
            // prevent the match.
            if (penalties == "||")
            {
                penalties = "++";
            }

            PenaltiesText = penalties;
        }

        /// <summary>
        /// Formats travel date text
        /// </summary>
        private void FormatTravelDates()
        {            
            string firstDate = ParseDateSource(Tariff.FirstTravelDateText);
            string lastDate = ParseDateSource(Tariff.LastTravelDateText);
            string travelComplete = Tariff.TravelMustBeCompleteByLastTravelDate ? "C" : " ";

            // Each date is padded to five characters around the slash, followed by a one-character
            // column that holds "C" or a space.
            TravelDatesText = firstDate.PadLeft(5, ' ') + "/" + lastDate.PadRight(5, ' ') + travelComplete;
        }

        /// <summary>
        /// Formats ticket date text
        /// </summary>
        private void FormatTicketDates()
        {
            string firstDate = ParseDateSource(Tariff.FirstTicketDateText);
            string lastDate = ParseDateSource(Tariff.LastTicketDateText);

            TicketDatesText = firstDate.PadLeft(5, ' ') + "/" + lastDate.PadRight(5, ' ');
        }

        /// <summary>
        /// Parses and formats date source
        /// </summary>
        private string ParseDateSource(string sourceDate)
        {
            string sourceDateParsed = string.Empty;

            sourceDate = sourceDate.EmptyIfNull().Trim();

            if (String.IsNullOrEmpty(sourceDate))
            {
                sourceDateParsed = "-";
            }
            else
            {
                DateTime firstTravelDate = DateTime.MinValue;

                // TryParseExact leaves DateTime.MinValue in the out value when parsing fails. The
                // check below relies on that.
                DateTime.TryParseExact(sourceDate, "MMdd", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out firstTravelDate);

                // Input that does not match "MMdd" shows the "-" placeholder instead of a date.
                if (firstTravelDate == DateTime.MinValue)
                {
                    return "-";
                }

                sourceDateParsed = firstTravelDate.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture);
            }

            // Upper-casing turns the invariant month abbreviation, such as "Apr", into "APR".
            return sourceDateParsed.ToUpper();
        }
        #endregion // Helper Methods
    }
}
