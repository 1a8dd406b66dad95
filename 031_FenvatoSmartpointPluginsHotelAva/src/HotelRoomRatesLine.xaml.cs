/*
 * Renders one room-rate line of hotel availability results as an inline span and handles clicks on
 * its amount and currency. The constructor copies display strings from the room's first pricing
 * entry and derives the approximate total, the guarantee letter and the matched-extras text. It
 * then binds to itself and builds the rate description block. Sections with nothing to show are
 * removed from Inlines rather than left empty. Clicking the amount opens a rate rules screen for
 * this room, and clicking the currency toggles a decoded currency name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Search;
using System.Globalization;
using System.Resources;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public partial class HotelRoomRatesLine : Span
    {
        /// <summary>
        /// Records whether the currency decode is currently shown. It is flipped on every currency
        /// click.
        /// </summary>
        bool showCurrencyDecode;
        public int LineNumber { get; private set; }
        public HotelRoom Room { get; private set; }
        public string Amount { get; private set; }
        public string CurrencyCode { get; private set; }
        public string CurrencyName { get; private set; }
        public HotelSearch SearchParameters { get; private set; }
        public string ApproximateTotal { get; private set; }
        public string RoomGuarantee { get; private set; }
        public string Matches { get; private set; }
        public HotelProperty Property { get; private set; }

        /// <summary>
        /// One-character flag that keeps the column width constant: "+" when the room has
        /// inside-availability-only rates, otherwise a space.
        /// </summary>
        public string InsideLinkParticipant 
        { 
            get
            {
                if (Room.InsideAvailabilityRatesOnly)
                    return "+";   
                return " "; 
            }
        }

        /// <summary>
        /// Uses the same fixed-width pattern: "@" when the rate changes during the stay, otherwise
        /// a space.
        /// </summary>
        public string RateChangeIndicator
        {
            get
            {
                if (Room.RateChangesDuringStay)
                    return "@";
                return " ";
            }
        }

        public int? InsertAfter { get; set; }

        public HotelRoomRatesLine(int lineNumber, HotelRoom room, HotelSearch searchParameters, HotelProperty property, int? insertAfter)
        {
            InitializeComponent();

            LineNumber = lineNumber;
            Room = room;
            Property = property;
            SearchParameters = searchParameters;
            // Pricing must hold at least one entry, because index 0 is read here and again for the
            // currency. The en-US "######.00" format always shows two decimals with no grouping,
            // so 1234.5 gives "1234.50" and 0.5 gives ".50".
            Amount = Room.Pricing[0].Amount.ToString("######.00", new CultureInfo("en-US"));
            InsertAfter = insertAfter;

            CurrencyCode = Room.Pricing[0].Currency.Code;
            CurrencyName = Room.Pricing[0].Currency.Name;
            ApproximateTotal = GetApproximateTotal();
            RoomGuarantee = GetGuarantee();
            ShowCompletePricePlusMatches();
            // DataContext is assigned after all display strings are computed, so bindings read the
            // final values.
            this.DataContext = this;

            LoadDescription();
        }

        private string GetApproximateTotal()
        {
            // Ten spaces are returned when no approximate-total pricing exists, which keeps the
            // column width.
            string approximateTotal = "          ";
            // Each matching entry overwrites the previous result, so the last approximate-total
            // pricing in the list wins.
            foreach (HotelRoomPricing pricing in Room.Pricing)
            {
                if (pricing.RateType == HotelRateType.ApproximateTotalExcludingTaxes    ||
                    pricing.RateType == HotelRateType.ApproximateTotalIncludingTaxes         ||
                    pricing.RateType == HotelRateType.ApproximateTotalIncludingTaxesAndSurcharges)
                {
                    approximateTotal = pricing.Amount.ToString("#########.00", CultureInfo.GetCultureInfo("en-US"));
                    approximateTotal += " " + pricing.Currency.Code;
                    // Only the including-taxes type gets the " AP" suffix. The other two types
                    // show the amount and currency alone; for example, 350 in USD gives "350.00
                    // USD".
                    if (pricing.RateType == HotelRateType.ApproximateTotalIncludingTaxes)
                    {
                        approximateTotal += " AP";
                    }
                }
            }
            return approximateTotal;
        }

        private string GetGuarantee()
        {
            string roomGuarantee = string.Empty;
            // Maps the guarantee kind to a single letter, G, D or P. Unspecified and any other
            // value give an empty string.
            switch (Room.Guarantee)
            {
                case HotelRoomGuarantee.Unspecified:
                    roomGuarantee = "";
                    break;
                case HotelRoomGuarantee.Guarantee:
                    roomGuarantee = "G";
                    break;
                case HotelRoomGuarantee.Deposit:
                    roomGuarantee = "D";
                    break;
                case HotelRoomGuarantee.Prepayment:
                    roomGuarantee = "P";
                    break;
                default:
                    roomGuarantee = "";
                    break;
            }
            return roomGuarantee;
        }

        private void ShowCompletePricePlusMatches()
        {
            // Appends a code for each extra that matched. For example, matching child count and
            // cribs give "CH/CR/", which is trimmed to "CH/CR". When nothing matched, the
            // complete-price-plus-matches span is removed and Matches stays null.
            string matches = string.Empty;
            if (Room.MatchChildCount == MatchType.Match)
                matches += "CH/";
            if (Room.MatchCribs == MatchType.Match)
                matches += "CR/";
            if (Room.MatchAdultRollaways == MatchType.Match)
                matches += "RA/";
            if (Room.MatchChildRollaways == MatchType.Match)
                matches += "RC/";
            if (matches != string.Empty)
            {
                // Drops the trailing slash left by the last appended code.
                matches = matches.Substring(0, matches.Length - 1);
                Matches = matches;
            }
            else
                Inlines.Remove(CompletePricePlusMatchedSpan);
        }

        private void LoadDescription()
        {
            
            // When rate descriptions exist, the rating-code span is removed and the description
            // span is filled. Otherwise the description span is removed, so only one of the two
            // stays in the line.
            if (Room.RateDescription != null && Room.RateDescription.Count > 0)
            {
                Inlines.Remove(RatingCodeSpan);
                if (!string.IsNullOrEmpty(Room.MultiLevelRateCode))
                {
                    // A run of spaces indents the text under the rate columns. The multi-level
                    // code is padded to seven characters so the label after it lines up.
                    Run mlrIdentationRun = new Run("                     ");
                    DescriptionSpan.Inlines.Add(mlrIdentationRun);

                    Run mlrCodeRun = new Run(Room.MultiLevelRateCode.PadRight(7, ' ') + ": ASSOCIATED RATE ACCESS CODE");
                    DescriptionSpan.Inlines.Add(mlrCodeRun);
                    DescriptionSpan.Inlines.Add(new LineBreak());
                }
                foreach (string description in Room.RateDescription)
                {
                    if (!string.IsNullOrEmpty(description))
                    {                                               
                        Run ratingCodeRun = new Run("                     ");
                        DescriptionSpan.Inlines.Add(ratingCodeRun);

                        Run description1Run = new Run(description);
                        DescriptionSpan.Inlines.Add(description1Run);
                    }
                    // A line break is added for every entry, including empty ones, so a blank
                    // description still produces a blank line.
                    LineBreak linebreak = new LineBreak();
                    DescriptionSpan.Inlines.Add(linebreak);
                }
            }
            else
                Inlines.Remove(DescriptionSpan);
        }

        private void AmountLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Requires this line to sit in a Span whose parent is the HotelRoomRatesScreen. With
            // any other tree shape, these casts throw.
            Span parentSpan = (Span)this.Parent;
            HotelRoomRatesScreen screen = (HotelRoomRatesScreen)parentSpan.Parent;
            // The current terminal content is captured before switching, so the rate rules screen
            // receives a screen to return to. InsertAfter is passed through unchanged.
            PositionedFlowDocument previousScreen = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            HotelRateRulesScreen hotelRateRulesScreen = new HotelRateRulesScreen(SearchParameters, Room, screen, previousScreen, InsertAfter);
            TEControl control = App.UIHelper.CurrentTEControl;
            App.UIHelper.SetTerminalContent(control, hotelRateRulesScreen, true);
        }

        private void CurrencyLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            showCurrencyDecode = !showCurrencyDecode;
            // Any decode already appended is removed first, so repeated clicks never stack more
            // than one DecodeSectionRooms. A new decode is added only when the toggle is now on.
            if (CurrencyNameSpan.Inlines.LastInline != null && CurrencyNameSpan.Inlines.LastInline.GetType() == typeof(DecodeSectionRooms))
            {
                CurrencyNameSpan.Inlines.Remove(CurrencyNameSpan.Inlines.LastInline);
            }
            if (showCurrencyDecode)
            {
                DecodeSectionRooms currencyDescription = new DecodeSectionRooms(Room.Pricing[0].Currency.Name);
                CurrencyNameSpan.Inlines.Add(currencyDescription);
            }
        }
    }
}
