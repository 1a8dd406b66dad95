/*
 * Renders parts of a booking record as WPF flow-document text. PNRLinesScreen runs a booking-file
 * search through the connection's factory and lays out the results two per row. The remark, email,
 * due/paid and status spans turn their record into bound string properties, wrapping long text
 * onto extra indented Inlines. Each span sets DataContext to itself only after its properties are
 * filled. Clicking a numbered link opens a named dialog through Common.ViewPointDialog, and a true
 * result asks the parent PNRViewer plugin to re-render the current screen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{    
    public partial class PNRLinesScreen : SmartParagraph
    {
        public HostPlugin ParentPlugin { get; set; }
        public Connection SourceConnection { get; set; }
        /// <summary>
        /// Maps each result's 1-based display position to its search result. Keys come from
        /// Lines.Count + 1, so they stay unique and match the counter handed to each PNRLine.
        /// </summary>
        public Dictionary<Int32, BookingFileSearchResult> Lines { get; private set; }
        public BookingFileSearchResultCollection BookingFilesFound { get; set; }
        public string MorePassengersToken { get; set; }        

        /// <summary>
        /// InitializeComponent must run first because LoadAllBookingFilesFound appends to the
        /// PNRLines element it creates. Lines starts empty here and is never reset by the load
        /// methods.
        /// </summary>
        public PNRLinesScreen(HostPlugin plugin)
            : base()
        {

            InitializeComponent();
            Padding = new Thickness(0, 0, 0, 0);
            Margin = new Thickness(0);
            ParentPlugin = plugin;
            Lines = new Dictionary<int, BookingFileSearchResult>();
        }

        #region "Private Methods"

        /// <summary>
        /// Stores the connection and runs the search with the name, infant, group, date and branch
        /// filters from pnrSearch, then appends the hits. If CommunicationFactory is not an
        /// ElsavanFactory, the 'as' cast yields null and the FindBookingFiles call throws, which
        /// the general catch logs and rethrows.
        /// </summary>
        internal void LoadAllPNRsByLastNameAndType(Fenvato.CrypticConverter.Search.PnrDisplaySearch pnrSearch, Connection connection)
        {
            try
            {
                // Assigned before the search, so SourceConnection holds the new connection even
                // when the search later throws.
                this.SourceConnection = connection;

                ElsavanFactory galFactory = connection.CommunicationFactory as ElsavanFactory;

                // The session flag is set before FindBookingFiles so that it affects this search.
                // Other factory types are used as they are.
                if (galFactory is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory)galFactory).SendAllRequestsInASession = true;
                }

                this.BookingFilesFound = galFactory.FindBookingFiles(  pnrSearch.Name, 
                                                                        pnrSearch.InfantsOnly, 
                                                                        pnrSearch.GroupsOnly, 
                                                                        pnrSearch.DepartureDate, 
                                                                        pnrSearch.AllBranches, 
                                                                        pnrSearch.Branch,
                                                                        pnrSearch.Host);

                // Results are appended and nothing is cleared first, so a second call adds rows
                // after those already shown.
                LoadAllBookingFilesFound();
            }
            catch (DesktopUserNotSignedOnException d)
            {
                // The specific desktop exceptions are caught before Exception and logged only at
                // verbose level. Every branch rethrows with 'throw;', so the caller still receives
                // the original exception and stack trace.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadAllPNRsByLastNameAndType method");
                throw;
            }
            catch (DesktopGeneralException d)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadAllPNRsByLastNameAndType method");
                throw;
            }
            catch (DesktopKeyboardLockedException d)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadAllPNRsByLastNameAndType method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException d)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing LoadAllPNRsByLastNameAndType method");
                throw;
            }
            catch (DesktopResponseNullException d)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing LoadAllPNRsByLastNameAndType method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged at error level with its full text before being
                // rethrown.
                Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }

        internal void LoadAllBookingFilesFound()
        {
            int counter;
            PNRLine pnrLine;

            foreach (BookingFileSearchResult b in BookingFilesFound)
            {
                counter = Lines.Count + 1;
                pnrLine = new PNRLine(this, b, counter);

                Lines.Add(counter, b);

                if (counter % 2 != 0)
                {
                    PNRLines.Inlines.Add(new SeparatorLine() { UseCurrentTEControlWidth = true });
                }

                PNRLines.Inlines.Add(pnrLine);

                if (counter % 2 == 0)
                {
                    PNRLines.Inlines.Add(new LineBreak());
                }
            }
        }
        #endregion
    }

    public partial class PNRItineraryRemarkLine : Span
    {
        public CurrentPNRScreen Screen { get; set; }
        public BookingFileRemark ItineraryLine { get; private set; }
        public string Data { get; private set; }
        #region "Constructors"

        /// <summary>
        /// FillData runs after InitializeComponent because it may append continuation Inlines after
        /// the markup content. DataContext is set last so that bindings pick up the finished Data
        /// value.
        /// </summary>
        public PNRItineraryRemarkLine(CurrentPNRScreen screen, BookingFileRemark itineraryLine)
        {
            InitializeComponent();
            ItineraryLine = itineraryLine;
            Screen = screen;
            FillData();
            // The link shows the remark number padded by 7.
            srItineraryNumber.PadLeft = 7;
            srItineraryNumber.LinkText = ItineraryLine.Number.ToString();            
           
            this.DataContext = this;
        }

        #endregion



        private void FillData()
        {
            string linedata = ItineraryLine.Text;
            // Null text is treated as empty, so Data becomes "" and no extra lines are added.
            if (String.IsNullOrEmpty(linedata))
            {
                linedata = String.Empty;
            }
            
            if (linedata.Length <= 55)
            {
                Data =  linedata;
                return;
            }
            else
            {
                Data = linedata.Substring(0, 55);
                linedata = linedata.Substring(55);

                while (linedata.Length > 0)
                {
                    this.Inlines.Add(new LineBreak());

                    if (linedata.Length > 56)
                    {
                        Inlines.Add("         " + linedata.Substring(0, 55));
                        linedata = linedata.Substring(55);
                    }
                    else
                    {
                        Inlines.Add("         " + linedata);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the remarks dialog for this remark. A true result from the dialog triggers a full
        /// re-render with the screen's current ShowAll setting.
        /// </summary>
        private void srItineraryNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                int entryID = 0;
                // The first dialog parameter is 0 when the remark is tied to a segment and 1 when
                // it is not.
                if (ItineraryLine.SegmentNumber != null)
                {
                    entryID = 0;
                }
                else
                {
                    entryID = 1;
                }

                // The segment number is passed zero-based: segment 3 is sent as 2, and a missing
                // segment is sent as null.
                object[] parameters = new object[] { entryID, ItineraryLine.Number, ItineraryLine.SegmentNumber == null ? (int?)null : ItineraryLine.SegmentNumber - 1};
                bool result = Common.ViewPointDialog("RemarksDlg", parameters);
                
                if (result)
                {
                    // The cast requires the screen's ParentPlugin to be a PNRViewer. Any other
                    // type throws InvalidCastException, which is logged and rethrown below.
                    PNRViewer plugin = ((PNRViewer)Screen.ParentPlugin);
                    plugin.RenderResults(null, Screen.ShowAll, true, false); 
                }
            }
            catch (DesktopUserNotSignedOnException d)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing srItineraryNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException d)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing srItineraryNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException d)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing srItineraryNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException d)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing srItineraryNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException d)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing srItineraryNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }
    }

    public partial class PNRInvoiceRemarkLine : Span
    {
        public CurrentPNRScreen Screen { get; private set; }
        public BookingFileRemark InvoiceLine { get; private set; }
        public string InvoiceText { get; private set; }
        public string Category { get; private set; }
        #region "Constructors"

        /// <summary>
        /// Builds the display text, then the category label, then removes the link inlines that do
        /// not apply to this remark number. DataContext is set last so that bindings see
        /// InvoiceText and Category.
        /// </summary>
        public PNRInvoiceRemarkLine(CurrentPNRScreen screen, BookingFileRemark invoiceLine)
        {
            InitializeComponent();

            this.InvoiceLine = invoiceLine;
            this.Screen = screen;
            // InvoiceText defaults to empty, so null or empty remark text binds as nothing.
            InvoiceText = string.Empty;

            if (!String.IsNullOrEmpty(InvoiceLine.Text))
            {
                string textLine = InvoiceLine.Text;

                // The host check wins. The special-characters mode is only consulted when the
                // current host is not the Sabre value; in that mode '@' becomes '¤'.
                if (FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds) == Fenvato.TravelData.Gds.Sabre)
                {
                    textLine = textLine.Replace('@', '.');
                }
                else if (App.UIHelper.CurrentTEControl.IsApolloSpecialCharactersModeEnabled) //Apollo
                {
                    textLine = textLine.Replace("@", "¤");              
                }

                this.InvoiceText = textLine;
            }

            Category = FormatCategory();

            FormatInformation();

            this.DataContext = this;

        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Remark 1 shows a "DOCI" link and drops the NoFirst and Dot inlines. Any other number
        /// shows its number padded by 3 and drops First and Dash, so exactly one link pair stays in
        /// the span.
        /// </summary>
        private void FormatInformation()
        {
            if (InvoiceLine.Number != 1)
            {
                NoFirst.PadLeft = 3;
                NoFirst.LinkText = InvoiceLine.Number.ToString();

                this.Inlines.Remove(First);
                this.Inlines.Remove(Dash);
            }
            else
            {
                First.LinkText = "DOCI";
                this.Inlines.Remove(NoFirst);
                this.Inlines.Remove(Dot);                
            }
        }

        /// <summary>
        /// Upper-cases the category code and maps it to a label with a trailing dash; for example
        /// "tk" becomes "TKT NO-". A null category, an unknown code, or free text starting with
        /// "X*" all give "" with no dash.
        /// </summary>
        private string FormatCategory()
        {
            String category = "";
            switch (InvoiceLine.Category == null ? null : InvoiceLine.Category.ToUpper())
            {
                case null:
                    return "";
                case "FREE TEXT":
                case "FT":
                    // The break leaves category as "", so an X* free-text remark gets no label.
                    if (!String.IsNullOrEmpty(InvoiceLine.Text) && InvoiceLine.Text.StartsWith("X*", StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    category = "FREE TEXT";                    
                    break;
                case "DYO":
                    category = "DESIGN YOUR OWN";
                    break;
                case "FS":
                    category = "$ SAVE";
                    break;
                case "CR":
                    category = "CANNED REMARK";
                    break;
                case "TK":
                    category = "TKT NO";
                    break;
                case "CA":
                    category = "BACK OFFICE BRANCH  & ACCOUNT NO";
                    break;
                case "AC":
                    category = "AC ACCT";
                    break;
                case "FA":
                    category = "AGT INF";
                    break;
                default:
                    category = string.Empty;
                    break;
            }

            // The dash is appended only to a non-empty label, which keeps blank categories free of
            // a stray "-".
            if (!String.IsNullOrEmpty(category))
            {
                category += "-";
            }

            return category;
        }

        private void First_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Event();
        }

        private void NoFirst_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Event();
        }

        /// <summary>
        /// Shared by both link handlers. It sends 3, the remark number and the segment number
        /// unchanged, with no zero-based adjustment as the itinerary line makes. The log text names
        /// First_PreviewMouseLeftButtonDown even when NoFirst was clicked.
        /// </summary>
        private void Event()
        {
            try {
                object[] parameters = new object[] { 3, InvoiceLine.Number, InvoiceLine.SegmentNumber };

                if (Common.ViewPointDialog("RemarksDlg", parameters))
                {
                    PNRViewer plugin = ((PNRViewer)Screen.ParentPlugin);
                    plugin.RenderResults(null, Screen.ShowAll, true, false); 
                }
            }
            catch (DesktopUserNotSignedOnException d)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException d)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException d)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException d)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException d)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }
        #endregion
    }

    public partial class PNREmailAddressLine : Span
    {
        public BookingFileEmailAddress EmailAddressProperty { get; private set; }
        public String FROMTO { get; private set; }
        public CurrentPNRScreen Screen { get; set; }
        public bool IsFrom { get; private set; }
        public string AddressOrComment { get; private set; }
        /// <summary>
        /// FormatedFROMTO runs after InitializeComponent because it styles fromToLink and
        /// numberLink and attaches click handlers to them. IsFrom is assigned after that call,
        /// which works because FormatedFROMTO does not read IsFrom.
        /// </summary>
        public PNREmailAddressLine(CurrentPNRScreen screen, BookingFileEmailAddress emailAddress, bool isComment, bool isThereFrom)
        {
            InitializeComponent();
            EmailAddressProperty = emailAddress;
            Screen = screen;
            FROMTO = FormatedFROMTO(isComment);
            IsFrom = isThereFrom;
            AddressOrComment = FormatedComment(isComment);
            fromToLink.PadRight = 7;
            fromToLink.LinkText = FROMTO ;
            numberLink.LinkText = EmailAddressProperty.Number.ToString();

            
            this.DataContext=this;

        }

        #region "Private Methods"
        /// <summary>
        /// Chooses the prefix and wiring. A comment gets "COM-" with both links in the take-off
        /// style and no click handler. A to-address gets "TO-" with the take-off style on
        /// fromToLink and the handler on numberLink. Otherwise the line gets "FROM-" with the
        /// handler on fromToLink.
        /// </summary>
        private string FormatedFROMTO(bool isComment) 
        {
            // FindResource throws if "FromToStyleTakeOff" cannot be resolved from this element.
            Style takeOffStyle = (Style)this.FindResource("FromToStyleTakeOff");
            // The link style used here is whatever Style a freshly constructed SmartRun carries.
            Style linkTakeOffStyle = new SmartRun().Style;
            if (!isComment)
            {
                if (EmailAddressProperty.IsToAddress)
                {
                    fromToLink.Style = takeOffStyle;
                    fromToLink.LinkStyle = linkTakeOffStyle;
                    this.numberLink.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(fromLink_PreviewMouseLeftButtonDown);
                    return "TO-";
                }

                this.fromToLink.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(fromLink_PreviewMouseLeftButtonDown);
                return "FROM-";

            }
            else {
                this.fromToLink.LinkStyle = linkTakeOffStyle;
                this.fromToLink.Style = takeOffStyle;
                this.numberLink.LinkStyle = linkTakeOffStyle;
                this.numberLink.Style = takeOffStyle;
                return "COM-";
            }
        }
        /// <summary>
        /// A comment line shows the entry's Comment, and any other line shows its Address.
        /// </summary>
        private string FormatedComment(bool isComment)
        {
            if (!isComment)
            {
                return EmailAddressProperty.Address;
            }
            return EmailAddressProperty.Comment;
        }
        /// <summary>
        /// Sends 6 and the address number to the customer dialog, adding 1 to the number when
        /// IsFrom is set (address 2 is sent as 3). A true result re-renders the screen.
        /// </summary>
        private void fromLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int addressNumber = EmailAddressProperty.Number;

            if (IsFrom)
            {
                addressNumber++;
            }

            object[] parameters = new object[] { 6, addressNumber };

            try
            {
                if (Common.ViewPointDialog("CustDlg", parameters))
                {
                    PNRViewer plugin = ((PNRViewer)Screen.ParentPlugin);
                    plugin.RenderResults(null, Screen.ShowAll, true, false); 
                }
            }
            catch (DesktopUserNotSignedOnException d)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing fromLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException d)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing fromLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException d)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing fromLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException d)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing fromLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException d)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing fromLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                throw;
            }

        }
        
        #endregion 
       
    
    }
    
    public partial class PNRDueOrPaidLine : Span
    {
        public DueOrPaidSegment DueOrPaidProperty { get; private set; }
        public string DueRelatedType { get; private set; }
        public string Date { get; private set; }
        public string Type { get; private set; }
        public string AddInfo { get; private set; }

        #region "Constructors"
        /// <summary>
        /// Both Type and Date are prefixed with "**  ". The string returned by FillAdditionalData
        /// is ignored; only the AddInfo value and the Inlines it adds are used.
        /// </summary>
        public PNRDueOrPaidLine(DueOrPaidSegment dueOrPaid)
        {
            InitializeComponent();

            this.DueOrPaidProperty = dueOrPaid;
            this.DueRelatedType = RelatedSegmentType(DueOrPaidProperty.RelatedSegmentType);
            this.Type = "**  "+ DueOrPaidProperty.DueOrPaidType.ToString().ToUpper();
            this.Date = "**  "+Common.formatedDate( DueOrPaidProperty.StartDateTime);
            FillAdditionalData();
            
            this.DataContext = this;
        }
        #endregion 
      
        #region "Private Methods"
        /// <summary>
        /// Maps the related segment type to a one-letter code. Any type outside the five listed
        /// gives an empty string; the local named date holds that code.
        /// </summary>
        private string RelatedSegmentType(DueOrPaidRelatedSegmentType type)
        {
            string date;
            DueOrPaidRelatedSegmentType tempType = type;
            switch (tempType)
            {
                case DueOrPaidRelatedSegmentType.Surface:
                    date = "S";
                    break;
                case DueOrPaidRelatedSegmentType.AirTaxi:
                    date = "X";
                    break;
                case DueOrPaidRelatedSegmentType.Car:
                    date = "T";
                    break;
                case DueOrPaidRelatedSegmentType.Hotel:
                    date = "H";
                    break;
                case DueOrPaidRelatedSegmentType.Tour:
                    date = "C";
                    break;
                default:
                    date = "";
                    break;
            }
            return date;
        }        

        /// <summary>
        /// Builds "-Description" and then, for Due or Paid, the upper-cased type, currency code and
        /// amount with an en-US two-decimal format and trailing "**". Example: "DEPOSIT", Due, USD
        /// 125.5 gives "-DEPOSITDUE USD125.50**", with no separator between the description and
        /// "DUE". AddInfo takes up to 39 characters; the rest becomes 4-space-indented lines of up
        /// to 60.
        /// </summary>
        private string FillAdditionalData()
        {
            string info = "";

            if (!String.IsNullOrEmpty(DueOrPaidProperty.Description))
            {
                info += "-" + DueOrPaidProperty.Description;
                
            }

            if (DueOrPaidProperty.DueOrPaidType.Equals(DueOrPaidType.Due) || DueOrPaidProperty.DueOrPaidType.Equals(DueOrPaidType.Paid))
            {
                // The en-US culture makes the decimal separator a dot whatever the user's locale.
                // The pattern adds no thousands grouping.
                info += DueOrPaidProperty.DueOrPaidType.ToString().ToUpper() + " " + DueOrPaidProperty.Currency.Code + DueOrPaidProperty.Amount.ToString("############0.00", new System.Globalization.CultureInfo("en-US")) + "**";

            }

            if (info.Length <= 39)
            {
                AddInfo = info;
            }
            else if (info.Length > 39)
            {
                AddInfo = info.Substring(0, 39);
                info = info.Substring(39);

                while (info.Length > 0)
                {
                    Inlines.Add(new LineBreak());

                    if (info.Length > 60)
                    {
                        Inlines.Add("    " + info.Substring(0, 60));
                        info = info.Substring(60);
                    }
                    else
                    {
                        Inlines.Add("    " + info);
                        break;
                    }
                }
            }
           
           // Returns the text left after wrapping. That is the whole string when it fit in 39
           // characters, and the last chunk otherwise.
           return info;
        }

        #endregion
    

    }

    public partial class StatusSection : Span
    {
        public AirSegment Segment { get; set; }
        public OpenAirSegment OpenSegment { get; set; }
        public String StatusCode { get; private set; }
        /// <summary>
        /// Only Segment is set by this constructor, and OpenSegment stays null. The FillData(false)
        /// call matches that.
        /// </summary>
        public StatusSection(AirSegment segment)
        {
            InitializeComponent();
            Segment = segment;
            FillData(false);
            this.DataContext = this;
        }
        /// <summary>
        /// Only OpenSegment is set by this constructor, so FillData(true) must be used; the other
        /// flag would read the null Segment.
        /// </summary>
        public StatusSection(OpenAirSegment openSegment)
        {
            InitializeComponent();
            OpenSegment = openSegment;
            FillData(true);
            this.DataContext = this;
        }
        /// <summary>
        /// Prefixes a space to the upper-cased status text and keeps the first 57 characters in
        /// StatusCode. The rest becomes space-prefixed lines of up to 57. Example: 130 characters
        /// give 57, then 57, then 16. A second call appends further inlines, because nothing is
        /// cleared first.
        /// </summary>
        public void FillData(bool isOpen)        
        {
            string line = "";
            if (isOpen)
            {
                line = " " + Common.getStatusCode(OpenSegment.SegmentStatusCode).ToUpper();
            }
            else
            {
                line = " " + Common.getStatusCode(Segment.SegmentStatusCode).ToUpper();
            }

            if (line.Length <= 57)
            {
                this.StatusCode = line;
                return;
            }
            else
            {
                this.StatusCode = line.Substring(0, 57);
                line = line.Substring(57);

                while (line.Length > 0)
                {
                    this.Inlines.Add(new LineBreak());

                    if (line.Length > 57)
                    {
                        Inlines.Add(" " + line.Substring(0, 57));
                        line = line.Substring(57);
                    }
                    else
                    {
                        Inlines.Add(" " + line);

                        break;
                    }
                }
                
            }
        }
    }

    public partial class PNRCorporateIdentificationLine : Span
    {
        public CorporateIdentification CorporateId { get; private set; }
        #region "Constructors"
        /// <summary>
        /// Stores the identification and binds the span to itself so that markup bindings can read
        /// CorporateId.
        /// </summary>
        public PNRCorporateIdentificationLine(CorporateIdentification corporateId)
        {
            InitializeComponent();

            this.CorporateId = corporateId;

            this.DataContext = this;
        }
        #endregion
    }
}
