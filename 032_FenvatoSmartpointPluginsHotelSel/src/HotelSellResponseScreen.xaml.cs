/*
 * Terminal paragraph that reports the outcome of a hotel sell. The constructor finds the sold
 * segment in the returned booking file by matching dates, nights, property and vendor against the
 * requested room. It then checks the requested options against the segment's optional keywords and
 * builds a text block from those keywords and the rate. DataContext is the screen itself, so
 * HotelSegmentProperty and AddInfo are set before it. Error and information spans are filled or
 * removed, and on success the booking file goes to a REFRESHPNR plugin command. The back link
 * returns to the previous screen or reopens the shared advanced-sell window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows;
using System.Globalization;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.HotelSell
{
    /// <summary>
    /// This is the HotelSellResponse.
    /// </summary>
    public partial class HotelSellResponseScreen : SmartParagraph
    {
        #region Constructors
        /// <summary>
        /// Booking File Response
        /// </summary>
        public BookingFileResponse BookingFileResponse { set; get; }

        /// <summary>
        /// Sold Hotel Segment
        /// </summary>
        public HotelSegment HotelSegmentProperty { set; get; }

        public string StartDateTime
        {
            get
            {
                // Gives day plus uppercase month, e.g. 05MAR; reading it requires
                // HotelSegmentProperty to be set.
                return Common.formatedDate(HotelSegmentProperty.StartDateTime).ToString();
            }
        }

        public string EndDateTime
        {
            get
            {
                return Common.formatedDate(HotelSegmentProperty.EndDateTime).ToString();
            }
        }

        public string RateAmountProperty
        {
            get
            {
                return FormatRateAmount();
            }
        }

        public string AddInfo
        {
            get;
            set;
        }

        private SmartParagraph ParentParagraph { get; set; }
        public PositionedFlowDocument PreviousScreen { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// HotelSellResponse constructor
        /// </summary>
        /// <param name="bookingFileResponse">Booking response.</param>
        /// <param name="hotelRoom">HotelRoom Info</param>
        /// <param name="hotelBookingParameters">Booking Parameters Info</param>
        /// <param name="parent">Parent paragraph.</param>
        /// <param name="previousScreen">Previous screen.</param>
        public HotelSellResponseScreen(BookingFileResponse bookingFileResponse, HotelRoom hotelRoom, HotelBookingParameters hotelBookingParameters, SmartParagraph parent, PositionedFlowDocument previousScreen)
        {
            // InitializeComponent must run first because it creates HotelSegmentInfo, ErrorSpan
            // and InformationSpan, which the later steps remove or fill.
            InitializeComponent();

            BookingFileResponse = bookingFileResponse;
            ParentParagraph = parent;
            PreviousScreen = previousScreen;

            // The segment and its text are built only when the sell succeeded and the booking file
            // holds at least one hotel segment; otherwise the segment inline is removed from the
            // paragraph.
            if (BookingFileResponse.HotelSegmentSellSucceeded
               && BookingFileResponse.BookingFile.HotelSegments.Count > 0)
            {
                // May stay null when no segment passes the checks, and BuildAddInfo then returns
                // an empty string.
                HotelSegmentProperty = GetSegmentIntoBookingFile(BookingFileResponse, hotelRoom, hotelBookingParameters);
                AddInfo = BuildAddInfo();
            }
            else
            {
                Inlines.Remove(HotelSegmentInfo);
            }

            // Set after HotelSegmentProperty and AddInfo are assigned, so the screen's properties
            // already hold their values when the data context takes effect.
            this.DataContext = this;
            LoadMessages();
            // Same condition as above, so a PNR refresh is tried only after a segment was sold;
            // ReloadPnr further requires the whole response to be Successful.
            if (BookingFileResponse.HotelSegmentSellSucceeded
               && BookingFileResponse.BookingFile.HotelSegments.Count > 0)
            {
                ReloadPnr();
            }
        }

        /// <summary>
        /// Get Segment into BookingFile
        /// </summary>
        /// <param name="BookingFileResponse">BookingFile</param>
        /// <param name="hotelRoom">HotelRoom Info</param>
        /// <returns>Segment Info</returns>
        private HotelSegment GetSegmentIntoBookingFile(BookingFileResponse BookingFileResponse, HotelRoom hotelRoom, HotelBookingParameters hotelBookingParameters)
        {
            HotelSegment segmentInfo = null;

            // The first segment passing every check is returned. Each continue skips to the next
            // segment as soon as one requested option is missing from its keywords.
            foreach (HotelSegment hotelSegment in BookingFileResponse.BookingFile.HotelSegments)
            {
                // Dates are compared without time of day. PropertyNumber is left-padded with zeros
                // to five characters, e.g. 123 becomes 00123, while a value of five or more
                // characters is unchanged.
                if (hotelSegment.StartDateTime.Date == hotelRoom.HotelProperty.CheckInDate.Date
                    && hotelSegment.EndDateTime.Date == hotelRoom.HotelProperty.CheckOutDate.Date
                    && hotelSegment.NumberOfNights == hotelRoom.HotelProperty.NumberOfNights
                    && hotelSegment.PropertyNumber.PadLeft(5, '0') == hotelRoom.HotelProperty.PropertyIdentifier
                    && hotelSegment.Vendor.Code == hotelRoom.HotelProperty.Vendor.Code)
                {
                    // With null booking parameters, the first segment matching the room data is
                    // taken without looking at optional keywords.
                    if (hotelBookingParameters != null)
                    {
                        if (!string.IsNullOrEmpty(hotelBookingParameters.CorporateDiscountNumber))
                        {
                            if (!IsInCollection(hotelSegment.OptionalData, "CD", hotelBookingParameters.CorporateDiscountNumber, true))
                            {
                                continue;
                            }
                        }
                        if (hotelBookingParameters.CreditCardForGuarantee != null)
                        {
                            // The GT keyword must equal the masked card string exactly. Only the
                            // issuer prefix, first digit, digits from index 12 on and expiry can
                            // tell two cards apart.
                            if (!IsInCollection(hotelSegment.OptionalData, "GT", hotelBookingParameters.CreditCardForGuarantee.GetCardComprobationInformation(), true))
                            {
                                continue;
                            }
                        }
                        if (!string.IsNullOrEmpty(hotelBookingParameters.SpecialServiceRequest))
                        {
                            // The special request uses containment, so it matches when the SI text
                            // includes the request anywhere; the other checks need exact equality.
                            if (!IsInCollection(hotelSegment.OptionalData, "SI", hotelBookingParameters.SpecialServiceRequest, false))
                            {
                                continue;
                            }
                        }
                        if (hotelBookingParameters.FrequentGuest != null)
                        {
                            if (!IsInCollection(hotelSegment.OptionalData, "FG", hotelBookingParameters.FrequentGuest.GetFrequestGuestNumber(), true))
                            {
                                continue;
                            }
                        }
                        // Names are checked only when both first and last name are given, and then
                        // the NF and NL keywords must both match exactly.
                        if (!string.IsNullOrEmpty(hotelBookingParameters.FirstName)
                            && !string.IsNullOrEmpty(hotelBookingParameters.LastName))
                        {
                            if (!IsInCollection(hotelSegment.OptionalData, "NF", hotelBookingParameters.FirstName, true)
                                || !IsInCollection(hotelSegment.OptionalData, "NL", hotelBookingParameters.LastName, true))
                            {
                                continue;
                            }
                        }
                    }
                    segmentInfo = hotelSegment;
                    break;
                }
            }
            return segmentInfo;
        }

        /// <summary>
        /// Is InCollection
        /// </summary>
        /// <param name="hotelOptionalData">Optional data of the segment</param>
        /// <param name="key">Keyword code</param>
        /// <param name="value">Value to look for</param>
        /// <param name="mustBeTheSame">true to require an exact match, false to require containment</param>
        /// <returns>true if the keyword holds the value</returns>
        private bool IsInCollection(ReadOnlyCollection<Keyword> hotelOptionalData, string key, string value, bool mustBeTheSame)
        {
            bool containsInformation = false;
            // Only the first keyword with this code is examined, and later ones with the same code
            // are ignored. An empty collection or a missing code gives null and so false.
            string optionalDataValue = (from pair in hotelOptionalData.Where(pair => pair.Code == key)
                                       select pair.Description).FirstOrDefault();
            if (optionalDataValue == null)
            {
                containsInformation = false;
            }
            else if (mustBeTheSame)
            {
                // Both Equals and Contains compare ordinally and case-sensitively, so ABC does not
                // match abc.
                containsInformation = optionalDataValue.Equals(value);
            }
            else
            {
                containsInformation = optionalDataValue.Contains(value);
            }

            return containsInformation;
        }


        #endregion


        #region Private Methods
        
        private void ReloadPnr()
        {            
            
            // The refresh depends on the whole response reporting success, not only the hotel
            // segment sell.
            if (BookingFileResponse.Successful)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("BOOKINGFILE", BookingFileResponse.BookingFile);
                try
                {
                    // The booking file goes under the BOOKINGFILE key to whichever plugin handles
                    // REFRESHPNR.
                    App.HostContainer.InvokePluginCommand("REFRESHPNR", parameters, null);
                }
                catch (Fenvato.TravelData.DesktopUserNotSignedOnException ex)
                {
                    // A not-signed-on error is rethrown out of the constructor. Any other failure
                    // is taken to mean no PNR plugin answered, so it is logged and ignored and the
                    // response screen still shows.
                    Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing ReloadPnr method");
                    throw ex;
                }                
                catch (Exception)
                {
                    Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("The PNR Plugin is not present.");
                }                

            }
        }

        /// <summary>
        /// Build Segment Rate
        /// </summary>
        /// <returns>Rate type prefix</returns>
        private string BuildRate()
        {

            // An agent-entered rate takes precedence over a guaranteed one, and a rate with
            // neither flag gets /RQ-.
            if (HotelSegmentProperty.RateIsEnteredByAgent)
            {
                return "/RT-";
            }
            else if (HotelSegmentProperty.RateIsGuaranteed)
            {
                return "/RG-";
            }
            else
            {
                return "/RQ-";
            }

        }

        /// <summary>
        /// Format RateAmount
        /// </summary>
        /// <returns>Currency followed by the rate amount</returns>
        private string FormatRateAmount()
        {
            // The custom format has no group separator and always two decimals, so 1234.5 with
            // currency USD gives USD1234.50.
            return HotelSegmentProperty.RateAmountCurrency + HotelSegmentProperty.RateAmount.ToString("############0.00", CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// Build AddInfo
        /// </summary>
        /// <returns>Additional segment information</returns>
        private string BuildAddInfo()
        {
            // This local variable hides the AddInfo property; the constructor assigns the returned
            // string to the property.
            string AddInfo = string.Empty;

            if (HotelSegmentProperty != null)
            {
                // Keywords are written in the order the segment holds them. NL writes /NM- and the
                // last name without a line break, and NF adds a space, the first name and a break.
                // So NL followed by NF yields one /NM-LAST FIRST line.
                foreach (Keyword Data in HotelSegmentProperty.OptionalData)
                {
                    if (Data.Code == "NL")
                    {
                        AddInfo = AddInfo + "/NM-" + Data.Description.ToUpper();//First is the LastName
                        continue;
                    }
                    else if (Data.Code == "NF")
                    {
                        AddInfo += " " + Data.Description.ToUpper() + "\n"; // Secon is firstname
                        continue;
                    }
                    else if (Data.Code == "BS")
                    {
                        AddInfo += "/AGT" + Data.Description.ToUpper() + "\n";
                        continue;
                    }
                    else if (Data.Code == "GT")
                    {
                        AddInfo += "/G-" + Data.Description.ToUpper() + "\n";
                        continue;
                    }
                    else if ((Data.Code == "RA") || (Data.Code == "RC") || (Data.Code == "RD")
                        || (Data.Code == "CR") || (Data.Code == "EX") || (Data.Code == "EC"))
                    {
                        // For RA, RC, RD, CR, EX and EC only the first character of the
                        // description is kept, e.g. abc gives /RA-A. An empty or null description
                        // gives /RA- with nothing after it.
                        if (string.IsNullOrEmpty(Data.Description))
                        {
                            AddInfo += "/" + Data.Code + "-\n";
                        }
                        else
                        {
                            AddInfo += "/" + Data.Code + "-" + Data.Description.ToUpper().Substring(0, 1) + "\n";
                        }

                        continue;
                    }
                    else
                    {
                        // Any other code is written as /CODE-DESCRIPTION, with the whole
                        // description uppercased.
                        AddInfo += "/" + Data.Code + "-" + Data.Description.ToUpper() + "\n"; // Other Would go here
                        continue;
                    }

                }
                // The closing rate line puts the amount before the currency, unlike
                // FormatRateAmount, e.g. /RG-1234.50USD for a guaranteed rate.
                AddInfo += BuildRate() + HotelSegmentProperty.RateAmount.ToString("############0.00", CultureInfo.GetCultureInfo("en-US")) + HotelSegmentProperty.RateAmountCurrency + "\n";
            }

            return AddInfo;
        }

        /// <summary>
        /// Loads Response Messages
        /// </summary>
        private void LoadMessages()
        {
            // A null message list removes its span from the paragraph, while an empty but non-null
            // list leaves the span in place with nothing added. Each message is followed by a line
            // break.
            if (BookingFileResponse.ErrorMessages != null)
                foreach (string error in BookingFileResponse.ErrorMessages)
                {

                    ErrorSpan.Inlines.Add(new Run(error));
                    ErrorSpan.Inlines.Add(new LineBreak());
                }
            else
                this.Inlines.Remove(ErrorSpan);

            if (BookingFileResponse.InformationMessages != null)
                foreach (string infomation in BookingFileResponse.InformationMessages)
                {

                    InformationSpan.Inlines.Add(new Run(infomation));
                    InformationSpan.Inlines.Add(new LineBreak());
                }
            else
                this.Inlines.Remove(InformationSpan);

        }

        #endregion

        /// <summary>
        /// Esta tiene que regresar al paso anterior o parent.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With a parent paragraph the terminal goes back to the stored previous screen;
            // without one, the shared AdvancedSell window created by HotelSell.Execute is shown
            // again.
            if (ParentParagraph != null)
            {
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen, true);
            }
            else
            {
                HotelSell.AdvancedSell.Show();
            }
        }
    }
}
