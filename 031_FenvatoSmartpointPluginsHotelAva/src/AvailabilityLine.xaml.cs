/*
 * Renders one hotel of an availability result as a line of inline text whose XAML bindings read
 * this object's properties. The constructor derives the display strings from the hotel property,
 * then keeps exactly one of two footers: prices when a rate or an available status exists,
 * otherwise the error message. Clicking the vendor or currency code toggles a flag and rebuilds a
 * single decode section appended at the end of the line. Clicking the hotel name or the rate link
 * hides the button bar, captures the terminal position and swaps the terminal content for a
 * description or room rates screen, stored per terminal window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.HotelAvailability.Properties;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public partial class AvailabilityLine : System.Windows.Documents.Span
    {
        /// <summary>
        /// Toggled by the vendor code link; UpdateDecodeSection reads it together with
        /// showCurrencyDecode to decide what the decode section shows.
        /// </summary>
        private bool showVendorDecode = false;
        private bool showCurrencyDecode = false;

        public AvailabilityLine(HotelProperty property, int lineNumber, string errorMessage, HotelSearch searchParameters, int? insertAfter)
        {
            // InitializeComponent must run first, since SetAvailability and ShowOrHideRates touch
            // the footer elements it creates; ErrorMessage is assigned before both because they
            // read it.
            this.InitializeComponent();
            this.ErrorMessage = errorMessage;
            this.Property = property;
            this.LineNumber = lineNumber.ToString();
            this.Distance = this.SetDistance();
            this.Availability = this.SetAvailability();
            this.BestAvailableRateParticipant = Common.SetBestAvailableRateParticipant(this.Property.BestAvailableRateParticipant);
            this.SearchParameters = searchParameters;
            this.InsertAfter = insertAfter;
            // Binding against this object lets the XAML read LineNumber, Distance, the rates and
            // the other properties, which are filled before this point.
            this.DataContext = this;
            this.ShowOrHideRates();
        }

        //Properties

        public string LineNumber {get; private set;}

        public string Distance { get; private set; }

        public HotelProperty Property { get; private set; }

        public string Availability {
            get;
            private set;
        }

        public string BestAvailableRateParticipant {
            get;
            private set;
        }

        /// <summary>
        /// Uses the alternate currency rate when it is nonzero, else the base rate, formatted with
        /// en-US rules so the separator is a dot; for example 123.456 gives 123.46, and 0.5 gives
        /// .50 because the # digits drop a leading zero.
        /// </summary>
        public string MinimunRate {
            get {
                double rate = 0;
                if(Property.AlternateCurrencyMinimumRate != 0) {
                    rate = Property.AlternateCurrencyMinimumRate;
                } else {
                    rate = Property.MinimumRate;
                }
                return rate.ToString("##########.00", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            }
        }

        public string MaximunRate {
            get {
                double rate = 0;
                if(Property.AlternateCurrencyMaximumRate != 0) {
                    rate = Property.AlternateCurrencyMaximumRate;
                } else {
                    rate = Property.MaximumRate;
                }
                return rate.ToString("##########.00", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            }
        }

        /// <summary>
        /// Chooses the alternate currency whenever it is not null, else Property.Currency, which
        /// must then be non-null.
        /// </summary>
        public string CurrencyCode {
            get {
                string currencyCode = String.Empty;
                if(Property.AlternateCurrency != null) {
                    currencyCode = Property.AlternateCurrency.Code;
                } else {
                    currencyCode = Property.Currency.Code;
                }
                return currencyCode;
            }
        }

        public string CurrencyName {
            get {
                string currencyName = String.Empty;
                if(Property.AlternateCurrency != null) {
                    currencyName = Property.AlternateCurrency.Name;
                } else {
                    currencyName = Property.Currency.Name;
                }
                return currencyName;
            }
        }

        public HotelSearch SearchParameters { get; private set; }

        public string ErrorMessage {
            get;
            set;
        }

        /// <summary>
        /// Returns true when the showHotelImagesLink setting is false.
        /// </summary>
        public bool ShowImagesLink {
            get {
                return !Settings.Default.showHotelImagesLink;
            }
        }

        public int? InsertAfter {
            get;
            private set;
        }

        //Event Handlers
        //Vendor Code
        private void VendorCodeLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            showVendorDecode = !showVendorDecode;
            UpdateDecodeSection();
        }

        //Currency Code
        private void CurrencyCodeLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            showCurrencyDecode = !showCurrencyDecode;
            UpdateDecodeSection();
        }

        //Hotel Name
        private void HotelNameLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.CurrentTEControl.HideButtonBar();

            // Expects this line to sit in a Span whose parent is an AvailabilityScreen; otherwise
            // parentParagraph is null, or a NullReferenceException is thrown if the direct parent
            // is not a Span.
            AvailabilityScreen parentParagraph = (this.Parent as Span).Parent as AvailabilityScreen;

            // Captures the current position of the terminal rich text box and hands it, with the
            // parent screen, to the description screen.
            PositionedFlowDocument savedPosition = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            HotelDescriptionScreen screen = new HotelDescriptionScreen(Property, parentParagraph, savedPosition);

            TEControl terminalWindow = App.UIHelper.CurrentTEControl;
            // Stores the screen under the terminal window, replacing any earlier description
            // screen for that window.
            HotelAvailability.screensHotelDescriptionScreen[terminalWindow] = screen;

            App.UIHelper.SetTerminalContent(terminalWindow, screen, true);
        }

        //Image Link
        private void AddressLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HotelImageViewer imageViewer = new HotelImageViewer(this.Property.PropertyIdentifier);
            HotelAvailability.BrowserWindow.Content = imageViewer;
            HotelAvailability.BrowserWindow.Show();
        }

        //Rate Ranges Link
        private void RateRangesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.CurrentTEControl.HideButtonBar();

            AvailabilityScreen parentParagraph = (this.Parent as Span).Parent as AvailabilityScreen;

            PositionedFlowDocument savedPosition = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            // Also passes the search parameters and InsertAfter, so the rates screen receives the
            // search that produced this line.
            HotelRoomRatesScreen screen = new HotelRoomRatesScreen(Property, this.SearchParameters, parentParagraph, savedPosition, InsertAfter);

            HotelAvailability.screensHotelRoomRatesScreen[App.UIHelper.CurrentTEControl] = screen;

            TEControl terminalWindow = App.UIHelper.CurrentTEControl;
            App.UIHelper.SetTerminalContent(terminalWindow, screen, true);
        }

        private void ShowOrHideRates()
        {
            // Keeps the prices footer when the hotel has a positive minimum rate or is available
            // or available on request; otherwise the unavailability footer shows ErrorMessage and
            // the prices footer is removed, so exactly one footer remains.
            if (Property.MinimumRate > 0 || Property.Availability == Fenvato.TravelData.HotelAvailability.PropertyIsAvailable || Property.Availability == Fenvato.TravelData.HotelAvailability.PropertyIsAvailableOnRequest) {
                Inlines.Remove(UnavailabilityFooter);
            } else {
                this.UnavailabilityText.BoundText = this.ErrorMessage;
                Inlines.Remove(PricesFooter);
            }
        }

        private void UpdateDecodeSection()
        {
            // Drops a decode section left by an earlier click so that at most one is appended; for
            // example, a vendor click then a currency click first adds a vendor section and then
            // replaces it with one showing both, and a second vendor click leaves currency only.
            if (Inlines.LastInline.GetType() == typeof(DecodeSection)) {
                Inlines.Remove(Inlines.LastInline);
            }
            if (showVendorDecode || showCurrencyDecode)
            {
                DecodeSection decodeSection = new DecodeSection(showVendorDecode, showCurrencyDecode);
                decodeSection.Property = this.Property;
                Inlines.Add(decodeSection);
            }
        }

        private string SetDistance()
        {
            string result = String.Empty;
            result = Property.Distance.ToString();
            string compassPoint = Common.GetCompassPoint(Property.Direction);
            result += compassPoint;
            return result;
        }

        /// <summary>
        /// Maps the status to a one-letter code: A for available, O for on request, C or a blank
        /// for not available, and a blank for any other status.
        /// </summary>
        private string SetAvailability()
        {
            string result = String.Empty;
            switch (Property.Availability)
            {
                case Fenvato.TravelData.HotelAvailability.PropertyIsAvailable:
                    result = "A";
                    break;
                case Fenvato.TravelData.HotelAvailability.PropertyIsNotAvailable:
                    if (!String.IsNullOrEmpty(ErrorMessage))
                    {
                        // For these two messages the code is blank and the unavailability footer
                        // is restyled as a link that opens the room rates screen; the break leaves
                        // the switch before the C test.
                        if (ErrorMessage.Equals("CHECK HOC FOR ALTERNATE PROPERTY") || ErrorMessage.Equals("REQUEST HOC FOR RATES"))
                        {
                            result = " ";
                            Style style = this.FindResource("RateCheckOn") as Style;
                            this.UnavailabilityFooter.Style = style;
                            this.UnavailabilityFooter.ToolTip = (TranslationManager.Instance.Translate("DISPLAY_HOTEL_RATES_LINK")).ToString();
                            this.UnavailabilityFooter.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(RateRangesLink_PreviewMouseLeftButtonDown);
                            this.UnavailabilityText.Style = this.FindResource("LinkedRun") as Style;
                            break;
                        }
                    }
                    // Example: minimum rate 0 with no message gives C; minimum rate 120 with
                    // message NOT AVAILABLE FOR DATES REQUESTED also gives C; minimum rate 120
                    // with any other message gives a blank.
                    if (Property.MinimumRate <= 0 || (!String.IsNullOrEmpty(ErrorMessage) && ErrorMessage.Equals("NOT AVAILABLE FOR DATES REQUESTED")))
                    {
                        result = "C";
                    }
                    else
                    {
                        result = " ";
                    }
                    break;
                case Fenvato.TravelData.HotelAvailability.PropertyIsAvailableOnRequest:
                    result = "O";
                    break;
                default:
                    result = " ";
                    break;
            }
            return result;
        }
    }
}
