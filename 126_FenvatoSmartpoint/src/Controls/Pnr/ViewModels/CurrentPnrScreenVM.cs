/*
 * Builds and maintains the WPF view model for the current PNR screen. It turns a BookingFile into
 * bound text and Span content: header indicators, passengers, segments and postscript. It also
 * keeps an ordered list of PnrSectionModel buttons, and each button opens a section whose Span is
 * filled on demand by a loader action. RefreshPnr drives a refresh: it sets BookingFileProperty,
 * reconciles the connection, fetches PreviousBookingFileProperty, rebuilds the header spans and
 * then adds, removes or reloads section buttons by comparing the current and previous files.
 * Clicks come back through CommonClickHandler and UpdateSections, which use the Loaded and Visible
 * flags on each section to decide whether to load, reload or simply show or hide its cached Span.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    using PnrSectionButtonControl = Fenvato.Smartpoint.Controls.PnrSectionButtonControl;
    /// <summary>
    /// This controlVM puts everything together, Origianl file address, agent created by, signon, host PCC and other properties.
    /// This propeties can be changed from options>general > PNR scan options either displalying all data or just what the user
    /// selects
    /// </summary>
    public class CurrentPnrScreenVM : SimpleViewModelBase
    {
        #region Private Attributes

        /// <summary>
        /// Class constructor. Initialize paragraphs.
        /// Assign to the paragraph created the button control for the current screen.
        /// </summary>
        public CurrentPnrScreenVM(bool showAll, bool stayView, bool lastAgentView,bool hideAll) : this(UIHelper.Instance.CurrentTEControl.Connection, showAll, stayView, lastAgentView, hideAll)
        {
        }

        /// <summary>
        /// Class constructor for the given connection.
        /// Initializes spans, dictionaries and buttons.
        /// </summary>
        public CurrentPnrScreenVM(Smartpoint.Common.Connection connection, bool showAll, bool stayView, bool lastAgentView, bool hideAll)
        {
            // The GDS enum is cached apart from CurrentConnection. CheckConnectionChange later
            // compares the live terminal connection against this cached value, and the
            // GDS-dependent helpers read it when choosing labels and loaders.
            Connection = connection.ConnectionType.Gds;
            CurrentConnection = connection;
            // The spans must exist before InitializeButtons, which adds the button views and cart
            // buttons into TopParagraph, MiddleParagraph and the cart spans. Created later, those
            // Inlines calls would hit null spans.
            InitializeSpans();
            ShowAll = showAll;
            HideAll = hideAll;
            StayView = stayView;
            LastAgentView = lastAgentView;
            // The section control must exist before InitializeButtonsDictionaries. The action
            // dictionary captures method groups on this instance, and a null instance there fails
            // with a null reference while the dictionary is being built.
            this.PnrSectionButtonControl = new PnrSectionButtonControl(this);
            // The dictionaries are built before InitializeButtons because InsertButtonAll reads
            // the All button's text and tooltip from them.
            InitializeButtonsDictionaries();
            InitializeButtons();
            // InitializeButtons has already applied this same setting. Assigning it again also
            // sets MiddleParagraphVisible to the opposite value, so exactly one of the two button
            // rows shows.
            TopParagraphVisible = Properties.Settings.Default.showButtonsTop;
        }

        /// <summary>
        /// List of pnr section buttons
        /// </summary>
        private ObservableCollection<PnrSectionModel> listButtonsControls;

        /// <summary>
        /// Current button padding
        /// </summary>
        private Thickness buttonServiceSystemInfoPadding;

        /// <summary>
        /// Current button padding
        /// </summary>
        private Thickness buttonAddressDataPadding;

        /// <summary>
        /// Current button font size
        /// </summary>
        private int buttonAddressDataFontSize;

        /// <summary>
        /// Load shopping cart command.
        /// </summary>
        private ICommand loadShoppingCartCommand;

        /// <summary>
        /// Shopping cart button.
        /// </summary>
        private System.Windows.Controls.Button shoppingCartButton;

        /// <summary>
        /// Shopping cart button.
        /// </summary>
        private System.Windows.Controls.Button shoppingCartTopButton;

        /// <summary>
        /// Global Host
        /// </summary>
        private string globalHostBoundText;

        /// <summary>
        /// Agecny PCC
        /// </summary>
        private string agencyPccBoundText;

        /// <summary>
        /// Agecny Name
        /// </summary>
        private string agencyNameBoundText;

        /// <summary>
        /// Original in PCC creation
        /// </summary>
        private string originalLocationBoundText;

        /// <summary>
        /// Record locator
        /// </summary>
        private string recordLocationBoundText;

        /// <summary>
        /// Location booked in
        /// </summary>
        private string bookingLocationBoundText;

        /// <summary>
        /// Creator signOn
        /// </summary>
        private string creatorSignInboundText;

        /// <summary>
        /// Host PCC or duty code if File address not exits
        /// </summary>
        private string dutyCodeBoundText;

        /// <summary>
        /// IATA number
        /// </summary>
        private string iataNumberBoundText;

        /// <summary>
        /// Booking file creation date
        /// </summary>
        private string creationDateBoundText;

        /// <summary>
        /// File address
        /// </summary>
        private string fileAddressBoundText;

        /// <summary>
        /// Agent created by
        /// </summary>
        private string agentCreatedByBoundText;

        /// <summary>
        /// Queue information
        /// </summary>
        private QueueInfo queueInformation;

        /// <summary>
        /// Big flag used systemicaly when the PNR has changed
        /// </summary>
        private bool isNeededEletronicTicketUpdate = false;

        /// <summary>
        /// Represente the RLOC data
        /// </summary>
        private string rlocBoundText;

        /// <summary>
        /// Record locator holder
        /// </summary>
        private string inUseText;

        /// <summary>
        /// Simultaneous update text
        /// </summary>
        private string simultaneousUpdateText;

        /// <summary>
        /// Pricing record exist text
        /// </summary>
        private string pricingRecordExistText;

        /// <summary>
        /// Notepad Paragraph visibility
        /// </summary>
        private bool notepadsParagraphVisible;

        /// <summary>
        /// End of transation paragraph visibility.
        /// </summary>
        private bool postScriptParagraphVisible = true;

        /// <summary>
        /// Passenger Paragraph visibility
        /// </summary>
        private bool segmentsParagraphVisible = true;

        /// <summary>
        /// Header paragraph visibility
        /// </summary>
        private bool middleParagraphVisible;

        /// <summary>
        /// Header paragraph visibility
        /// </summary>
        private bool topParagraphVisible;

        /// <summary>
        /// Header paragraph visibility
        /// </summary>
        private bool headerParagraphVisible = true;

        /// <summary>
        /// Queue span visibility
        /// </summary>
        private bool spanQueueIndicatorVisible = true;

        /// <summary>
        /// In use span visibility
        /// </summary>
        private bool spanInUseIndicatorVisible = true;

        /// <summary>
        /// Global booking span visibility
        /// </summary>
        private bool spanGlobalBookingVisible = true;

        /// <summary>
        /// Agency span visibility
        /// </summary>
        private bool spanAgencyVisible = true;

        /// <summary>
        /// Bound visibility of the simultaneous-update indicator. IfPnrChangedOrInUse sets it each
        /// time a non-null booking file is assigned.
        /// </summary>
        private bool simultaneousUpdateIndicatorVisible = true;

        /// <summary>
        /// Borrowed span visibility.
        /// </summary>
        private bool borrowedVisible = true;

        /// <summary>
        /// Header span visibility.
        /// </summary>
        private bool spanHeaderLineVisible = true;

        /// <summary>
        /// Queue Info visibility.
        /// </summary>
        private bool spanQueueInfoVisible = true;

        /// <summary>
        /// Queue Date Range visibility.
        /// </summary>
        private bool spanQueueDateRangeVisible = true;

        /// <summary>
        /// Queue category visibility.
        /// </summary>
        private bool spanQueueCategoryVisible = true;

        /// <summary>
        /// Pricing record exist visibility.
        /// </summary>
        private bool pricingRecordExistVisible = true;

        /// <summary>
        /// Agent created by visibility.
        /// </summary>
        private bool agentCreatedByVisible;

        /// <summary>
        /// PNR header span
        /// </summary>
        private Span headerParagraph;

        /// <summary>
        /// PNR header span
        /// </summary>
        private Span topParagraph;

        /// <summary>
        /// PNR header span
        /// </summary>
        private Span topCartParagraph;

        /// <summary>
        /// PNR header span
        /// </summary>
        private Span middleParagraph;

        /// <summary>
        /// PNR header span
        /// </summary>
        private Span middleCartParagraph;

        /// <summary>
        /// End of transaction span
        /// </summary>
        private Span spanPostScript;

        /// <summary>
        /// The segments passengers span
        /// </summary>
        private Span spanSegmentsLines;

        /// <summary>
        /// The segments passengers span
        /// </summary>
        private Span spanPassengersLines;

        /// <summary>
        /// NotePad Span
        /// </summary>
        private Span spanNotepadRemarks;

        /// <summary>
        /// NotePad Paragraph
        /// </summary>
        private Span notepadsParagraph;

        /// <summary>
        /// Global booking  span
        /// </summary>
        private Span spanGlobalBooking;

        /// <summary>
        /// Agency span
        /// </summary>
        private Span spanAgency;

        /// <summary>
        /// Record locator
        /// </summary>
        private Span recordLocation;

        /// <summary>
        /// Principal booking file being analyzed
        /// </summary>
        private BookingFile bookingFileProperty;

        /// <summary>
        /// Queue Info
        /// </summary>
        private ObservableCollection<string> headerLines;

        #endregion

        #region Public Properties

        /// <summary>
        /// Booking file of the current PNR being analized.
        /// </summary>
        public BookingFile BookingFileProperty
        {
            get
            {
                return bookingFileProperty;
            }

            // Assigning a non-null file only recomputes the simultaneous-update and in-use
            // indicators. Sections and header text are not rebuilt here; RefreshPnr and LoadPnr do
            // that. Assigning null stores the null and leaves every indicator at its last value.
            internal set
            {
                bookingFileProperty = value;

                if (bookingFileProperty != null)
                {
                    IfPnrChangedOrInUse();
                }
            }
        }

        /// <summary>
        /// Previous booking file of the current PNR being analized.
        /// </summary>
        public BookingFile PreviousBookingFileProperty
        {
            // Snapshot used as the baseline for every change comparison in RefreshPNRSections and
            // ResetHeaderSpans. While it is null, each section takes the plain add-or-remove path,
            // because every refresh branch first requires a previous file.
            get;
            internal set;
        }

        /// <summary>
        /// GDS
        /// </summary>
        private Gds Connection
        {
            // Holds the GDS of the connection this view model was last set up for.
            // IsGarrinoOrWorldspanConnection, IsShowTicketDataChanged, CanShowTicketingButton and
            // the in-use text all read it, not the live terminal control.
            get;
            set;
        }

        /// <summary>
        /// Current day - CreationDate
        /// </summary>
        public string Day
        {
            get;
            set;
        }

        /// <summary>
        /// Active Expander used by: pnrCore,DivideBookingFileControl,PNRDivideBookingFilePlugin
        /// </summary>
        public ExpansionSpan ActiveExpander { get; set; }

        /// <summary>
        /// Type pnrCore.
        /// </summary>
        public PnrCore ParentPlugin { get; set; }

        /// <summary>
        /// Used in options, to show all or just what the use selects.
        /// </summary>
        public bool ShowAll { get; set; }

        /// <summary>
        /// Used in options, to show all or just what the use selects.
        /// </summary>
        public bool HideAll { get; set; }

        /// <summary>
        /// If this value is true it stays in the current view.
        /// </summary>
        public bool StayView { get; set; }

        /// <summary>
        /// If this value is true it stays in the current view.
        /// </summary>
        public bool LastAgentView { get; set; }

        /// <summary>
        /// Class that handles PNR buttons.
        /// </summary>
        public PnrSectionButtonControl PnrSectionButtonControl { get; set; }

        /// <summary>
        /// Buttons control
        /// </summary>
        public Controls.Pnr.Views.PnrSectionButtons PnrButtonsControl { get; set; }

        /// <summary>
        /// Buttons control
        /// </summary>
        public Controls.Pnr.Views.PnrSectionButtons PnrTopButtonsControl { get; set; }

        /// <summary>
        /// Buttons Content Dictionary
        /// </summary>
        public Dictionary<string, string> ButtonsContentDictionary { get; set; }

        /// <summary>
        /// Buttons Tooltip Dictionary
        /// </summary>
        public Dictionary<string, string> ButtonsTooltipDictionary { get; set; }

        /// <summary>
        /// Buttons Action Dictionary
        /// </summary>
        public Dictionary<string, Action<BookingFile, Span>> ButtonsActionDictionary { get; set; }

        /// <summary>
        /// the current agent connection.
        /// </summary>
        public Smartpoint.Common.Connection CurrentConnection { get; set; }

        /// <summary>
        /// Sets or returns the collection ob buttons.
        /// </summary>
        public ObservableCollection<PnrSectionModel> ListButtonsControls
        {
            get
            {
                return this.listButtonsControls;
            }

            // Replacing the collection raises a change notification for both button views.
            // AddButtonAndOrderList and DeleteCustomButtons always assign a new collection rather
            // than editing the old one, so this setter is how the views see reordering.
            set
            {
                this.listButtonsControls = value;
                this.OnPropertyChanged("ListButtonsControls");
            }
        }

        /// <summary>
        /// Gets the command used to load shopping cart.
        /// </summary>
        public ICommand LoadShoppingCartCommand
        {
            // The command is created lazily on first read and then reused. Both shopping cart
            // buttons get this one instance in AddShoppingCartButton.
            get
            {
                return loadShoppingCartCommand ??
                    (loadShoppingCartCommand = new RelayCommand(
                                               (obj) => this.LoadShoppingCart(obj)));
            }
        }

        /// <summary>
        /// Reads the cached Connection value. Just after a GDS switch it reflects the old GDS until
        /// CheckConnectionChange updates the cache. GetServiceSystemInfoKey and GetAddresskey
        /// instead read the live terminal control.
        /// </summary>
        private bool IsGarrinoOrWorldspanConnection
        {
            get { return Connection == Gds.Garrino || Connection == Gds.Worldspan; }
        }

        /// <summary>
        /// End of transation span
        /// </summary>
        public Span SpanPostScript
        {
            get
            {
                return spanPostScript;
            }

            set
            {
                spanPostScript = value;
                OnPropertyChanged("SpanPostScript");
            }
        }

        /// <summary>
        /// The segments passengers span
        /// </summary>
        public Span SpanSegmentsLines
        {
            get
            {
                return spanSegmentsLines;
            }

            set
            {
                spanSegmentsLines = value;
                OnPropertyChanged("SpanSegmentsLines");
            }
        }

        /// <summary>
        /// The segments passengers span
        /// </summary>
        public Span SpanPassengersLines
        {
            get
            {
                return spanPassengersLines;
            }

            set
            {
                spanPassengersLines = value;
                OnPropertyChanged("SpanPassengersLines");
            }
        }

        /// <summary>
        /// NotePad Span
        /// </summary>
        public Span SpanNotepadRemarks
        {
            get
            {
                return spanNotepadRemarks;
            }

            set
            {
                spanNotepadRemarks = value;
                OnPropertyChanged("SpanNotepadRemarks");
            }
        }

        /// <summary>
        /// NotePad Paragraph
        /// </summary>
        public Span NotepadsParagraph
        {
            get
            {
                return notepadsParagraph;
            }

            set
            {
                notepadsParagraph = value;
                OnPropertyChanged("NotepadsParagraph");
            }
        }

        /// <summary>
        /// Global booking  span
        /// </summary>
        public Span SpanGlobalBooking
        {
            get
            {
                return spanGlobalBooking;
            }

            set
            {
                spanGlobalBooking = value;
                OnPropertyChanged("SpanGlobalBooking");
            }
        }

        /// <summary>
        /// Header
        /// </summary>
        public Span HeaderParagraph
        {
            get
            {
                return headerParagraph;
            }

            set
            {
                headerParagraph = value;
                OnPropertyChanged("HeaderParagraph");
            }
        }

        /// <summary>
        /// Button
        /// </summary>
        public Span TopParagraph
        {
            get
            {
                return topParagraph;
            }

            set
            {
                topParagraph = value;
                OnPropertyChanged("TopParagraph");
            }
        }

        /// <summary>
        /// Button
        /// </summary>
        public Span TopCartParagraph
        {
            get
            {
                return topCartParagraph;
            }

            set
            {
                topCartParagraph = value;
                OnPropertyChanged("TopCartParagraph");
            }
        }

        /// <summary>
        /// Header
        /// </summary>
        public Span MiddleParagraph
        {
            get
            {
                return middleParagraph;
            }

            set
            {
                middleParagraph = value;
                OnPropertyChanged("MiddleParagraph");
            }
        }

        /// <summary>
        /// Button
        /// </summary>
        public Span MiddleCartParagraph
        {
            get
            {
                return middleCartParagraph;
            }

            set
            {
                middleCartParagraph = value;
                OnPropertyChanged("MiddleCartParagraph");
            }
        }

        /// <summary>
        /// Agency span
        /// </summary>
        public Span SpanAgency
        {
            get
            {
                return spanAgency;
            }

            set
            {
                spanAgency = value;
                OnPropertyChanged("SpanAgency");
            }
        }

        /// <summary>
        /// Record locator
        /// </summary>
        public Span RecordLocation
        {
            get
            {
                return recordLocation;
            }

            set
            {
                recordLocation = value;
                OnPropertyChanged("RecordLocation");
            }
        }


        /// <summary>
        /// Gets or sets the current button's padding
        /// </summary>
        public Thickness ButtonServiceSystemInfoPadding
        {
            get
            {
                return buttonServiceSystemInfoPadding;
            }

            set
            {
                buttonServiceSystemInfoPadding = value;
                OnPropertyChanged("ButtonServiceSystemInfoPadding");
            }
        }

        /// <summary>
        /// Gets or sets the current button's padding
        /// </summary>
        public Thickness ButtonAddressDataPadding
        {
            get
            {
                return buttonAddressDataPadding;
            }

            set
            {
                buttonAddressDataPadding = value;
                OnPropertyChanged("ButtonAddressDataPadding");
            }
        }

        /// <summary>
        /// Gets or sets the current button's font size
        /// </summary>
        public int ButtonAddressDataFontSize
        {
            get
            {
                return buttonAddressDataFontSize;
            }

            set
            {
                buttonAddressDataFontSize = value;
                OnPropertyChanged("ButtonAddressDataFontSize");
            }
        }

        /// <summary>
        /// Header paragraph visibility
        /// </summary>
        public bool HeaderParagraphVisible
        {
            get
            {
                return headerParagraphVisible;
            }

            set
            {
                headerParagraphVisible = value;
                OnPropertyChanged("HeaderParagraphVisible");
            }
        }

        /// <summary>
        /// Notepad Paragraph visibility
        /// </summary>
        public bool NotepadsParagraphVisible
        {
            get
            {
                return notepadsParagraphVisible;
            }

            set
            {
                notepadsParagraphVisible = value;
                OnPropertyChanged("NotepadsParagraphVisible");
            }
        }

        /// <summary>
        /// Used to show the queue span or not
        /// </summary>
        public bool SpanQueueIndicatorVisible
        {
            get
            {
                return spanQueueIndicatorVisible;
            }

            set
            {
                spanQueueIndicatorVisible = value;
                OnPropertyChanged("SpanQueueIndicatorVisible");
            }
        }

        /// <summary>
        /// Used to show the InUse span or not
        /// </summary>
        public bool SpanInUseIndicatorVisible
        {
            get
            {
                return spanInUseIndicatorVisible;
            }

            set
            {
                spanInUseIndicatorVisible = value;
                OnPropertyChanged("SpanInUseIndicatorVisible");
            }
        }

        /// <summary>
        /// Used to show the global booking span or not
        /// </summary>
        public bool SpanGlobalBookingVisible
        {
            get
            {
                return spanGlobalBookingVisible;
            }

            set
            {
                spanGlobalBookingVisible = value;
                OnPropertyChanged("SpanGlobalBookingVisible");
            }
        }

        /// <summary>
        /// Used to show the agency span or not
        /// </summary>
        public bool SpanAgencyVisible
        {
            get
            {
                return spanAgencyVisible;
            }

            set
            {
                spanAgencyVisible = value;
                OnPropertyChanged("SpanAgencyVisible");
            }
        }

        /// <summary>
        ///  Header paragraph visibility
        /// </summary>
        public bool MiddleParagraphVisible
        {
            get
            {
                return middleParagraphVisible;
            }

            set
            {
                middleParagraphVisible = value;
                OnPropertyChanged("MiddleParagraphVisible");
            }
        }

        /// <summary>
        ///  Header paragraph visibility
        /// </summary>
        public bool TopParagraphVisible
        {
            get
            {
                return topParagraphVisible;
            }

            // Setting the top row's visibility always sets the middle row to the opposite value.
            // The middle notification is raised before the top one, so the two rows are never
            // bound visible together.
            set
            {
                topParagraphVisible = value;
                MiddleParagraphVisible = !topParagraphVisible;
                OnPropertyChanged("TopParagraphVisible");
            }
        }

        /// <summary>
        /// Agent created by span visibility
        /// </summary>
        [Obsolete("Property deprecated")]
        public bool AgentCreatedByVisible
        {
            get
            {
                return agentCreatedByVisible;
            }

            set
            {
                agentCreatedByVisible = value;
                OnPropertyChanged("AgentCreatedByVisible");
            }
        }

        /// <summary>
        /// End of transation paragraph visibility.
        /// </summary>
        public bool PostScriptParagraphVisible
        {
            get
            {
                return postScriptParagraphVisible;
            }

            set
            {
                postScriptParagraphVisible = value;
                OnPropertyChanged("PostScriptParagraphVisible");
            }
        }

        /// <summary>
        /// Passenger Paragraph visibility
        /// </summary>
        public bool SegmentsParagraphVisible
        {
            get
            {
                return segmentsParagraphVisible;
            }

            set
            {
                segmentsParagraphVisible = value;
                OnPropertyChanged("SegmentsParagraphVisible");
            }
        }

        /// <summary>
        /// Queue Info visibility
        /// </summary>
        public bool SpanQueueInfoVisible
        {
            get
            {
                return spanQueueInfoVisible;
            }

            set
            {
                spanQueueInfoVisible = value;
                OnPropertyChanged("SpanQueueInfoVisible");
            }
        }

        /// <summary>
        /// Queue category visibility
        /// </summary>
        public bool SpanQueueCategoryVisible
        {
            get
            {
                return spanQueueCategoryVisible;
            }

            set
            {
                spanQueueCategoryVisible = value;
                OnPropertyChanged("SpanQueueCategoryVisible");
            }
        }

        /// <summary>
        /// Queue Date Range visibility
        /// </summary>
        public bool SpanQueueDateRangeVisible
        {
            get
            {
                return spanQueueDateRangeVisible;
            }

            set
            {
                spanQueueDateRangeVisible = value;
                OnPropertyChanged("SpanQueueDateRangeVisible");
            }
        }

        /// <summary>
        /// Set by IfPnrChangedOrInUse from the booking file's simultaneous-update flag. When it is
        /// true, the in-use indicator is forced off.
        /// </summary>
        public bool SimultaneousUpdateIndicatorVisible
        {
            get
            {
                return simultaneousUpdateIndicatorVisible;
            }

            set
            {
                simultaneousUpdateIndicatorVisible = value;
                OnPropertyChanged("SimultaneousUpdateIndicatorVisible");
            }
        }

        /// <summary>
        /// Mirrors the booking file's borrowed-viewer flag. FormatHeader copies it on each header
        /// rebuild.
        /// </summary>
        public bool BorrowedVisible
        {
            get
            {
                return borrowedVisible;
            }

            set
            {
                borrowedVisible = value;
                OnPropertyChanged("BorrowedVisible");
            }
        }

        /// <summary>
        /// FormatHeader turns this on only when the booking file has header lines and did not come
        /// from a queue.
        /// </summary>
        public bool SpanHeaderLineVisible
        {
            get
            {
                return spanHeaderLineVisible;
            }

            set
            {
                spanHeaderLineVisible = value;
                OnPropertyChanged("SpanHeaderLineVisible");
            }
        }

        /// <summary>
        /// Holds the booking file's own simultaneous-update message. When that message is empty it
        /// holds a fixed non-localizable fallback.
        /// </summary>
        public string SimultaneousUpdateText
        {
            get
            {
                return simultaneousUpdateText;
            }

            set
            {
                simultaneousUpdateText = value;
                OnPropertyChanged("SimultaneousUpdateText");
            }
        }

        /// <summary>
        /// Pricing record exist visibility
        /// </summary>
        public bool PricingRecordExistVisible
        {
            get
            {
                return pricingRecordExistVisible;
            }

            set
            {
                pricingRecordExistVisible = value;
                OnPropertyChanged("PricingRecordExistVisible");
            }
        }

        /// <summary>
        /// Pricing record exist text
        /// </summary>
        public string PricingRecordExistText
        {
            get
            {
                return pricingRecordExistText;
            }

            set
            {
                pricingRecordExistText = value;
                OnPropertyChanged("PricingRecordExistText");
            }
        }

        /// <summary>
        /// Gets or sets the global host
        /// </summary>
        public string GlobalHostBoundText
        {
            get
            {
                return globalHostBoundText;
            }

            set
            {
                globalHostBoundText = value;
                OnPropertyChanged("GlobalHostBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the current agency PCC
        /// </summary>
        public string AgencyPccBoundText
        {
            get
            {
                return agencyPccBoundText;
            }

            set
            {
                agencyPccBoundText = value;
                OnPropertyChanged("AgencyPccBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the current agency Name
        /// </summary>
        public string AgencyNameBoundText
        {
            get
            {
                return agencyNameBoundText;
            }

            set
            {
                agencyNameBoundText = value;
                OnPropertyChanged("AgencyNameBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the original location
        /// </summary>
        public string OriginalLocationBoundText
        {
            get
            {
                return originalLocationBoundText;
            }
            set
            {
                originalLocationBoundText = value;
                OnPropertyChanged("OriginalLocationBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the current record locator
        /// </summary>
        public string RecordLocationBoundText
        {
            get
            {
                return recordLocationBoundText;
            }

            set
            {
                recordLocationBoundText = value;
                OnPropertyChanged("RecordLocationBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the booking location
        /// </summary>
        public string BookingLocationBoundText
        {
            get
            {
                return bookingLocationBoundText;
            }

            set
            {
                bookingLocationBoundText = value;
                OnPropertyChanged("BookingLocationBoundText");
            }
        }

        /// <summary>
        /// Gets or sets creator signOn
        /// </summary>
        public string CreatorSignInboundText
        {
            get
            {
                return creatorSignInboundText;
            }

            set
            {
                creatorSignInboundText = value;
                OnPropertyChanged("CreatorSignInboundText");
            }
        }

        /// <summary>
        /// Gets or sets the PCC
        /// </summary>
        public string DutyCodeBoundText
        {
            get
            {
                return dutyCodeBoundText;
            }

            set
            {
                dutyCodeBoundText = value;
                OnPropertyChanged("DutyCodeBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the current agency PCC
        /// </summary>
        public string IataNumberBoundText
        {
            get
            {
                return iataNumberBoundText;
            }

            set
            {
                iataNumberBoundText = value;
                OnPropertyChanged("IataNumberBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the creation date
        /// </summary>
        public string CreationDateBoundText
        {
            get
            {
                return creationDateBoundText;
            }

            set
            {
                creationDateBoundText = value;
                OnPropertyChanged("CreationDateBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the File Address
        /// </summary>
        public string FileAddressBoundText
        {
            get
            {
                return fileAddressBoundText;
            }

            set
            {
                fileAddressBoundText = value;
                OnPropertyChanged("FileAddressBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the agent created by
        /// </summary>
        public string AgentCreatedByBoundText
        {
            get
            {
                return agentCreatedByBoundText;
            }

            set
            {
                agentCreatedByBoundText = value;
                OnPropertyChanged("AgentCreatedByBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the Queue Information.
        /// </summary>
        public QueueInfo QueueInformation
        {
            get
            {
                return queueInformation;
            }

            set
            {
                queueInformation = value;
                OnPropertyChanged("QueueInformation");
            }
        }

        /// <summary>
        /// Gets or sets the Queue Information.
        /// </summary>
        public ObservableCollection<string> HeaderLines
        {
            get
            {
                return headerLines;
            }

            set
            {
                headerLines = value;
                OnPropertyChanged("HeaderLines");
            }
        }

        /// <summary>
        /// Gets or sets the Locator data
        /// </summary>
        public string RlocBoundText
        {
            get
            {
                return rlocBoundText;
            }

            set
            {
                rlocBoundText = value;
                OnPropertyChanged("RlocBoundText");
            }
        }

        /// <summary>
        /// Gets or sets the record locator
        /// </summary>
        public string InUseText
        {
            get
            {
                return inUseText;
            }

            set
            {
                inUseText = value;
                OnPropertyChanged("InUseText");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method responsible for identifying from which item the calling event comes from. 
        /// With the element identified calls the method UpdateSections to update the specified section. 
        /// </summary>
        /// <param name="source">Reference</param>
        public void CommonClickHandler(FrameworkElement source)
        {
            // Clicks arrive from either button row. The element's DataContext is the
            // PnrSectionModel the button template is bound to, and anything else is ignored
            // without error.
            if (source == null)
            {
                return;
            }

            var sourceContent = source.DataContext as PnrSectionModel;
            if (sourceContent == null)
            {
                return;
            }

            // Dispatches by CommandButtonId, not by the display text, so relabelling a button
            // after a GDS change does not break routing.
            UpdateSections(sourceContent.CommandButtonId);
        }

        /// <summary>
        /// Agent created by event.
        /// </summary>
        /// <param name="sender">Object action.</param>
        /// <param name="e">Mouse button.</param>
        public void AgentCreatedByLinkPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click queries the host history again rather than reusing the value cached in
            // PnrHelper. The result is empty when no matching history line is found or a
            // non-sign-on error occurs.
            string actualAgent = this.GetCreatingAgentFromHistory();
            SmartRunHyperlink smartRunHyperlink = (SmartRunHyperlink)sender;

            // The Tag holds the two-character agent value parsed from the sign-on.
            // AddAgentCreatedByCharacters stored it when it created this link.
            string agentMessageByHistory = smartRunHyperlink.Tag.ToString();

            // The message box appears only when the history value matches the parsed sign-on
            // value, ignoring case. Either way the link is replaced below.
            if (actualAgent.Equals(agentMessageByHistory, StringComparison.OrdinalIgnoreCase))
            {
                string warningMessage = Resources.AGENT_INITIALS_FROM_HISTORY_MESSAGE;
                UIHelper.Instance.ShowMessageBox(warningMessage, MessageBoxImage.Asterisk);
            }

            bool remove = HeaderParagraph.Inlines.Remove(smartRunHyperlink);
            // The link lives in RecordLocation, where AddAgentCreatedByCharacters put it. It is
            // swapped for a plain run showing the history value, so a second click is not
            // possible. If the lookup returned empty, the run shows no text.
            RecordLocation.Inlines.Remove(smartRunHyperlink);
            SmartRun sr = new SmartRun { BoundText = actualAgent };
            RecordLocation.Inlines.Add(sr);
        }

        /// <summary>
        /// Executes command to show booking file's forms.
        /// </summary>
        public void FormLinkLeftButtonDown()
        {           
            // With the new customer-information screen enabled, the window opens directly on the
            // matching tab; the last two arguments are passed as false and null. Otherwise the
            // older screen opens with no tab preselected. The ticket and address handlers below
            // follow the same pattern.
            if (Properties.Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(Fenvato.TravelData.Helpers.CustomerInformationTabs.Payment, false, null);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }

        /// <summary>
        /// Executes command to show booking file's tikets.
        /// </summary>
        public void TicketLinkLeftButtonDown()
        {
            // Same switch as the form handler, but the new screen opens on the Ticketing tab.
            if (Properties.Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(Fenvato.TravelData.Helpers.CustomerInformationTabs.Ticketing, false, null);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }

        /// <summary>
        /// Executes command to show booking file's addresses.
        /// </summary>
        public void AdderssLinkLeftButtonDown()
        {
            // Same switch as the form handler, but the new screen opens on the Address tab.
            if (Properties.Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(Fenvato.TravelData.Helpers.CustomerInformationTabs.Address, false, null);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }

        /// <summary>
        ///  Method responsible for identifying from which item the calling event comes from. 
        /// With the element identified calls the method SetSingleViewModeFalse to reset the button's state.
        /// </summary>
        /// <param name="name">Button name</param>
		public void CloseButtonClick(string name)
        {
            // Matches by CommandButtonId and hides that section. It then recomputes the All
            // button, because once any section is hidden the All button can no longer be on. The
            // loop visits every item, so duplicate ids would all be hidden.
            foreach (PnrSectionModel item in this.ListButtonsControls)
            {
                // Reset the button state
                if (item.CommandButtonId != null && item.CommandButtonId.Equals(name))
                {
                    item.PnrControlVisible = false;
                    this.ButtonAllAutoSelect();
                }
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// This method adds the notepadAnalysis
        /// </summary>
        /// <param name="remarks">Notepads analysis</param>
        internal void DisplayNotepadRemarks(ReadOnlyCollection<BookingFileRemark> remarks)
        {
            // Makes sure the notepads button exists at position 8. If it already exists and the
            // file is unchanged and visible, it is reloaded, otherwise reset. The remarks
            // themselves are then written into the shared SpanNotepadRemarks, not into the
            // button's own span.
            AddOrRefreshButtonListByName("btnNotepads", 8);

            this.PnrSectionButtonControl.LoadnotePadRemark(remarks, SpanNotepadRemarks);
            // The Span instance does not change when its inlines are replaced, so the notification
            // is raised by hand to make bindings re-read it.
            this.OnPropertyChanged("SpanNotepadRemarks");
        }

        /// <summary>
        ///  Resets the properties for all the other sections to the false so as to show only single view page. 
        /// </summary>
        /// <param name="sourceName">Selected Source</param>
        internal void SetFalseValues(string sourceName)
        {
            // A null or empty name hides every section. Otherwise only sections whose display text
            // equals the name are hidden. Display text changes with the GDS, so this compares
            // against the current labels.
            if (string.IsNullOrEmpty(sourceName))
            {
                RemoveAllSections();
            }

            foreach (var item in this.ListButtonsControls)
            {
                if (item.CommandButtonText.Equals(sourceName))
                {
                    item.PnrControlVisible = false;
                    continue;
                }
            }
        }

        /// <summary>
        ///  Removes sections
        /// </summary>
        internal void ChangeShowObligatoryValues()
        {
            // Only visibility is cleared. Loaded flags and span content stay, so showing a section
            // again reuses what was already loaded.
            RemoveAllSections();
        }

        /// <summary>
        /// Adds a control to the UI components of this mefiVM, to paint 
        /// </summary>        
        internal void SetVariablesOptions()
        {
            // ADDRESS
            if (Properties.Settings.Default.showAddress)
            {
                // Each block below applies one option setting. When the setting is on, LoadSection
                // loads the section once and shows it. When it is off, the section is hidden but
                // keeps its content. A button that does not exist, because the file had no such
                // data, is skipped. The address setting covers whichever address button the GDS
                // uses, whichever comes first in list order.
                PnrSectionModel buttonAddressSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnAddress") || x.CommandButtonId.Equals("btnAddressAndEmail"));

                if (buttonAddressSection != null)
                {
                    LoadSection(buttonAddressSection);
                }
            }
            else
            {
                PnrSectionModel buttonAddressSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnAddress") || x.CommandButtonId.Equals("btnAddressAndEmail"));

                if (buttonAddressSection != null)
                {
                    buttonAddressSection.PnrControlVisible = false;
                }
            }

            // FORM
            if (Properties.Settings.Default.showFormOfPayments)
            {
                PnrSectionModel buttonFormSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnFormOfPayments"));

                if (buttonFormSection != null)
                {
                    LoadSection(buttonFormSection);
                }
            }
            else
            {
                PnrSectionModel buttonFormSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnFormOfPayments"));

                if (buttonFormSection != null)
                {
                    buttonFormSection.PnrControlVisible = false;
                }
            }

            // INVOICE REMARK
            if (Properties.Settings.Default.showInvoice)
            {
                PnrSectionModel buttonInvoiceRemarkSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnInvoiceRemark"));

                if (buttonInvoiceRemarkSection != null)
                {
                    LoadSection(buttonInvoiceRemarkSection);
                }
            }
            else
            {
                PnrSectionModel buttonInvoiceRemarkSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnInvoiceRemark"));

                if (buttonInvoiceRemarkSection != null)
                {
                    buttonInvoiceRemarkSection.PnrControlVisible = false;
                }
            }

            // NOTEPADS REMARK
            if (Properties.Settings.Default.showNotepads)
            {
                PnrSectionModel buttonNotePadsRemarkSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnNotepads"));

                if (buttonNotePadsRemarkSection != null)
                {
                    LoadSection(buttonNotePadsRemarkSection);
                }
            }
            else
            {
                PnrSectionModel buttonNotePadsRemarkSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnNotepads"));

                if (buttonNotePadsRemarkSection != null)
                {
                    buttonNotePadsRemarkSection.PnrControlVisible = false;
                }
            }

            // SERVICE SYSTEM INFORMATION
            if (Properties.Settings.Default.showPhone)
            {
                // The showPhone option drives the btnPhone section.
                PnrSectionModel buttonServiceSystemInfoSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnPhone"));

                if (buttonServiceSystemInfoSection != null)
                {
                    LoadSection(buttonServiceSystemInfoSection);
                }
            }
            else
            {
                PnrSectionModel buttonServiceSystemInfoSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnPhone")).FirstOrDefault();

                if (buttonServiceSystemInfoSection != null)
                {
                    buttonServiceSystemInfoSection.PnrControlVisible = false;
                }
            }

            // UNIVERSAL RECORD
            if (Properties.Settings.Default.showCustomerId)
            {
                // The showCustomerId option drives the btnCustomerId section.
                PnrSectionModel buttonUniversalRecordSection = ListButtonsControls.FirstOrDefault(x => x.CommandButtonId.Equals("btnCustomerId"));

                if (buttonUniversalRecordSection != null)
                {
                    LoadSection(buttonUniversalRecordSection);
                }
            }
            else
            {
                PnrSectionModel buttonUniversalRecordSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnCustomerId")).FirstOrDefault();

                if (buttonUniversalRecordSection != null)
                {
                    buttonUniversalRecordSection.PnrControlVisible = false;
                }
            }

            //BOOKING REMARK
            if (Properties.Settings.Default.showReview)
            {
                // The showReview option drives the btnReminders section, whatever the names
                // suggest.
                PnrSectionModel buttonRemindersSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnReminders")).FirstOrDefault();

                if (buttonRemindersSection != null)
                {
                    LoadSection(buttonRemindersSection);
                }
            }
            else
            {
                PnrSectionModel buttonRemindersSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnReminders")).FirstOrDefault();

                if (buttonRemindersSection != null)
                {
                    buttonRemindersSection.PnrControlVisible = false;
                }
            }

            //TICKETING REMARK
            if (Properties.Settings.Default.showTicketing)
            {
                PnrSectionModel buttonTicketIssuanceSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnTicketing")).FirstOrDefault();

                if (buttonTicketIssuanceSection != null)
                {
                    LoadSection(buttonTicketIssuanceSection);
                }
            }
            else
            {
                PnrSectionModel buttonTicketIssuanceSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnTicketing")).FirstOrDefault();

                if (buttonTicketIssuanceSection != null)
                {
                    buttonTicketIssuanceSection.PnrControlVisible = false;
                }
            }

            //FILEDFARES REMARK
            if (Properties.Settings.Default.showFiledFares)
            {
                PnrSectionModel buttonFiledFaresSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnFiledFares")).FirstOrDefault();

                if (buttonFiledFaresSection != null)
                {
                    LoadSection(buttonFiledFaresSection);
                }
            }
            else
            {
                PnrSectionModel buttonFiledFaresSection = ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnFiledFares")).FirstOrDefault();

                if (buttonFiledFaresSection != null)
                {
                    buttonFiledFaresSection.PnrControlVisible = false;
                }
            }
        }

        /// <summary>
        /// Attaches each sell response to the displayed air segment it belongs to. The caller's
        /// dictionary is consumed: matched entries are removed, and what is left goes to the
        /// terminal.
        /// </summary>
        internal void AddAirSegmentSellResponses(Dictionary<AirSegment, Span> sellResponses)
        {
            int i = 0;

            // Walks the segment span's inlines by index. Only SpanPNRSegment inlines that carry an
            // AirSegment are considered.
            while (i < this.SpanSegmentsLines.Inlines.Count)
            {
                var airSeg = this.SpanSegmentsLines.Inlines.ElementAt(i) as Controls.Pnr.Views.SpanPNRSegment;

                if (airSeg != null)
                {
                    var seg = airSeg.Segment as AirSegment;

                    if (seg != null)
                    {
                        for (int j = 0; j < sellResponses.Keys.Count; j++)
                        {
                            var key = sellResponses.Keys.ElementAt(j);

                            // A match needs the same carrier code, flight number, booking class,
                            // origin and destination (codes compared ignoring case) and the same
                            // calendar date. Times are ignored, so a key dated 10:00 matches a
                            // segment on the same day at 18:30.
                            if (seg.Carrier.Code.Equals(key.Carrier.Code, StringComparison.OrdinalIgnoreCase) &&
                                seg.FlightNumber == key.FlightNumber &&
                                seg.BookingClass.Equals(key.BookingClass, StringComparison.OrdinalIgnoreCase) &&
                                seg.StartDateTime.Year == key.StartDateTime.Year &&
                                seg.StartDateTime.Month == key.StartDateTime.Month &&
                                seg.StartDateTime.Day == key.StartDateTime.Day &&
                                seg.Origin.Code.Equals(key.Origin.Code, StringComparison.OrdinalIgnoreCase) &&
                                seg.Destination.Code.Equals(key.Destination.Code, StringComparison.OrdinalIgnoreCase))
                            {
                                var resp = sellResponses[key];

                                // Only the first inline named segHeaderSpan and the first named
                                // newLine are stripped from the response before it is shown under
                                // the segment.
                                Inline toRemove = resp.Inlines.FirstOrDefault(i2 => i2.Name == "segHeaderSpan");

                                if (toRemove != null)
                                {
                                    resp.Inlines.Remove(toRemove);
                                }

                                toRemove = resp.Inlines.FirstOrDefault(i2 => i2.Name == "newLine");

                                if (toRemove != null)
                                {
                                    resp.Inlines.Remove(toRemove);
                                }

                                airSeg.ShowSegmentSellResponse(resp);
                                // The key is removed so one response attaches to at most one
                                // segment. The inner loop then stops at once, because the key
                                // collection has just changed.
                                bool removed = sellResponses.Remove(key);
                                break;
                            }
                        }
                    }
                }

                i++;
            }

            // Responses that matched no displayed segment are gathered into one paragraph and
            // written to the current terminal. When all matched, nothing is written.
            if (sellResponses.Count > 0)
            {
                SmartParagraph par = new SmartParagraph();

                foreach (var span in sellResponses.Values)
                {
                    par.Inlines.Add(span);
                }

                UIHelper.Instance.SetTerminalContent(UIHelper.Instance.CurrentTEControl, par, true);
            }
        }

        /// <summary>
        /// LoadPnr always runs first, so header, passengers, segments and the refreshed button list
        /// exist before any visibility decision.
        /// </summary>
        internal void LoadCurrentPnr()
        {
            //Always most load because of record locator
            LoadPnr();

            // Show-all mode adds the host-dependent buttons only when the live terminal GDS is
            // Apollo, then loads and shows every section.
            if(ShowAll)
            {
                if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds.Equals(Gds.Apollo))
                {
                    this.LoadDataByHost();
                }

                this.UpdateAllSections();
            }
            else
            {
                // Outside show-all mode and without StayView, single-view mode hides everything.
                // Otherwise CheckSingleView applies the per-section option settings.
                if (!StayView)
                {
                    if (Properties.Settings.Default.showSingleViewMode)
                    {
                        this.RemoveAllSections();
                    }
                    else
                    {
                        CheckSingleView();
                    }
                }
                else
                {
                    // With StayView set, the current visibility is kept. Only the host-dependent
                    // buttons are added or refreshed.
                    LoadDataByHost();
                }
            }
        }

        /// <summary>
        /// Unlike LoadCurrentPnr, host-dependent buttons are added whatever the GDS. Every section
        /// is then loaded and shown, and finally TextCopied sends a fixed terminal command.
        /// </summary>
        internal void GetAllPnrDetails()
        {
            LoadPnr();
            LoadDataByHost();
            this.UpdateAllSections();
            this.TextCopied();
        }

        /// <summary>
        /// Both cart buttons start collapsed. They become visible only when both shared-services
        /// settings are on and the file has at least one air segment and one passenger.
        /// </summary>
        internal void CheckCartVisibility()
        {
            shoppingCartButton.Visibility = Visibility.Collapsed;
            shoppingCartTopButton.Visibility = Visibility.Collapsed;

            if (Properties.Settings.Default.UseSharedServices && Properties.Settings.Default.UseSharedServicesForAncillaries)
            {
                if (BookingFileProperty.AirSegments.Any() && BookingFileProperty.AirSegments.Count > 0 && BookingFileProperty.Passengers.Any() && BookingFileProperty.Passengers.Count > 0)
                {
                    // Without a record locator, the cart needs a direct-connect carrier. It is
                    // shown only if the first such segment's seat count does not exceed the
                    // passenger count: 2 seats for 3 passengers shows it, 4 seats for 3 passengers
                    // keeps it collapsed.
                    if (string.IsNullOrEmpty(BookingFileProperty.RecordLocator) && IsDirectConnectCarrier(BookingFileProperty.AirSegments))
                    {
                        var airSegment = BookingFileProperty.AirSegments.FirstOrDefault(IsDirectConnectCarrier);

                        if (airSegment != null)
                        {
                            if (airSegment.NumberOfSeats > BookingFileProperty.Passengers.Count)
                            {
                                shoppingCartButton.Visibility = Visibility.Collapsed;
                                shoppingCartTopButton.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                shoppingCartButton.Visibility = Visibility.Visible;
                                shoppingCartTopButton.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else if ((!string.IsNullOrEmpty(BookingFileProperty.RecordLocator) || IsDirectConnectCarrier(BookingFileProperty.AirSegments)))
                    {
                        shoppingCartButton.Visibility = Visibility.Visible;
                        shoppingCartTopButton.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initialize PNR buttons.
        /// </summary>
        private void InitializeButtons()
        {
            // Two identical button views are made, both bound to this view model and so to the
            // same ListButtonsControls. Only one is visible at a time, depending on
            // TopParagraphVisible.
            if (this.PnrButtonsControl == null)
            {
                this.PnrButtonsControl = new Controls.Pnr.Views.PnrSectionButtons()
                {
                    DataContext = this
                };
            }

            if (this.PnrTopButtonsControl == null)
            {
                this.PnrTopButtonsControl = new Controls.Pnr.Views.PnrSectionButtons()
                {
                    DataContext = this
                };
            }
            TopParagraphVisible = Properties.Settings.Default.showButtonsTop;
                // The top view goes into TopParagraph and the second view into MiddleParagraph.
                // Both spans must already exist from InitializeSpans.
                this.TopParagraph.Inlines.Add(PnrTopButtonsControl);

            this.MiddleParagraph.Inlines.Add(PnrButtonsControl);
            this.AddShoppingCartButton();

            // The list starts with only the All button. Section buttons are added later by
            // RefreshPNRSections and LoadDataByHost as the booking file shows data for them.
            this.ListButtonsControls = new ObservableCollection<PnrSectionModel>();
            this.InsertButtonAll();
        }

        /// <summary>
        /// Add shoping cart button to paragraphs.
        /// </summary>
        private void AddShoppingCartButton()
        {
            // Each cart button is created only once, so calling this again reuses the existing
            // buttons.
            if (this.shoppingCartButton == null)
            {
                this.shoppingCartButton = new System.Windows.Controls.Button();
            }

            if (this.shoppingCartTopButton == null)
            {
                this.shoppingCartTopButton = new System.Windows.Controls.Button();
            }


            shoppingCartButton.Command = LoadShoppingCartCommand;
            shoppingCartTopButton.Command = LoadShoppingCartCommand;

            // Both buttons use the same style and tooltip but get different automation ids, so UI
            // automation can tell the top one from the middle one.
            shoppingCartButton.Style = (Style)Application.Current.FindResource(PnRToolbarconstants.SHOPPING_CART_BUTTON_STYLE);
            shoppingCartButton.SetValue(System.Windows.Automation.AutomationProperties.AutomationIdProperty, PnRToolbarconstants.NOT_BOOTKED_SHOPPING_CART_BUTTON_AUTOMATIONID);
            shoppingCartTopButton.SetValue(System.Windows.Automation.AutomationProperties.AutomationIdProperty, PnRToolbarconstants.BOOTKED_SHOPPING_CART_BUTTON_AUTOMATIONID);
            shoppingCartTopButton.Style = (Style)Application.Current.FindResource(PnRToolbarconstants.SHOPPING_CART_BUTTON_STYLE);

            shoppingCartButton.ToolTip = Resources.ANCILLARY_SHOPPINGCART_TOOLTIP;
            shoppingCartTopButton.ToolTip = Resources.ANCILLARY_SHOPPINGCART_TOOLTIP;

            // With shared services off, both stay collapsed from the start. CheckCartVisibility
            // recomputes visibility on every section refresh.
            if (!Properties.Settings.Default.UseSharedServices)
            {
                shoppingCartButton.Visibility = Visibility.Collapsed;
                shoppingCartTopButton.Visibility = Visibility.Collapsed;
            }
            // The top button goes into TopCartParagraph and the other into MiddleCartParagraph.
            // This mirrors the two button rows.
            this.TopCartParagraph.Inlines.Add(shoppingCartTopButton);
            this.MiddleCartParagraph.Inlines.Add(shoppingCartButton);
        }

        /// <summary>
        /// Insert ALL button into a collection of buttons 
        /// by the order of its creation
        /// </summary>
        private void InsertButtonAll()
        {
            // The All button has no span and no loaders. ButtonAllSelected uses its
            // PnrControlLoaded flag as the on/off state, and ButtonAllAutoSelect keeps that flag
            // equal to its visibility.
            PnrSectionModel buttonAllSection = new PnrSectionModel
            {
                CommandButtonText = LoadButtonText("btnAll"),
                CommandButtonId = "btnAll",
                CommandButtonTooltip = LoadButtonTooltip("btnAll"),
                PnrControlLoaded = false,
                PnrControlVisible = false,
                CurrentPnrVM = this,
                PnrSpanControl = null,
            };
            this.ListButtonsControls.Add(buttonAllSection);
        }

        /// <summary>
        /// Every span the view binds to is created fresh here. Later code only clears and refills
        /// their inlines, so bindings stay attached to these same instances.
        /// </summary>
        private void InitializeSpans()
        {
            this.MiddleParagraph = new Span();
            this.MiddleCartParagraph = new Span();
            this.HeaderParagraph = new Span();
            this.TopParagraph = new Span();
            this.TopCartParagraph = new Span();
            // The notepad span is assigned through the field. No change notification is raised,
            // which is enough while the object is still being constructed.
            this.spanNotepadRemarks = new Span();

            this.SpanSegmentsLines = new Span();
            this.SpanPassengersLines = new Span();
            this.SpanPostScript = new Span();
            this.SpanGlobalBooking = new Span();
            this.RecordLocation = new Span();
            this.SpanAgency = new Span();
        }

        /// <summary>
        /// Initialize dictionaries.
        /// </summary>
        private void InitializeButtonsDictionaries()
        {
            // The content, tooltip and action dictionaries are all keyed by button id. AddButton,
            // LoadButtonText and CheckConnectionChange read them. Labels are run through
            // FormatsHelper.TranslateFormat with the Apollo format against the current terminal.
            // The btnAddress and btnServiceSystemInfo labels come from GetAddresskey and
            // GetServiceSystemInfoKey, which can also change button font size and padding as a
            // side effect.
            this.ButtonsContentDictionary = new Dictionary<string, string>()
            {
                { "btnAll", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_ALL, Gds.Apollo, UIHelper.Instance.CurrentTEControl) },
                { "btnCustomerId", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_CUSTOMERID, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnPhone", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_PHONE, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnFormOfPayments", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_FORMOFPAYMENTS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnAddress", this.GetAddresskey() },
                { "btnTicketing", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_TICKETING, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnClientFile", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_CLIENTFILEREF, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnFiledFares", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_FILEDFARES, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnVendorLocator", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_VENDORLOC, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnVendorRemarks", NonLocalizableResources.BUTTON_CONTENT_VENDORREMARKS},
                { "btnServiceSystemInfo", this.GetServiceSystemInfoKey() },
                { "btnAdditionalItinerary", NonLocalizableResources.BUTTON_CONTENT_ADDITIONALITINERARI},
                { "btnMembership", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_MEMBERSHIPS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnEmailAddress", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_EMAILADDRESS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnItineraryRemarks", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_ITINERARYREMARKS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnTinRemarks", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_TINREMARKS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnMiscellaneousCharges", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_MISCELLANEOUSCHARGES, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnSeatData", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_SEATDATA, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnElectronicData", FormatsHelper.TranslateFormat(NonLocalizableResources.BUTTON_CONTENT_ELECTRONICDATA, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnDividedBooking", NonLocalizableResources.BUTTON_CONTENT_DIVIDEDBOOKING },
                { "btnReminders", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_REMARKS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnNotepads", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_NOTEPADREMARKS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnInvoiceRemark", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_INVOICEREMARKS, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnReceivedField", FormatsHelper.TranslateFormat(NonLocalizableResources.BUTTON_CONTENT_RECEIVEDFIELD, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnPassengerInfo",  FormatsHelper.TranslateFormat(NonLocalizableResources.BUTTON_CONTENT_PASSENGERINFO, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnGlobalInformation", NonLocalizableResources.BUTTON_CONTENT_GLOBALINFO },
                { "btnCustomCheckRules", FormatsHelper.TranslateFormat(Resources.BUTTON_CONTENT_CUSTOMCHECKRULE, Gds.Apollo,UIHelper.Instance.CurrentTEControl) },
                { "btnCorporateIdentification", NonLocalizableResources.BUTTON_CONTENT_CORPORATEIDENTIFICATION},
                { "btnLeisureShopper", NonLocalizableResources.BUTTON_CONTENT_LEISURESHOPPER},
                { "btnVendorConfirmation", NonLocalizableResources.BUTTON_CONTENT_VENDORCONFIRMATION},
                { "btnEMDLData", NonLocalizableResources.BUTTON_CONTENT_EDMLDATA},
                { "btnAdditionalServicesData", NonLocalizableResources.BUTTON_CONTENT_ADDITIONALSERVICESDATA },
                { "btnDiscountCard", NonLocalizableResources.BUTTON_CONTENT_SHOWCARD },
                { "btnAddressAndEmail", this.GetAddresskey() },
                { "btnDocumentInstructions", NonLocalizableResources.BUTTON_CONTENT_DOCUMENT_INSTRUCTIONS },
                { "btnStoredFareQuotes", NonLocalizableResources.BUTTON_CONTENT_STORED_FARE_QUOTES }
            };

            // Tooltips are plain resources, except the notepad and TIN entries. Those come from
            // helpers that read the cached Connection, so a rebuild after a GDS change picks up
            // the new GDS.
            this.ButtonsTooltipDictionary = new Dictionary<string, string>()
            {
                { "btnAll", Resources.ALL_DATA_TOOLTIP},
                { "btnCustomerId", Resources.CUSTOMERID_DATA_EXISTS_TOOLTIP},
                { "btnPhone", Resources.PHONE_DATA_EXISTS_TOOLTIP},
                { "btnFormOfPayments", Resources.FORM_OF_PAYMENT_DATA_EXISTS_TOOLTIP},
                { "btnAddress", Resources.ADDRESS_DATA_EXISTS_TOOLTIP},
                { "btnTicketing", Resources.TICKETING_ARRANGEMENT_DATA_EXISTS_TOOLIP},
                { "btnClientFile", Resources.CLIENT_FILE_REFERENCES_EXIST_TOOLTIP},
                { "btnFiledFares", Resources.FILED_FARE_DATA_EXISTS_TOOLTIP},
                { "btnVendorLocator", Resources.VENDOR_LOCATOR_DATA_EXISTS_TOOLTIP},
                { "btnVendorRemarks", Resources.VENDOR_REMARKS_DATA_EXISTS_TOOLTIP},
                { "btnServiceSystemInfo", Resources.SERVICE_INFORMATION_EXISTS_TOOLTIP},
                { "btnAdditionalItinerary", Resources.ADDITIONAL_ITINERARY_DATA_EXISTS_TOOLTIP},
                { "btnMembership", Resources.MEMBERSHIP_DATA_EXISTS_TOOLTIP},
                { "btnEmailAddress", Resources.EMAIL_ADDRESS_EXISTS_TOOLTIP},
                { "btnItineraryRemarks", Resources.ITINERARY_REMARKS_DATA_EXISTS_TOOLTIP},
                { "btnTinRemarks", GetTinRemarksTooltip()},
                { "btnMiscellaneousCharges", Resources.MISCELLANEOUS_CHARGES_EXIST_TOOLTIP},
                { "btnSeatData", Resources.SEAT_DATA_EXISTS_TOOLTIP},
                { "btnElectronicData", Resources.ELECTRONIC_DATA_MAY_EXIST_TOOLTIP},
                { "btnDividedBooking", Resources.DIVIDED_BOOKINGS_EXIST_TOOLTIP},
                { "btnReminders", Resources.REVIEW_BOOKING_ITEMS_EXIST_TOOLTIP},
                { "btnNotepads", GetNotepadRemarksTooltip()},
                { "btnInvoiceRemark", Resources.INVOICE_REMARKS_EXIST_TOOLTIP},
                { "btnReceivedField", Resources.RECEIVED_FIELD_EXIST_TOOLTIP},
                { "btnPassengerInfo", Resources.PASSENGER_INFO_EXISTS_TOOLTIP},
                { "btnGlobalInformation", Resources.GLOBAL_INFORMATION_EXISTS_TOOLTIP},
                { "btnCustomCheckRules", Resources.CUSTOM_CHECK_RULES_EXISTS_TOOLTIP },
                { "btnCorporateIdentification", Resources.CORPORATE_IDENTIFICATION_EXISTS_TOOLTIP},
                { "btnLeisureShopper", Resources.LEISURESHOPPER_DATA_EXISTS_TOOLTIP},
                { "btnVendorConfirmation", Resources.VENDOR_CONFIRMATION_EXISTS_TOOLTIP},
                { "btnEMDLData", Resources.EMDL_DATA_EXISTS_TOOLTIP},
                { "btnAdditionalServicesData", Resources.ADDITIONAL_SERVICES_DATA_EXISTS },
                { "btnDiscountCard", Resources.DISCOUNT_CARD_DATA_EXISTS_TOOLTIP },
                { "btnAddressAndEmail", Resources.ADDRESS_AND_EMAIL_EXISTS_TOOLTIP  },
                { "btnDocumentInstructions", Resources.DOCUMENT_INSTRUCTIONS_EXISTS_TOOLTIP },
                { "btnStoredFareQuotes", Resources.STORED_FARE_QUOTES_EXISTS_TOOLTIP }
            };

            // Each action is bound to the PnrSectionButtonControl that exists now and fills the
            // Span it is given from the booking file. btnAll has no entry because the All button
            // never loads content itself.
            this.ButtonsActionDictionary = new Dictionary<string, Action<BookingFile, Span>>()
            {
                { "btnCustomerId", this.PnrSectionButtonControl.LoadCustomerId },
                { "btnPhone", this.PnrSectionButtonControl.LoadPhones },
                { "btnFormOfPayments", this.PnrSectionButtonControl.LoadFormOfPayments },
                { "btnAddress", this.PnrSectionButtonControl.LoadAddressData },
                { "btnTicketing", this.PnrSectionButtonControl.LoadTicketing },
                { "btnClientFile", this.PnrSectionButtonControl.LoadClientFiles },
                { "btnFiledFares", this.PnrSectionButtonControl.LoadFiledFares },
                { "btnVendorLocator", this.PnrSectionButtonControl.LoadVendorLocators },
                { "btnVendorRemarks", this.PnrSectionButtonControl.LoadVendorRemarks },
                { "btnServiceSystemInfo", this.GetServiceSystemInfoAction() },
                { "btnAdditionalItinerary", this.PnrSectionButtonControl.LoadAdditionalItinerary },
                { "btnMembership", this.PnrSectionButtonControl.LoadMembership },
                { "btnEmailAddress", this.PnrSectionButtonControl.LoadEmailAddress },
                { "btnItineraryRemarks", this.PnrSectionButtonControl.LoadItineraryRemark },
                { "btnTinRemarks", this.PnrSectionButtonControl.LoadTinRemarks },
                { "btnMiscellaneousCharges", this.PnrSectionButtonControl.LoadMiscellaneousCharges },
                { "btnSeatData", this.PnrSectionButtonControl.LoadSeatData },
                { "btnElectronicData", this.PnrSectionButtonControl.LoadElectronicData},
                { "btnDividedBooking", this.PnrSectionButtonControl.LoadDividedBF },
                { "btnReminders", this.PnrSectionButtonControl.LoadReminders },
                { "btnNotepads", this.GetNotepadRemarksAction() },
                { "btnInvoiceRemark", this.PnrSectionButtonControl.LoadInvoiceRemark },
                { "btnReceivedField", this.PnrSectionButtonControl.LoadReceivedField },
                { "btnPassengerInfo", this.PnrSectionButtonControl.LoadPassengerInformation },
                { "btnGlobalInformation", this.PnrSectionButtonControl.LoadGlobalInformation},
                { "btnCustomCheckRules", this.PnrSectionButtonControl.LoadCustomCheckRules},
                { "btnCorporateIdentification", this.PnrSectionButtonControl.LoadCorporateIdentification},
                { "btnLeisureShopper", this.PnrSectionButtonControl.LoadLeisureShopperParagraph},
                { "btnVendorConfirmation", this.PnrSectionButtonControl.LoadVendorConfirmationParagraph},
                { "btnEMDLData", this.PnrSectionButtonControl.LoadEmdList},
                { "btnAdditionalServicesData", this.PnrSectionButtonControl.LoadAdditionalServicesData },
                { "btnDiscountCard", this.PnrSectionButtonControl.LoadCard },
                { "btnAddressAndEmail", this.PnrSectionButtonControl.LoadAddressAndEmail },
                { "btnDocumentInstructions", this.PnrSectionButtonControl.LoadDocumentInstructions},
                { "btnStoredFareQuotes", this.PnrSectionButtonControl.LoadStoredFareQuotes }
            };
        }

        private Action<BookingFile, Span> GetNotepadRemarksAction()
        {
            // For the two GDS values tested by IsGarrinoOrWorldspanConnection, notepad content is
            // loaded from the terminal instead of from the booking file.
            if (IsGarrinoOrWorldspanConnection)
            {
                return this.PnrSectionButtonControl.LoadnotePadRemarkFromTerminal;
            }

            return this.PnrSectionButtonControl.LoadnotePadRemark;
        }

        private string GetNotepadRemarksTooltip()
        {
            // For those same GDS values the notepad button uses the general remarks tooltip.
            if (IsGarrinoOrWorldspanConnection)
            {
                return Resources.REMARKS_EXIST_TOOLTIP;
            }

            return Resources.NOTEPAD_REMARKS_EXIST_TOOLTIP;
        }

        private string GetTinRemarksTooltip()
        {
            // For those same GDS values the TIN button is described as document history.
            if (IsGarrinoOrWorldspanConnection)
            {
                return Resources.DOCUMENT_HISTORY_EXISTS_TOOLTIP;
            }

            return Resources.TINS_REMARKS_EXIST_TOOLTIP;
        }

        /// <summary>
        /// Get service system information button key
        /// </summary>
        private string GetServiceSystemInfoKey()
        {
            // Reads the live terminal control's GDS, not the cached Connection. Unknown values
            // fall into the Apollo case. The returned string becomes the button's label in the
            // content dictionary.
            switch (UIHelper.Instance.CurrentTEControl.Gds)
            {
                default:
                case Gds.Apollo: return "btnServiceSystemInfo";
                case Gds.Sabre:
                    // For Sabre the address-data button font size is set to 10 and its padding to
                    // 3,2,3,2 before the label is returned.
                    this.ButtonAddressDataFontSize = 10;
                    this.ButtonAddressDataPadding = new Thickness(3, 2, 3, 2);
                    return "btnServiceSpecialRequirement";
                case Gds.Worldspan:
                case Gds.Garrino: return "btnServiceSpecialRequirement";
            }
        }

        /// <summary>
        /// Get service system information button action
        /// </summary>
        private Action<BookingFile, Span> GetServiceSystemInfoAction()
        {
            // For those two GDS values, special requirements are read from the terminal instead of
            // from the booking file.
            if (IsGarrinoOrWorldspanConnection)
            {
                return PnrSectionButtonControl.LoadServiceSpecialRequirementsFromTerminal;
            }

            return PnrSectionButtonControl.LoadServiceSpecialRequirements;
        }

        /// <summary>
        /// Get addres key.
        /// </summary>
        private string GetAddresskey()
        {
            // Same dispatch as GetServiceSystemInfoKey, including the Sabre font and padding side
            // effect. For the two GDS values tested by IsGarrinoOrWorldspanConnection, the
            // combined address-and-email label is returned.
            switch (UIHelper.Instance.CurrentTEControl.Gds)
            {
                default:
                case Gds.Apollo: return "btnAddress";
                case Gds.Sabre:
                    this.ButtonAddressDataFontSize = 10;
                    this.ButtonAddressDataPadding = new Thickness(3, 2, 3, 2);
                    return "btnAddressAndEmail";
                case Gds.Worldspan:
                case Gds.Garrino: return "btnAddressAndEmail";
            }
        }

        /// <summary>
        /// Event to change the button style to create the illusion that it was clicked
        /// </summary>
        /// <param name="sourceContent"></param>
        private void ChangeStyleIfButtonClicked(PnrSectionModel sourceContent)
        {
            // Styles are looked up in application resources, and FindResource throws if a key is
            // absent. The clicked style reflects the section's current visibility flag.
            if (sourceContent.PnrControlVisible)
            {
                sourceContent.PnrButtonStyle = (Style)Application.Current.FindResource("btnPnrSmallClicked");
            }
            else
            {
                sourceContent.PnrButtonStyle = (Style)Application.Current.FindResource("btnPnrSmall");
            }
        }

        /// <summary>
        /// Load an appropriate content name for corresponding gds
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string LoadButtonText(string name)
        {
            // Returns empty when the id has no entry or a null value. CheckConnectionChange relies
            // on that empty result to keep a button's existing label, for example for custom
            // buttons.
            if (this.ButtonsContentDictionary.ContainsKey(name) && this.ButtonsContentDictionary[name] != null)
            {
                string buttonName = this.ButtonsContentDictionary[name];
                return buttonName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Load an appropriate Tooltip text for corresponding GDS
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string LoadButtonTooltip(string name)
        {
            // Indexes the dictionary directly, so the id must be one of the keys built in
            // InitializeButtonsDictionaries. Only a null value falls back to an empty tooltip.
            if (this.ButtonsTooltipDictionary[name] != null)
            {
                string tooltip = this.ButtonsTooltipDictionary[name];
                return tooltip;
            }

            return string.Empty;
        }

        /// <summary>
        /// Update a section based on GDS dependency and sets it's action
        /// </summary>
        /// <param name="name">Button's name /button type</param>
        /// <returns>Action</returns>
        private Action<BookingFile, Span> UpdateButtonAction(string name)
        {
            // Returns the action re-run when an already loaded section is shown again. Most ids
            // get null, so reopening them just shows the cached span. Filed fares, electronic data
            // and additional services always get one. Four ids get one only for the two GDS
            // values, and ticketing only when the live GDS is Sabre.
            Action<BookingFile, Span> buttonAction = null;

            if (!string.IsNullOrEmpty(name) && name.Equals("btnFiledFares"))
            {
                buttonAction = this.PnrSectionButtonControl.UpdateFiledFares;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnElectronicData"))
            {
                buttonAction = this.PnrSectionButtonControl.LoadElectronicData;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnVendorLocator") && IsGarrinoOrWorldspanConnection)
            {
                buttonAction = this.PnrSectionButtonControl.LoadVendorLocators;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnTinRemarks") && IsGarrinoOrWorldspanConnection)
            {
                buttonAction = this.PnrSectionButtonControl.LoadTinRemarks;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnDocumentInstructions") && IsGarrinoOrWorldspanConnection)
            {
                buttonAction = this.PnrSectionButtonControl.LoadDocumentInstructions;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnEMDLData") && IsGarrinoOrWorldspanConnection)
            {
                buttonAction = this.PnrSectionButtonControl.LoadEmdList;
            }
            else if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Sabre && !string.IsNullOrEmpty(name) && name.Equals("btnTicketing"))
            {
                buttonAction = this.PnrSectionButtonControl.LoadTicketing;
            }
            else if (!string.IsNullOrEmpty(name) && name.Equals("btnAdditionalServicesData"))
            {
                buttonAction = this.PnrSectionButtonControl.LoadAdditionalServicesData;
            }
            return buttonAction;
        }

        /// <summary>
        /// Loads the action of the corresponding button for when button all is clicked
        /// </summary>
        /// <param name="name">Button name</param>
        /// <returns></returns>
        private Action<BookingFile, Span> LoadButtonAction(string name)
        {
            // Like LoadButtonTooltip, the id must exist in ButtonsActionDictionary. The returned
            // action becomes the button's first-load action.
            if (this.ButtonsActionDictionary[name] != null)
            {
                Action<BookingFile, Span> buttonAction = this.ButtonsActionDictionary[name];
                return buttonAction;
            }

            return null;
        }

        /// <summary>
        /// Sends the command to open the shopping cart.
        /// </summary>
        /// <param name="obj">Not used.</param>
        private void LoadShoppingCart(object obj)
        {
            // The booking file is passed to the plugin command under the toolbar's booking-file
            // key.
            Dictionary<string, object> parameters = 
                    new Dictionary<string, object>
                        {
                            { PnRToolbarconstants.BOOKING_FILE_PARAMETER, this.BookingFileProperty }                            
                        };

            var result = CoreHelper.Instance.InvokePluginCommand(IO.Swagger.ViewModel.Constants.WidgetsToolbarMethods.SHOW_SHOPING_CART, parameters, null);

            // After the command returns, the current booking file is fetched again. If it is null
            // or flagged as holding no data, a warning box is shown instead of the cart.
            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();

            if(bookingFile == null || bookingFile.BookingFileContainsNoData)
            {
                UIHelper.Instance.ShowMessageBox(Resources.SHOPPING_CART_PNR_EXPIRED, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Setups Record Locator data
        /// </summary>        
        private void LoadPnr()
        {
            List<string> spansExceptions = new List<string>();

            // Buttons are reconciled first so that the list matches this booking file before any
            // header or visibility work.
            this.RefreshPNRSections();

            //Top paragraphs
            if (this.BookingFileProperty.RecordLocator != null)
            {
                this.FormatHeader();
                PnrHelper.Instance.LastPnrRecordLocator = this.BookingFileProperty.RecordLocator;
            }
            else
            {
                this.HeaderParagraphVisible = false;
            }

           // Postscript, passengers and segments are appended to their spans here without clearing
           // them first. ResetHeaderSpans is the path that clears before reloading.
           this.PnrSectionButtonControl.LoadPostscriptMessages(this.BookingFileProperty, this.SpanPostScript);
           this.PostScriptParagraphVisible = !string.IsNullOrEmpty(this.BookingFileProperty.PostScript);

           this.PnrSectionButtonControl.LoadPassengers(this.BookingFileProperty, this.SpanPassengersLines);
           this.PnrSectionButtonControl.LoadSegments(this.BookingFileProperty, this.SpanSegmentsLines);
           this.SegmentsParagraphVisible = this.BookingFileProperty.Segments.Count > 0;
        }

        /// <summary>
        /// Handles button clicks, load corresponding content data.
        /// </summary>
        /// <param name="token"></param>
        private void UpdateSections(string token)
        {
            //Gets the current button clicked
            PnrSectionModel sourceContent = this.ListButtonsControls.Where(x => x.CommandButtonId.Equals(token)).FirstOrDefault();

            // Finds out if its show All
            if (token.Equals("btnAll"))
            {
                // The All button has its own toggle logic; any other id toggles a single section.
                this.ButtonAllSelected(token, sourceContent);
            }
            else
            {
                // Change visibility to its opposite
                sourceContent.PnrControlVisible = !sourceContent.PnrControlVisible;
                // Toggling one section can turn the All button on, when every section is now
                // visible, or off, when one is hidden.
                this.ButtonAllAutoSelect();

                //checks if we are in single view mode
                if (Properties.Settings.Default.showSingleViewMode)
                {
                    // In single-view mode every other section is hidden, so at most one section is
                    // visible after the click.
                    foreach (PnrSectionModel item in this.ListButtonsControls)
                    {
                        // Reset the button state to all false.
                        if (!sourceContent.CommandButtonId.Equals(item.CommandButtonId))
                        {
                            item.PnrControlVisible = false;
                        }
                    }
                }

                //if is visible and has been loaded
                if (sourceContent.PnrControlVisible)
                {
                    //the user selects back and forth when the info has already been loaded
                    if (sourceContent.PnrControlLoaded)
                    {
                        // An already loaded section reruns its update action if it has one.
                        // Electronic data is rerun only while isNeededEletronicTicketUpdate is
                        // set. RefreshPNRSections sets that flag, and the first reload clears it.
                        // Toggling electronic data on, off and on after one refresh therefore
                        // queries it only once.
                        if (sourceContent.PnrButtonUpdate != null && (sourceContent.CommandButtonId != "btnElectronicData" || isNeededEletronicTicketUpdate))
                        {
                            sourceContent.PnrButtonUpdate(this.BookingFileProperty, sourceContent.PnrSpanControl);

                            if (sourceContent.CommandButtonId == "btnElectronicData")
                            {
                                isNeededEletronicTicketUpdate = false;
                            }
                        }
                    }
                    else //the information to be added has not been loaded previously
                    {
                        // A section never loaded before runs its first-load action into its own
                        // span. For electronic data this also clears the refresh flag, so the next
                        // toggle does not reload it.
                        if (sourceContent.PnrButtonSubmit != null)
                        {
                            sourceContent.PnrButtonSubmit(this.BookingFileProperty, sourceContent.PnrSpanControl);

                            if (sourceContent.CommandButtonId == "btnElectronicData")
                            {
                                isNeededEletronicTicketUpdate = false;
                            }
                        }
                    }
                }

                sourceContent.PnrControlLoaded = true;
            }
        }

        /// <summary>
        /// Updates all sections
        /// </summary>
        private void UpdateAllSections()
        {
            // Every non-All section is made visible, and each is loaded only if not already
            // loaded. The All button has no loader, so it is just marked loaded.
            foreach (PnrSectionModel section in this.ListButtonsControls)
            {
                if (!section.CommandButtonId.Equals("btnAll"))
                {
                    section.PnrControlVisible = true;
                }

                if (!section.PnrControlLoaded)
                {
                    if (section.PnrButtonSubmit != null)
                    {
                        section.PnrButtonSubmit(this.BookingFileProperty, section.PnrSpanControl);
                    }

                    section.PnrControlLoaded = true;
                }
            }

            // With every other section now visible, the All button switches on. With no other
            // sections it also switches on, because a count of 0 visible equals a count of 0
            // total.
            this.ButtonAllAutoSelect();
        }

        private void LoadSection(PnrSectionModel item)
        {
            // Expects PnrButtonSubmit to be set. Buttons made by AddButton take it from
            // ButtonsActionDictionary. Content is loaded only once, and later calls just make the
            // section visible again.
            if (!item.PnrControlLoaded)
            {
                item.PnrButtonSubmit(this.BookingFileProperty, item.PnrSpanControl);
            }

            item.PnrControlLoaded = true;
            item.PnrControlVisible = true;
        }

        private void RemoveAllSections()
        {
            // Only visibility is cleared. Loaded flags and span content are kept for when a
            // section is shown again.
            foreach (var item in this.ListButtonsControls)
            {
                item.PnrControlVisible = false;
            }
        }

        private void LoadDataByHost()
        {
            // Only adds or refreshes buttons; nothing is removed here. Electronic data depends on
            // both flags: PnrbfTicketExists alone adds nothing when TicketNumbersExists is false.
            if (this.BookingFileProperty.TicketNumbersExists)
            {
                this.AddOrRefreshButtonListByName("btnTinRemarks", 16);
                //ELECTRONIC MICELLANEOUS DOCUMENT

                if (this.BookingFileProperty.PnrbfTicketExists)
                {
                    this.AddOrRefreshButtonListByName("btnElectronicData", 17);
                }
            }

            //ADDITIONAL ITINERARY
            if (this.IsThereAdditionalItinerary(this.BookingFileProperty))
            {
                this.AddOrRefreshButtonListByName("btnAdditionalItinerary", 14);
            }

            //IF BOOKING FILE CHANGED
            if (this.BookingFileProperty.BookingFileHaveBeenChanged)
            {
                this.AddOrRefreshButtonListByName("btnReceivedField", 25);
            }

            //MICELLANEOUS CHARGES ORDER
            if (this.BookingFileProperty.McoDataExists)
            {
                this.AddOrRefreshButtonListByName("btnMiscellaneousCharges", 22);
            }

            if (this.BookingFileProperty.DocumentInstructionsExists)
            {
                this.AddOrRefreshButtonListByName("btnDocumentInstructions", 19);
            }

            // Add Passenger Information.
            if (IsGarrinoOrWorldspanConnection == false)
            {
                AddOrRefreshButtonListByName("btnPassengerInfo", 26);
            }
        }

        private bool GetBookingPath()
        {
            Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("screen", "screen");
            if (InvokeMethod("ShowDividedBookingView", parameters, "result"))
            {
                return true;
            }
            return false;
        }


        private void FormatHeader()
        {
            // Header lines are shown only for a file that has them and was not opened from a
            // queue. A queued file shows the queue indicators below instead.
            if (this.BookingFileProperty.HeaderLines.Any() && !this.BookingFileProperty.IsFromQueue)
            {
                SpanHeaderLineVisible = true;
                this.HeaderLines = new ObservableCollection<string>(this.BookingFileProperty.HeaderLines);
            }
            else
            {
                SpanHeaderLineVisible = false;
            }

            // The pricing indicator needs the fare-data flag plus at least one filed fare quote
            // holding a fare whose QuoteType equals the literal "1".
            if (this.BookingFileProperty.FareDataExistsInd && this.BookingFileProperty.FiledFares.Any(filedFare => filedFare.Fares.Any(fare => fare != null && !string.IsNullOrEmpty(fare.QuoteType) && fare.QuoteType == "1")))
            {
                PricingRecordExistText = NonLocalizableResources.PRICING_RECORD_EXIST;
                PricingRecordExistVisible = true;
            }
            else
            {
                PricingRecordExistVisible= false;
            }

            if (!this.BookingFileProperty.IsFromQueue)
            {
                SpanQueueIndicatorVisible = false;
                SpanQueueInfoVisible = false;
            }
            else
            {
                SpanQueueIndicatorVisible = true;
                SpanQueueInfoVisible = true;
                // Queue details need a title. Without one, the queue indicator stays but the queue
                // info span is hidden. Category is hidden when empty, and the date range when it
                // has no value or is 0.
                if (!string.IsNullOrEmpty(this.BookingFileProperty.QueueInformation.QueueTitle))
                {
                    QueueInformation = this.BookingFileProperty.QueueInformation;
                    SpanQueueCategoryVisible = true;
                    SpanQueueDateRangeVisible = true;
                    if (string.IsNullOrEmpty(QueueInformation.QueueCategory))
                    {
                        SpanQueueCategoryVisible = false;
                    }

                    if (!queueInformation.DateRange.HasValue || !QueueInformation.DateRange.HasValue || queueInformation.DateRange.Value == 0)
                    {
                        SpanQueueDateRangeVisible = false;
                    }
                }
                else
                {
                    SpanQueueInfoVisible = false;
                }
            }

            BorrowedVisible = this.BookingFileProperty.BookingFileBorrowedViewerIndicator;

            // Global Booking Indicator
            if (this.BookingFileProperty.IsGlobalBooking)
            {
                // The host label depends on the current connection's GDS, and any GDS without its
                // own case gets an empty string. A line break is appended on every call, so
                // callers clear SpanGlobalBooking before rebuilding the header.
                this.SpanGlobalBookingVisible = true;

                string globalHost = string.Empty;

                switch (this.CurrentConnection.ConnectionType.Gds)
                {
                    case Gds.Sabre:
                        globalHost = NonLocalizableResources.GLOBAL_HOST_SABRE;
                        break;

                    case Gds.Apollo:
                        globalHost = NonLocalizableResources.GLOBAL_HOST_APOLLO ;
                        break;
                }

                this.GlobalHostBoundText = globalHost;
                this.SpanGlobalBooking.Inlines.Add(new LineBreak());
            }
            else
            {
                this.SpanGlobalBookingVisible = false;
            }

            // A four-character PCC starting with "4" loses that first character: "4ABC" becomes
            // "ABC". "XYZ9" is kept as it is.
            string agencyPcc = !string.IsNullOrEmpty(this.BookingFileProperty.OwningAgencyPcc) ? this.BookingFileProperty.OwningAgencyPcc : string.Empty;

            if (agencyPcc.Length == 4 && agencyPcc.StartsWith("4", StringComparison.OrdinalIgnoreCase))
            {
                agencyPcc = agencyPcc.Substring(1);
            }

            // The agency span appears only when the owning PCC differs from the agent's current
            // PCC. Then it shows the PCC, the agency name and the first three characters of the
            // original booking location.
            if(CurrentConnection.HostUserSettings.CurrentPcc != agencyPcc)
            {
                this.SpanAgencyVisible = true;
                this.AgencyPccBoundText = agencyPcc;
                this.AgencyNameBoundText = this.BookingFileProperty.OwningAgencyName;
                
                if (this.BookingFileProperty.OriginalBookingLocation != null)
                {
                    this.OriginalLocationBoundText = this.BookingFileProperty.OriginalBookingLocation.Substring(0, 3);
                }                
            }
            else
            {
                this.SpanAgencyVisible = false; // Everything else but this pcc.
            }

            // Record Locator
            this.RecordLocationBoundText = this.BookingFileProperty.RecordLocator + " - ";

            // Must run after the locator text is set. It may add a hyperlink into RecordLocation
            // for the creating agent.
            this.AddAgentCreatedByCharacters();

            // Booking Location
            this.BookingLocationBoundText = this.BookingFileProperty.OriginalBookingLocation;

            // Sign in
            this.CreatorSignInboundText = this.BookingFileProperty.CreatorSignOn;

            // Duty code
            this.DutyCodeBoundText = this.BookingFileProperty.CreatorDutyCode;
                          
            // IATA Number
            this.IataNumberBoundText = this.BookingFileProperty.IataNumber;

            // Creation Date
            this.CreationDateBoundText = Common.FormatedDate(this.BookingFileProperty.CreationDate);
					
					// Populate File Address data
            if (CurrentConnection.HostUserSettings.CurrentPcc != agencyPcc && FileAddressMustBeShownAccordingToDutyCode(CurrentConnection) && this.BookingFileProperty.FileAddress != null)
            {
                this.FileAddressBoundText = "FA: " + this.BookingFileProperty.FileAddress.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                this.FileAddressBoundText = string.Empty;
            }

            // R/LOC for 1G booking locator
            if (!string.IsNullOrEmpty(this.BookingFileProperty.Rloc))
            {
                this.RlocBoundText = "R/LOC: " + this.BookingFileProperty.Rloc;
            }
            else
            {
                this.RlocBoundText = string.Empty;
            }
        }

        private void IfPnrChangedOrInUse()
        {
            // A simultaneous update shows the file's own message, or a fixed fallback when that
            // message is empty.
            if (this.BookingFileProperty.BookingFileSimultaneousUpdateIndicator)
            {
                this.SimultaneousUpdateIndicatorVisible = true;
                this.SimultaneousUpdateText = string.IsNullOrEmpty(this.BookingFileProperty.SimultaneousUpdateText) ? NonLocalizableResources.PNR_CHANGED_MESSAGE : this.BookingFileProperty.SimultaneousUpdateText;
            }
            else
            {
                this.SimultaneousUpdateIndicatorVisible = false;
            }

            // Check the IsInUse property of the passenger file
            // If PNR is in use it means that someone else made a request containing pnr information
            // We need to notify the agent that the pnr is in use, as pnr changes might not be visible
            if (!this.BookingFileProperty.IsInUse || this.BookingFileProperty.BookingFileSimultaneousUpdateIndicator)
            {
                this.SpanInUseIndicatorVisible = false;
            }
            else
            {
                if (this.Connection == Gds.Garrino)
                {
                    this.InUseText = "Currently being modified by another agent";
                }
                else
                {
                    this.InUseText = "Record Locator In Use";
                }

                this.SpanInUseIndicatorVisible = true;
            }
        }

        /// <summary>
        /// Validate if bookingFileProperty has a carRental or a hotel.
        /// </summary>
        /// <param name="bookingFileProperty">Booking file to validate.</param>
        /// <returns>True if bookingFileProperty has a carRental or a hotel, otherwise false.</returns>
        private bool IsThereAdditionalItinerary(BookingFile bookingFileProperty)
        {
            bool hasAdditionalItinerary = false;

            List<Segment> carRentalSegments = bookingFileProperty.Segments.Where(t => t.SegmentType == SegmentType.CarRental).ToList();

            if (carRentalSegments.Count > 0)
            {
                // A car rental segment counts only when its approximate total is above 0, and one
                // such segment returns true immediately.
                CarRentalSegment carRentalsegment = carRentalSegments.OfType<CarRentalSegment>().Where(p => p.ApproximateTotalAmount > 0).FirstOrDefault();

                if (carRentalsegment != null)
                {
                    hasAdditionalItinerary = true;
                }
            }

            if (hasAdditionalItinerary)
            {
                return true;
            }

            List<Segment> hotelSegments = bookingFileProperty.Segments.Where(t => t.SegmentType == SegmentType.Hotel).ToList();

            if (hotelSegments.Count > 0)
            {
                // Every hotel-type segment is cast to HotelSegment. Its optional keywords are
                // checked ignoring case against the four literal codes. A match stops only the
                // inner loop, and the result stays true.
                foreach (HotelSegment hotelSegment in hotelSegments)
                {
                    if(hotelSegment.OptionalData == null)
                    {
                        continue;
                    }

                    foreach (Keyword keyword in hotelSegment.OptionalData)
                    {
                        if(keyword.Code == null)
                        {
                            continue;
                        }

                        if(keyword.Code.Equals("TO", StringComparison.OrdinalIgnoreCase) || 
                           keyword.Code.Equals("FR", StringComparison.OrdinalIgnoreCase) ||
                           keyword.Code.Equals("RA", StringComparison.OrdinalIgnoreCase) ||
                           keyword.Code.Equals("AA", StringComparison.OrdinalIgnoreCase)
                           )
                        {
                            hasAdditionalItinerary = true;
                            break;
                        }
                    }
                }
            }

            return hasAdditionalItinerary;
        }

        /// <summary>
        /// Adds characters to agent created by element.
        /// if the agent created by data can't be parsed into an int.
        /// </summary>
        private void AddAgentCreatedByCharacters()
        {
            string agentCreatedBy = string.Empty;

            // For the same locator as the last loaded PNR, the creating agent cached in PnrHelper
            // is reused. Otherwise it is parsed from the sign-on and cached for next time.
            if (this.BookingFileProperty.RecordLocator == PnrHelper.Instance.LastPnrRecordLocator)
            {
                agentCreatedBy = PnrHelper.Instance.LastPnrCreatingAgent;
            }
            else
            {
                agentCreatedBy = this.GetCreatingAgentFromPnrXml();
                PnrHelper.Instance.LastPnrCreatingAgent = agentCreatedBy;
            }

            int result;
            // A failed parse leaves result at 0. So "AB", "" and "00" stay plain text, while "07"
            // parses to 7 and becomes a hyperlink.
            int.TryParse(agentCreatedBy, out result);

            if (result <= 0)
            {
                this.AgentCreatedByBoundText = agentCreatedBy;
            }
            else
            {
                // The hyperlink carries the agent value in its Tag and opens the history
                // comparison on click. Each call adds another link, so header rebuilds clear
                // RecordLocation first.
                SmartRunHyperlink smartRunHyperlink = new SmartRunHyperlink();
                smartRunHyperlink.Style = (Style)smartRunHyperlink.FindResource("linkAgentId");
                smartRunHyperlink.Tag = agentCreatedBy;
                smartRunHyperlink.PreviewMouseLeftButtonDown += this.AgentCreatedByLinkPreviewMouseLeftButtonDown;
                smartRunHyperlink.BoundText = agentCreatedBy;

                this.RecordLocation.Inlines.Add(smartRunHyperlink);

                this.AgentCreatedByBoundText = string.Empty;
            }
        }

        /// <summary>
        /// Gets the agent created by from the xml.
        /// </summary>
        /// <returns></returns>
        private string GetCreatingAgentFromPnrXml()
        {
            if (!string.IsNullOrEmpty(this.BookingFileProperty.CreatorSignOn))
            {
                // The sign-on must be at least 6 characters after trimming. When it is exactly 7
                // characters and starts with a digit or "X", the first character is dropped.
                string signOnLine = this.BookingFileProperty.CreatorSignOn.Trim();

                if (signOnLine.Length >= 6)
                {
                    if (char.IsDigit(signOnLine, 0) || signOnLine.StartsWith("X"))
                    {
                        if (signOnLine.Length == 7)
                        {
                            signOnLine = signOnLine.Substring(1);
                        }
                    }
                    
                    // Sabre takes the last two characters. Other GDS values take characters 4 and
                    // 5. For "1ABCD12", dropping the first character gives "ABCD12", and both
                    // rules yield "12".
                    if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Sabre)
                    {
                        return signOnLine.Substring(signOnLine.Length - 2, 2);
                    }
                    else
                    {
                        return signOnLine.Substring(4, 2);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the agent created by from the history.
        /// </summary>
        /// <returns></returns>
        private string GetCreatingAgentFromHistory()
        {
            string agentCreatedBy = string.Empty;

            try
            {
                // On the web-services factory type, session mode is switched on before the
                // terminal command is sent.
                Fenvato.TravelData.Factory.SessionedCommunicationFactory commFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

                if (commFactory is Fenvato.TravelData.Factory.ElsavanWebServicesFactory)
                {
                    ((Fenvato.TravelData.Factory.ElsavanWebServicesFactory)commFactory).SendAllRequestsInASession = true;
                }

                System.Collections.ObjectModel.ReadOnlyCollection<string> response = commFactory.SendTerminalCommand("HI");

                // Only the first response line starting with "1*" is used, taking two characters
                // at index 21. A shorter line throws, and the general handler turns that into an
                // empty result.
                for (int i = 0; response.Count > i; i++)
                {
                    if (response[i].StartsWith("1*", StringComparison.OrdinalIgnoreCase))
                    {
                        agentCreatedBy = response[i].Substring(21, 2);
                        break;
                    }
                }

                return agentCreatedBy;
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                // A not-signed-on error is passed up to the caller. Every other error yields
                // whatever was found so far, which is empty unless the substring succeeded.
                throw;
            }
            catch (Exception)
            {
                return agentCreatedBy;
            }
        }

        internal void RefreshPnr(BookingFile bookingFile)
        {
            // The setter updates the in-use indicators before the connection check. The previous
            // file is fetched before headers and sections are compared against it.
            this.BookingFileProperty = bookingFile;
            CheckConnectionChange();
            this.PreviousBookingFileProperty = PnrHelper.Instance.RetrievePreviousBookingFileInfo();

            this.RefreshPNRHeaders();
            // Custom buttons are dropped before sections are reconciled, so RefreshPNRSections
            // sees only built-in buttons.
            this.DeleteCustomButtons();
            this.RefreshPNRSections();
            CheckSingleView();
        }

        private void CheckSingleView()
        {
            // Starts from everything hidden. Show-all goes through the All toggle; otherwise,
            // outside single-view mode, the option settings decide which sections open. In
            // single-view mode everything stays hidden.
            this.RemoveAllSections();

            if(ShowAll)
            {
                UpdateSections("btnAll");
            }
            else if (!Properties.Settings.Default.showSingleViewMode)
            {
                this.SetVariablesOptions();
            }
        }

        private void CheckConnectionChange()
        {
            var connectionUsed = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;

            // Connection is updated before the dictionaries are rebuilt, because the tooltip and
            // action selectors read it.
            if (connectionUsed != Connection)
            {
                this.Connection = connectionUsed;
                this.InitializeButtonsDictionaries();

                foreach (PnrSectionModel item in this.ListButtonsControls)
                {
                    string id = item.CommandButtonId;
                    string text = this.LoadButtonText(id);

                    // Labels are refreshed from the new dictionary, and a button keeps its old
                    // label when no new text exists. Each section's span is emptied.
                    item.CommandButtonText = string.IsNullOrEmpty(text) ? item.CommandButtonText : text;
                    
                    if (item.PnrSpanControl != null)
                    {
                        // Clean top span control indicating PNR has changed
                        item.PnrSpanControl.Inlines.Clear();
                    }
                }

                this.PreviousBookingFileProperty = null;
                this.Connection = connectionUsed;
                CurrentConnection = UIHelper.Instance.CurrentTEControl.Connection;                
            }
        }

        private void DeleteCustomButtons()
        {
            // Custom buttons are those added by AddCustomButtonToList. A new collection is
            // assigned, which notifies both button views.
            this.ListButtonsControls = new ObservableCollection<PnrSectionModel>(this.ListButtonsControls.Where(x => !x.IsCustomButtom).ToList());
        }

        private void RefreshPNRSections()
        {
            // Every section below follows one pattern. When a previous file exists, the current
            // one has the data and it differs, AddOrRefreshButtonListByName adds the button or
            // reloads it. Otherwise AddOrRemoveButtonList adds the button when data exists and
            // removes it when none does. The numbers are sort positions.
            this.AddOrRefreshButtonListByName("btnAll", 1);
            // Every refresh allows electronic data to be queried once more when next shown.
            isNeededEletronicTicketUpdate = true;

            // PHONE NUMBERS
            ReadOnlyCollection<BookingFilePhone> phones = this.BookingFileProperty.PhoneNumbers;

            // Phone lists are compared element by element with default equality, so a reordered
            // list counts as changed.
            if (this.PreviousBookingFileProperty != null && phones.Any() && !phones.SequenceEqual(this.PreviousBookingFileProperty.PhoneNumbers))
            {
                this.AddOrRefreshButtonListByName("btnPhone", 1);
            }
            else
            {
                this.AddOrRemoveButtonList(phones.Any(), "btnPhone", 1);
            }

            // UNIVERSAL RECORD ID
            string universalRecord = this.BookingFileProperty.CustomerId;

            if (this.PreviousBookingFileProperty != null && !string.IsNullOrEmpty(universalRecord) && !universalRecord.Equals(this.PreviousBookingFileProperty.CustomerId))
            {
                this.AddOrRefreshButtonListByName("btnCustomerId", 2);
            }
            else
            {
                this.AddOrRemoveButtonList(!string.IsNullOrEmpty(universalRecord), "btnCustomerId", 2);
            }

            // FORM OF PAYMENT            
            FormOfPayment currentFop = this.BookingFileProperty.FormOfPayment;

            // Form of payment is compared with its Equals. A null current form of payment always
            // takes the add-or-remove path.
            if (currentFop != null && this.PreviousBookingFileProperty != null && !currentFop.Equals(this.PreviousBookingFileProperty.FormOfPayment))
            {
                this.AddOrRefreshButtonListByName("btnFormOfPayments", 3);
            }
            else
            {
                this.AddOrRemoveButtonList(currentFop != null, "btnFormOfPayments", 3);
            }

            // BILLING/DELIVERY/BILL-TO ADDRESS
            Address customerAddress = this.BookingFileProperty.CustomerAddress;
            Address deliveryAddress = this.BookingFileProperty.DeliveryAddress;
            Address billToAddress = this.BookingFileProperty.BillingAddress;
            Address customerAddressPrevious = this.PreviousBookingFileProperty == null ? null : this.PreviousBookingFileProperty.CustomerAddress;
            Address deliveryAddressPrevious = this.PreviousBookingFileProperty == null ? null : this.PreviousBookingFileProperty.DeliveryAddress;
            Address billToAddressPrevious = this.PreviousBookingFileProperty == null ? null : this.PreviousBookingFileProperty.BillingAddress;

            //ONLY EMAIL WHEN WS
            switch (this.Connection)
            {
                // The two GDS values here get no separate address button. Their addresses are
                // covered by btnAddressAndEmail further down.
                case Gds.Worldspan:
                case Gds.Garrino:
                    break;
                default:
                    // Because && binds tighter than ||, each address is checked on its own. A
                    // delivery address that differs from the previous one is enough to refresh,
                    // even when the customer address is unchanged.
                    if (customerAddress != null && !customerAddress.Equals(customerAddressPrevious) ||
                    deliveryAddress != null && !deliveryAddress.Equals(deliveryAddressPrevious) ||
                    billToAddress != null && !billToAddress.Equals(billToAddressPrevious))
                    {
                        this.AddOrRefreshButtonListByName("btnAddress", 4);
                    }
                    else
                    {
                        this.AddOrRemoveButtonList(customerAddress != null || deliveryAddress != null || billToAddress != null, "btnAddress", 4);
                    }

                    break;
            }

            // TICKETING ARRANGEMENT
            TicketIssuance issuanceType = this.BookingFileProperty.TicketIssue.IssuanceType;
            DateTime actionNewDateTime = this.BookingFileProperty.TicketIssue.ActionDateTime;
            string description = this.BookingFileProperty.TicketIssue.Text;

            ReadOnlyCollection<AirFiledFareQuote> filedFares = this.BookingFileProperty.FiledFares;
            // Ticketing is refreshed only when the button may be shown and the ticket data
            // changed. Under Sabre, a change of form of payment or filed fares also counts.
            if (this.PreviousBookingFileProperty != null && CanShowTicketingButton(issuanceType, currentFop, filedFares) && IsShowTicketDataChanged(issuanceType, actionNewDateTime, description, currentFop, filedFares))
            {
                this.AddOrRefreshButtonListByName("btnTicketing", 5);
            }
            else
            {
                // For the two GDS values, when the issuance type is Unknown the button depends
                // only on whether the ticketing text is non-empty.
                if((IsGarrinoOrWorldspanConnection) && (issuanceType == TicketIssuance.Unknown))
                {
                    this.AddOrRemoveButtonList(!string.IsNullOrEmpty(description), "btnTicketing", 5);
                }
                else
                {
                    this.AddOrRemoveButtonList(CanShowTicketingButton(issuanceType, currentFop, filedFares), "btnTicketing", 5);
                }
            }

            // CLIENT FILE REFERENCE
            ReadOnlyCollection<ClientFileAssociation> clientFileReference = this.BookingFileProperty.ClientFileAssociations;

            if (this.PreviousBookingFileProperty != null && clientFileReference.Any() && !clientFileReference.SequenceEqual(this.PreviousBookingFileProperty.ClientFileAssociations))
            {
                this.AddOrRefreshButtonListByName("btnClientFile", 6);
            }
            else
            {
                this.AddOrRemoveButtonList(clientFileReference.Any(), "btnClientFile", 6);
            }

            // FILED FARES
            if (this.PreviousBookingFileProperty != null && filedFares.Any() && filedFares[0].Fares.Any() && !filedFares.SequenceEqual(this.PreviousBookingFileProperty.FiledFares))
            {
                this.AddOrRefreshButtonListByName("btnFiledFares", 7);
            }
            else
            {
                this.AddOrRemoveButtonList(filedFares.Any() && filedFares[0].Fares.Any(), "btnFiledFares", 7);
            }

            // NOTEPAD
            ReadOnlyCollection<BookingFileRemark> notepadRemarks = this.BookingFileProperty.Remarks;

            if (this.PreviousBookingFileProperty != null && notepadRemarks.Any() && !notepadRemarks.SequenceEqual(this.PreviousBookingFileProperty.Remarks))
            {
                this.AddOrRefreshButtonListByName("btnNotepads", 8);
            }
            else
            {
                this.AddOrRemoveButtonList(notepadRemarks.Count > 0, "btnNotepads", 8);
            }

            // VENDOR LOCATOR
            ReadOnlyCollection<BookingFileVendorLocator> vendorLocatorReference = this.BookingFileProperty.VendorLocators;

            if (this.PreviousBookingFileProperty != null && vendorLocatorReference.Any() && !vendorLocatorReference.SequenceEqual(this.PreviousBookingFileProperty.VendorLocators))
            {
                this.AddOrRefreshButtonListByName("btnVendorLocator", 9);
            }
            else
            {
                this.AddOrRemoveButtonList(vendorLocatorReference.Any(), "btnVendorLocator", 9);
            }

            // VENDOR REMARKS
            ReadOnlyCollection<BookingFileVendorRemark> vendorRemarks = this.BookingFileProperty.VendorRemarks;

            if (this.PreviousBookingFileProperty != null && vendorRemarks.Any() && !vendorRemarks.SequenceEqual(this.PreviousBookingFileProperty.VendorRemarks))
            {
                this.AddOrRefreshButtonListByName("btnVendorRemarks", 10);
            }
            else
            {
                this.AddOrRemoveButtonList(this.BookingFileProperty.VendorRemarks.Any(), "btnVendorRemarks", 10);
            }

            // SERVICE SYPPREQUIREMENT
            ReadOnlyCollection<BookingFileProgrammaticSsr> csSsrDataBfFormatted = this.BookingFileProperty.ProgrammaticSsrs;
            ReadOnlyCollection<BookingFileOtherSupplementaryInformation> csOsiDataBfFormatted = this.BookingFileProperty.OtherSupplementaryInformationRemarks;
            ReadOnlyCollection<BookingFileManualSsr> unconvertedOtherServiceInformation = this.BookingFileProperty.ManualSsrs;

            // The service button covers three lists together. It is refreshed when any list has
            // items and any of them differs from the previous file.
            if (
            this.PreviousBookingFileProperty != null &&
            ((csSsrDataBfFormatted.Any() ||
            csOsiDataBfFormatted.Any() ||
            unconvertedOtherServiceInformation.Any()) &&
            (!csSsrDataBfFormatted.SequenceEqual(this.PreviousBookingFileProperty.ProgrammaticSsrs) ||
            !csOsiDataBfFormatted.SequenceEqual(this.PreviousBookingFileProperty.OtherSupplementaryInformationRemarks) ||
            !unconvertedOtherServiceInformation.SequenceEqual(this.PreviousBookingFileProperty.ManualSsrs))))
            {
                this.AddOrRefreshButtonListByName("btnServiceSystemInfo", 11);
            }
            else
            {
                this.AddOrRemoveButtonList(csSsrDataBfFormatted.Any() ||
                     csOsiDataBfFormatted.Any() ||
                     unconvertedOtherServiceInformation.Count > 0, "btnServiceSystemInfo", 11);
            }

            // MEMBERSHIPS
            ReadOnlyCollection<Person> passengerList = this.BookingFileProperty.Passengers;
            // Passengers are compared only among those with frequent flyer cards, using default
            // equality on Person.
            List<Person> allFQDetails = passengerList.Where(p => p.FrequentFlyerCards.Any()).ToList();
            List<Person> allFQDetailsPrevious = this.PreviousBookingFileProperty == null ? null : this.PreviousBookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).ToList();

            if (this.PreviousBookingFileProperty != null && allFQDetails.Any() && !allFQDetails.SequenceEqual(allFQDetailsPrevious))
            {
                this.AddOrRefreshButtonListByName("btnMembership", 12);
            }
            else
            {
                this.AddOrRemoveButtonList(allFQDetails.Any(), "btnMembership", 12);
            }

            // EMAIL ADDRESS
            ReadOnlyCollection<BookingFileEmailAddress> emailAddress = this.BookingFileProperty.EmailAddresses;
            // Computed once and used by both GDS branches below.
            bool emailAddressChanged = this.PreviousBookingFileProperty != null && emailAddress.Any() && !emailAddress.SequenceEqual(this.PreviousBookingFileProperty.EmailAddresses);

            if (!IsGarrinoOrWorldspanConnection)
            {
                if (emailAddressChanged)
                {
                    this.AddOrRefreshButtonListByName("btnEmailAddress", 13);
                }
                else
                {
                    this.AddOrRemoveButtonList(emailAddress.Any(), "btnEmailAddress", 13);
                }
            }

            if (IsGarrinoOrWorldspanConnection)
            {
                // For the two GDS values, any email refreshes both the notepads button and the
                // combined address-and-email button. Without email, the combined button stays as
                // long as any address exists.
                if (emailAddressChanged || emailAddress.Any())
                {
                    this.AddOrRefreshButtonListByName("btnNotepads", 8);
                    this.AddOrRefreshButtonListByName("btnAddressAndEmail", 13);
                }
                else
                {
                    this.AddOrRemoveButtonList(emailAddress.Any() || customerAddress != null || deliveryAddress != null || billToAddress != null, "btnAddressAndEmail", 13);
                }
            }

            // ADDITIONAL ITINERARY
            bool hasAdditionalItinerary = this.IsThereAdditionalItinerary(this.BookingFileProperty);

            // Refreshed only when additional itinerary data newly appears. If it was already
            // present in the previous file, the plain add-or-remove path is taken.
            if (this.PreviousBookingFileProperty != null && hasAdditionalItinerary && !(hasAdditionalItinerary == this.IsThereAdditionalItinerary(this.PreviousBookingFileProperty)))
            {
                this.AddOrRefreshButtonListByName("btnAdditionalItinerary", 14);
            }
            else
            {
                this.AddOrRemoveButtonList(hasAdditionalItinerary, "btnAdditionalItinerary", 14);
            }

            // ****** OTA - workflow
            // ITINERARY REMARK
            // ONLY EMAIL WHEN WS
            if (!IsGarrinoOrWorldspanConnection)
            {
                ReadOnlyCollection<BookingFileRemark> itineraryRemarks = this.BookingFileProperty.ItineraryRemarks;

                if (this.PreviousBookingFileProperty != null && itineraryRemarks.Any() && !itineraryRemarks.SequenceEqual(this.PreviousBookingFileProperty.ItineraryRemarks))
                {
                    this.AddOrRefreshButtonListByName("btnItineraryRemarks", 15);
                }
                else
                {
                    this.AddOrRemoveButtonList(itineraryRemarks.Any(), "btnItineraryRemarks", 15);
                }
            }

            bool bftfWithTickets = this.BookingFileProperty.TicketNumbersExists;
            bool bftfWithTicketsPnrbf = this.BookingFileProperty.PnrbfTicketExists;

            // Ticket buttons are refreshed only when ticket numbers newly appear. The position
            // argument matters only when a button is added, so calls that pass false ignore it.
            if (this.PreviousBookingFileProperty != null && bftfWithTickets && bftfWithTickets != this.PreviousBookingFileProperty.TicketNumbersExists)
            {
                this.AddOrRefreshButtonListByName("btnTinRemarks", 16);

                if (bftfWithTicketsPnrbf && bftfWithTicketsPnrbf != this.PreviousBookingFileProperty.PnrbfTicketExists)
                {
                    this.AddOrRefreshButtonListByName("btnElectronicData", 17);
                }
            }
            else if (bftfWithTickets)
            {
                this.AddOrRemoveButtonList(true, "btnTinRemarks", 16);

                if (bftfWithTicketsPnrbf)
                {
                    this.AddOrRemoveButtonList(true, "btnElectronicData", 17);
                }
                else
                {
                    this.AddOrRemoveButtonList(false, "btnElectronicData", 16);
                }
            }
            else
            {
                this.AddOrRemoveButtonList(false, "btnTinRemarks", 17);
                this.AddOrRemoveButtonList(false, "btnElectronicData", 16);
            }

            //SEAT DATA
            //CHECKS IF:
            //1.-Segment in the PNR (It iterates on the PNR and find air segments (of any carrier)
            //AND
            //2.-(There are seats OR “SEAT REQUEST CARRIER” actions OR “SEAT PREFERENCE” actions)
            //IF SO: IT SHOWS THE CORRESPONDING BUTTON

            ReadOnlyCollection<Segment> segments = this.BookingFileProperty.Segments;
            ReadOnlyCollection<SeatAllocation> seatAllocationData = this.BookingFileProperty.SeatAllocations;
            // Only air segments whose carrier code equals the literal "ZZ" are kept here. The enum
            // names collected below are matched against programmatic SSR codes.
            List<AirSegment> airSegAllCarriers = this.BookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "ZZ").ToList();
            bool segmentsExist = segments.Any(s => s.SegmentType.Equals(SegmentType.Air));

            List<string> miscellaneousSeatTypes = new List<string>();
            miscellaneousSeatTypes = System.Enum.GetNames(typeof(Fenvato.TravelData.Domain.Enumerations.SeatCodeType)).ToList();

            if (this.PreviousBookingFileProperty != null && segmentsExist)
            {
                // With a previous file and air segments, the button is refreshed on changed seat
                // allocations, on matching carrier segments, or on seat-code SSRs. It is removed
                // only when there are neither seat allocations nor such segments; otherwise it is
                // left as it is.
                if (seatAllocationData.Any() && !seatAllocationData.SequenceEqual(this.PreviousBookingFileProperty.SeatAllocations) ||
                    airSegAllCarriers.Any() && airSegAllCarriers.SequenceEqual(this.PreviousBookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "ZZ").ToList()) ||
                   (csSsrDataBfFormatted.Any() && csSsrDataBfFormatted.Any(x => miscellaneousSeatTypes.Contains(x.Code))))
                {
                    this.AddOrRefreshButtonListByName("btnSeatData", 18);
                }
                else
                {
                    if (!seatAllocationData.Any() && !airSegAllCarriers.Any())
                    {
                        // Another view is loaded when seat option clicked beforeand we need to remove from main pnr view        
                        this.AddOrRemoveButtonList(false, "btnSeatData", 18);                        
                    }
                }
            }
            else
            {
                // Without a previous file, the button is added when air segments exist and any of
                // the seat conditions holds. It is removed when there are no air segments at all.
                if (segments.Any(s => s.SegmentType.Equals(SegmentType.Air)))
                {
                    if (seatAllocationData.Any() || airSegAllCarriers.Any() ||
                  (csSsrDataBfFormatted.Any() && csSsrDataBfFormatted.Any(x => miscellaneousSeatTypes.Contains(x.Code))))
                    {
                        this.AddOrRemoveButtonList(true, "btnSeatData", 18);
                    }
                }
                else
                {
                    this.AddOrRemoveButtonList(false, "btnSeatData", 18);
                }
            }

            // DIVIDED BOOKINGS
            ReadOnlyCollection<BookingFileLink> bookingFileLinks = this.BookingFileProperty.BookingFileLinks;

            if (this.PreviousBookingFileProperty != null && bookingFileLinks.Any() && !bookingFileLinks.SequenceEqual(this.PreviousBookingFileProperty.BookingFileLinks))
            {
                this.AddOrRefreshButtonListByName("btnDividedBooking", 19);
            }
            else
            {
                this.AddOrRemoveButtonList(bookingFileLinks.Any(), "btnDividedBooking", 19);
            }

            // INVOICE
            if (!IsGarrinoOrWorldspanConnection)
            {
                ReadOnlyCollection<BookingFileRemark> invoiceRemark = this.BookingFileProperty.InvoiceRemarks;

                if (this.PreviousBookingFileProperty != null && invoiceRemark.Any() && !invoiceRemark.SequenceEqual(this.PreviousBookingFileProperty.InvoiceRemarks))
                {
                    this.AddOrRefreshButtonListByName("btnInvoiceRemark", 20);
                }
                else
                {
                    this.AddOrRemoveButtonList(invoiceRemark.Any(), "btnInvoiceRemark", 20);
                }
            }
            else
            {
                // For the two GDS values, the invoice slot is used by the document-instructions
                // button.
                this.AddOrRemoveButtonList(this.BookingFileProperty.DocumentInstructionsExists, "btnDocumentInstructions", 20);
            }

            // REMINDERS
            ReadOnlyCollection<BookingFileReminder> remarks = this.BookingFileProperty.Reminders;

            if (this.PreviousBookingFileProperty != null && remarks.Any() && !remarks.SequenceEqual(this.PreviousBookingFileProperty.Reminders))
            {
                this.AddOrRefreshButtonListByName("btnReminders", 21);
            }
            else
            {
                this.AddOrRemoveButtonList(remarks.Any(), "btnReminders", 21);
            }

            // MISCELLANEOUS CHARGES ORDER
            bool micelaneousChargesOrder = this.BookingFileProperty.McoDataExists;

            if (this.PreviousBookingFileProperty != null && micelaneousChargesOrder && micelaneousChargesOrder != this.PreviousBookingFileProperty.McoDataExists)
            {
                this.AddOrRefreshButtonListByName("btnMiscellaneousCharges", 22);
            }
            else
            {
                this.AddOrRemoveButtonList(micelaneousChargesOrder, "btnMiscellaneousCharges", 22);
            }

            // GLOBALACCESS
            ReadOnlyCollection<string> globalAccess = this.BookingFileProperty.GlobalAccessUntranslatableItems;

            if (this.PreviousBookingFileProperty != null && globalAccess.Any() && !globalAccess.SequenceEqual(this.PreviousBookingFileProperty.GlobalAccessUntranslatableItems))
            {
                this.AddOrRefreshButtonListByName("btnGlobalInformation", 23);
            }
            else
            {
                this.AddOrRemoveButtonList(globalAccess.Any(), "btnGlobalInformation", 23);
            }

            // CORPORATE IDENTIFICATION
            ReadOnlyCollection<CorporateIdentification> corporateIdentification = this.BookingFileProperty.CorporateIdentificationLines;

            if (this.PreviousBookingFileProperty != null && corporateIdentification.Any() && !corporateIdentification.SequenceEqual(this.PreviousBookingFileProperty.CorporateIdentificationLines))
            {
                this.AddOrRefreshButtonListByName("btnCorporateIdentification", 24);
            }
            else
            {
                this.AddOrRemoveButtonList(corporateIdentification.Any(), "btnCorporateIdentification", 24);
            }

            // RECEIVED FROM ID
            this.AddOrRemoveButtonList(false, "btnReceivedField", 25);

            if (this.BookingFileProperty.BookingFileHaveBeenChanged)
            {
                this.AddOrRefreshButtonListByName("btnReceivedField", 25);
            }

            // PASSENGER INFORMATION
            if (IsGarrinoOrWorldspanConnection == false)
            {
                this.AddOrRefreshButtonListByName("btnPassengerInfo", 26);
            }

            // CUSTOM CHECK RULE
            ReadOnlyCollection<CustomCheckRule> customCheckRules = this.BookingFileProperty.CustomCheckRules;

            if (this.PreviousBookingFileProperty != null && customCheckRules.Any() && !customCheckRules.SequenceEqual(this.PreviousBookingFileProperty.CustomCheckRules))
            {
                this.AddOrRefreshButtonListByName("btnCustomCheckRules", 27);
            }
            else
            {
                this.AddOrRemoveButtonList(customCheckRules.Any(), "btnCustomCheckRules", 27);
            }

            bool existsCruiseSeg = this.BookingFileProperty.CruiseSegments.Any();

            // When cruise segments exist, each button is added or refreshed only if some segment
            // has that data. Neither is removed in this branch.
            if (existsCruiseSeg)
            {
                if (this.BookingFileProperty.CruiseSegments.Any(cs => cs.ExistItinerary))
                    this.AddOrRefreshButtonListByName("btnLeisureShopper", 28);

                if (this.BookingFileProperty.CruiseSegments.Any(cs => !string.IsNullOrEmpty(cs.ConfirmationNumber)))
                    this.AddOrRefreshButtonListByName("btnVendorConfirmation", 29);
            }
            else
            {
                this.AddOrRemoveButtonList(false, "btnLeisureShopper", 28);
                this.AddOrRemoveButtonList(false, "btnVendorConfirmation", 29);
            }

            if (segments != null && segments.Any())
            {
                List<Segment> miscellaneousDocumentList = segments.Where(s => s.SegmentType.Equals(SegmentType.Other)).ToList();

                bool miscellaneousFound = false;

                // Every Other-type segment is cast to OtherSegment. The EMD button needs the
                // literal subtype "MISC" and status "HK".
                foreach (OtherSegment segment in miscellaneousDocumentList)
                {
                    if (segment.SegmentSubtype == "MISC" && segment.SegmentStatusCode == "HK")
                    {
                        this.AddOrRefreshButtonListByName("btnEMDLData", 30);
                        miscellaneousFound = true;
                    }
                }

                if (!miscellaneousFound)
                    this.AddOrRemoveButtonList(false, "btnEMDLData", 30);
            }
            else
                this.AddOrRemoveButtonList(false, "btnEMDLData", 30);

            // XPNR - OSI CTM
            if (this.PreviousBookingFileProperty != null && csSsrDataBfFormatted != null && csSsrDataBfFormatted.Any() && !csSsrDataBfFormatted.SequenceEqual(this.PreviousBookingFileProperty.ProgrammaticSsrs))
            {
                if (csSsrDataBfFormatted.Any(x => x.Code == "OSI"))
                {
                    this.AddOrRefreshButtonListByName("btnAdditionalServicesData", 31);
                }
                else
                {
                    this.AddOrRemoveButtonList(false, "btnAdditionalServicesData", 31);
                }

                if (csSsrDataBfFormatted.Any(x => x.Code == "OSI" && x.StatusCode == "HK"))
                {
                    this.AddOrRefreshButtonListByName("btnEMDLData", 32);
                }
            }
            else
            {
                if ((csSsrDataBfFormatted != null && csSsrDataBfFormatted.Any()) || !string.IsNullOrEmpty(this.BookingFileProperty.UniversalRecordLocator))
                {
                    // Additional services show for an OSI code among the SSRs or for a non-empty
                    // universal record locator.
                    this.AddOrRemoveButtonList(csSsrDataBfFormatted.Any(x => x.Code == "OSI") || !string.IsNullOrEmpty(this.BookingFileProperty.UniversalRecordLocator), "btnAdditionalServicesData", 31);

                    if (csSsrDataBfFormatted.Any(x => x.Code == "OSI" && x.StatusCode == "HK"))
                        this.AddOrRemoveButtonList(true, "btnEMDLData", 32);
                }
                else
                {
                    this.AddOrRemoveButtonList(false, "btnAdditionalServicesData", 31);
                }
            }

            if (IsGarrinoOrWorldspanConnection)
            {
                // For the two GDS values this decision comes last. A false node flag removes the
                // EMD button even when earlier checks in this pass added it.
                if (this.BookingFileProperty.ElectronicMiscelaniousDocumentNodeExists)
                {
                    this.AddOrRefreshButtonListByName("btnEMDLData", 25);
                }
                else
                {
                    this.AddOrRemoveButtonList(false, "btnEMDLData", 25);
                }
            }

            if (IsGarrinoOrWorldspanConnection && this.BookingFileProperty.StoredFareQuotesExists)
            {
                this.AddOrRefreshButtonListByName("btnStoredFareQuotes", 33);
            }
            else
            {
                this.AddOrRemoveButtonList(false, "btnStoredFareQuotes", 33);
            }

            // Discount cards share position 33 with stored fare quotes. OrderBy is stable, so tied
            // buttons keep their insertion order.
            List<BookingFileDiscountCard> discountCard = this.BookingFileProperty.BookingFileDiscountCards;
            // DISCOUNT CARD
            if (this.PreviousBookingFileProperty != null && discountCard.Any() && !discountCard.SequenceEqual(this.PreviousBookingFileProperty.BookingFileDiscountCards))
            {
                this.AddOrRefreshButtonListByName("btnDiscountCard", 33);
            }
            else
            {
                this.AddOrRemoveButtonList(discountCard.Any(), "btnDiscountCard", 33);
            }

            // Cart visibility is recomputed last, after the booking file for this refresh is in
            // place.
            this.CheckCartVisibility();
        }

        private bool IsShowTicketDataChanged(TicketIssuance issuanceType, DateTime actionNewDateTime, string description, FormOfPayment fop, ReadOnlyCollection<AirFiledFareQuote> filedFares)
        {
            // Callers check that a previous file exists before calling, because all three change
            // tests read it. Under Sabre, a changed form of payment or filed fares also counts as
            // changed ticket data.
            if (this.Connection == Gds.Sabre)
            {
                var changed = IsTicketIssueChanged(issuanceType, actionNewDateTime, description) || IsFOPChanged(fop) || IsFiledFareChanged(filedFares);

                return changed;
            }
            else
            {
                return IsTicketIssueChanged(issuanceType, actionNewDateTime, description);
            }
        }

        /// <summary>
        /// Changed only when the first quote has fares and the quote list differs element by
        /// element from the previous file.
        /// </summary>
        private bool IsFiledFareChanged(ReadOnlyCollection<AirFiledFareQuote> filedFares)
        {
            return filedFares != null && filedFares.Any() && filedFares[0].Fares.Any() && !filedFares.SequenceEqual(this.PreviousBookingFileProperty.FiledFares);
        }

        private bool IsFOPChanged(FormOfPayment fop)
        {
            // A null form of payment never counts as changed.
            return fop != null && !fop.Equals(this.PreviousBookingFileProperty.FormOfPayment);
        }

        private bool CanShowTicketingButton(TicketIssuance issuanceType, FormOfPayment fop, ReadOnlyCollection<AirFiledFareQuote> filedFares)
        {
            // Under Sabre, the button shows for any known issuance type or known form of payment.
            // With neither, it depends on filed fares: Unknown issuance and a null form of payment
            // still show it when the first quote has fares. Other GDS values need a known issuance
            // type.
            if (this.Connection == Gds.Sabre)
            {
                bool isTicketIssueValid = issuanceType != TicketIssuance.Unknown;

                if (!isTicketIssueValid && (fop == null || fop.TypeOfPayment == TypeOfPayment.Unknown))
                {
                    return filedFares != null && filedFares.Any() && filedFares[0].Fares.Any();
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return issuanceType != TicketIssuance.Unknown;
            }
        }

        private bool IsTicketIssueChanged(TicketIssuance issuanceType, DateTime actionNewDateTime, string description)
        {
            // Changed when the issuance type or action time differs, when both texts exist and
            // differ, or when exactly one side is blank. A blank current text against a non-blank
            // previous text counts, and so does the reverse.
            return !issuanceType.Equals(this.PreviousBookingFileProperty.TicketIssue.IssuanceType) ||
                    !actionNewDateTime.Equals(this.PreviousBookingFileProperty.TicketIssue.ActionDateTime) ||
                    description != null && this.PreviousBookingFileProperty.TicketIssue.Text != null &&
                    !description.Equals(this.PreviousBookingFileProperty.TicketIssue.Text) ||
                    string.IsNullOrWhiteSpace(description) && this.PreviousBookingFileProperty.TicketIssue != null &&
                    !string.IsNullOrWhiteSpace(this.PreviousBookingFileProperty.TicketIssue.Text) ||
                    !string.IsNullOrWhiteSpace(description) && (this.PreviousBookingFileProperty.TicketIssue == null ||
                    string.IsNullOrWhiteSpace(this.PreviousBookingFileProperty.TicketIssue.Text));
        }

        /// <summary>
        /// Refreshes Pnr headers.
        /// </summary>
        private void RefreshPNRHeaders()
        {
            string recordLocator = this.BookingFileProperty.RecordLocator;
            string previousRecordLocator = this.PreviousBookingFileProperty != null ? this.PreviousBookingFileProperty.RecordLocator : null;

            // The header is dropped only when both the current and previous locators are null. A
            // PNR that just lost its locator still takes the with-locator path.
            if (recordLocator == null && previousRecordLocator == null)
            {
                PNRWithOutRecordLocator();
            }
            else
            {
                PNRWithRecordLocator(recordLocator, previousRecordLocator);
            }            
        }

        /// <param name="recordLocator"></param>
        /// <param name="previousRecordLocator"></param>
        private void PNRWithRecordLocator(string recordLocator, string previousRecordLocator)
        {
            // On a new locator the spans that FormatHeader appends to are cleared before it
            // rebuilds them. On the same locator the header is left as it is.
            if (recordLocator != previousRecordLocator)
            {
                //Clean paragraphs if not cleaned     
                this.SpanNotepadRemarks.Inlines.Clear();
                this.RecordLocation.Inlines.Clear();
                this.SpanGlobalBooking.Inlines.Clear();

                this.HeaderParagraphVisible = true;
                this.FormatHeader();
                PnrHelper.Instance.LastPnrRecordLocator = this.BookingFileProperty.RecordLocator;
            }
            
            this.ResetHeaderSpans(recordLocator, previousRecordLocator);
        }

        private void PNRWithOutRecordLocator()
        {
            // Empty strings are passed so that the locator comparisons inside are equal. Only
            // content changes then trigger reloads.
            this.HeaderParagraphVisible = false;

            this.ResetHeaderSpans(string.Empty, string.Empty);
        }

        /// <param name="recordLocator"></param>
        /// <param name="previousRecordLocator"></param>
        private void ResetHeaderSpans(string recordLocator, string previousRecordLocator)
        {
            // Passengers are reloaded when the locator changed, no previous file exists, or the
            // passenger list differs. An empty list just clears the span.
            if (this.BookingFileProperty.Passengers.Count == 0)
            {
                this.SpanPassengersLines.Inlines.Clear();
            }
            else
            {
                if (recordLocator != previousRecordLocator || this.PreviousBookingFileProperty == null ||
                    this.PreviousBookingFileProperty != null && this.PreviousBookingFileProperty.Passengers != null &&
                    !this.BookingFileProperty.Passengers.SequenceEqual(this.PreviousBookingFileProperty.Passengers))
                {
                    this.SpanPassengersLines.Inlines.Clear();
                    this.PnrSectionButtonControl.LoadPassengers(this.BookingFileProperty, this.SpanPassengersLines);
                }
            }

            if (this.BookingFileProperty.Segments.Count == 0)
            {
                this.SpanSegmentsLines.Inlines.Clear();
                this.SegmentsParagraphVisible = this.BookingFileProperty.Segments.Count > 0;
            }
            else
            {
                // Segments are always cleared and reloaded when any exist, with no comparison to
                // the previous file.
                this.SpanSegmentsLines.Inlines.Clear();
                this.PnrSectionButtonControl.LoadSegments(this.BookingFileProperty, this.SpanSegmentsLines);
                this.SegmentsParagraphVisible = this.BookingFileProperty.Segments.Count > 0;
            }

            if (string.IsNullOrEmpty(this.BookingFileProperty.PostScript))
            {
                this.SpanPostScript.Inlines.Clear();
                this.PostScriptParagraphVisible = !string.IsNullOrEmpty(this.BookingFileProperty.PostScript);
            }
            else
            {
                // Postscript is reloaded only on a new locator, with no previous file, or when the
                // text changed.
                if (recordLocator != previousRecordLocator || this.PreviousBookingFileProperty == null ||
                    this.BookingFileProperty.PostScript != this.PreviousBookingFileProperty.PostScript)
                {
                    this.SpanPostScript.Inlines.Clear();
                    this.PnrSectionButtonControl.LoadPostscriptMessages(this.BookingFileProperty, this.SpanPostScript);
                    this.PostScriptParagraphVisible = !string.IsNullOrEmpty(this.BookingFileProperty.PostScript);
                }
            }
        }

        /// <param name="condition"></param>
        /// <param name="token"></param>
        /// <param name="position"></param>
        private void AddOrRemoveButtonList(bool condition, string token, int position)
        {
            if (condition)
            {
                // When data exists and the button is missing, it is created at the given position.
                PnrSectionModel exist = this.ListButtonsControls.Where(x => x.CommandButtonId.Equals(token)).FirstOrDefault();

                if (exist == null)
                {
                    PnrSectionModel record = this.AddButton(token, position);
                }
                else
                {
                    string previousRecordLocator = this.PreviousBookingFileProperty != null ? this.PreviousBookingFileProperty.RecordLocator : null;

                    // An existing button on a different locator, including when there is no
                    // previous file, is reset. It will reload when next shown.
                    if (this.BookingFileProperty.RecordLocator != previousRecordLocator)
                    {
                        exist.PnrControlLoaded = false;
                        exist.PnrSpanControl.Inlines.Clear();
                    }
                    else
                    {
                        // checking delivery/billing/customer addresses of both fields if when a change in bf has been done, we need to reload again
                        if ((token == "btnAddress" || token == "btnAddressAndEmail") && (this.BookingFileProperty.DeliveryAddress == null || 
                            this.BookingFileProperty.CustomerAddress == null || this.BookingFileProperty.BillingAddress == null))
                        {
                            exist.PnrControlLoaded = false;
                            exist.PnrSpanControl.Inlines.Clear();
                        }
                    }
                }
            }
            else
            {
                PnrSectionModel exist = this.ListButtonsControls.Where(x => x.CommandButtonId.Equals(token)).FirstOrDefault();

                // Without data, an existing button is removed along with its span.
                if (exist != null)
                {
                    bool removed = this.ListButtonsControls.Remove(exist);
                }
            }
        }

        /// <param name="token"></param>
        /// <param name="position"></param>
        private void AddOrRefreshButtonListByName(string token, int position)
        {
            PnrSectionModel exist = this.ListButtonsControls.Where(x => x.CommandButtonId.Equals(token)).FirstOrDefault();

            // A new button is refreshed at once. That loads it immediately when it starts visible
            // on an unchanged locator, and otherwise leaves it to load on first show.
            if (exist == null)
            {
                PnrSectionModel record = this.AddButton(token, position);
                this.RefreshOrChangeLoadedProperty(record);
            }
            else
            {
                this.RefreshOrChangeLoadedProperty(exist);
            }
        }

        /// <param name="token"></param>
        /// <param name="position"></param>
        private PnrSectionModel AddButton(string token, int position)
        {
            // Option-controlled sections start visible according to the settings, and all others
            // start hidden. Each button gets its own new span and its first-load and update
            // actions.
            PnrSectionModel buttonSection = new PnrSectionModel
            {
                CommandButtonText = this.LoadButtonText(token),
                CommandButtonId = token,
                CommandButtonTooltip = this.LoadButtonTooltip(token),
                PnrControlLoaded = false,
                PnrControlVisible = this.CheckRegionsVisibility(token),
                CurrentPnrVM = this,
                PnrSpanControl = new Span(),
                PnrButtonSubmit = this.LoadButtonAction(token),
                PnrButtonUpdate = this.UpdateButtonAction(token),
                Position = position
            };

            this.AddButtonAndOrderList(buttonSection);
            return buttonSection;
        }

        private void RefreshOrChangeLoadedProperty(PnrSectionModel exist)
        {
            // On the same locator, the span is emptied. A visible section is reloaded straight
            // away, while a hidden one is marked unloaded so it loads on next show.
            // PnrButtonSubmit is called without a null check.
            if (this.PreviousBookingFileProperty != null && this.BookingFileProperty.RecordLocator == this.PreviousBookingFileProperty.RecordLocator)
            {
                if (exist.PnrSpanControl != null)
                {
                    exist.PnrSpanControl.Inlines.Clear();
                }

                if (exist.PnrControlVisible)
                {
                    if (exist.PnrSpanControl != null)
                    {
                        exist.PnrControlLoaded = true;
                        exist.PnrButtonSubmit(this.BookingFileProperty, exist.PnrSpanControl);
                    }
                    else
                    {
                        exist.PnrControlLoaded = false;
                    }
                }
                else
                {
                    exist.PnrControlLoaded = false;
                }
            }
            else
            {
                // On a new locator or with no previous file, the section is always marked unloaded
                // and emptied.
                exist.PnrControlLoaded = false;

                if (exist.PnrSpanControl != null)
                {
                    exist.PnrSpanControl.Inlines.Clear();
                }
            }
        }

        /// <param name="token"></param>
        private bool CheckRegionsVisibility(string token)
        {
            switch (token)
            {
                // Each address button follows the address setting only under its own GDS.
                // btnAddress under the two GDS values falls through to false, and so does
                // btnAddressAndEmail elsewhere.
                case "btnAddress":
                    {
                        if (!this.IsGarrinoOrWorldspanConnection)
                        {
                            return Properties.Settings.Default.showAddress;
                        }
                    }

                    break;
                case "btnAddressAndEmail":
                    {
                        if (this.IsGarrinoOrWorldspanConnection)
                        {
                            return Properties.Settings.Default.showAddress;
                        }
                    }

                    break;
                case "btnFormOfPayments":
                    {
                        return Properties.Settings.Default.showFormOfPayments;
                    }

                case "btnInvoiceRemark":
                    {
                        return Properties.Settings.Default.showInvoice;
                    }

                case "btnNotepads":
                    {
                        return Properties.Settings.Default.showNotepads;
                    }

                case "btnPhone":
                    {
                        return Properties.Settings.Default.showPhone;
                    }

                case "btnCustomerId":
                    {
                        return Properties.Settings.Default.showCustomerId;
                    }

                case "btnReminders":
                    {
                        return Properties.Settings.Default.showReview;
                    }

                case "btnTicketing":
                    {
                        return Properties.Settings.Default.showTicketing;
                    }

                case "btnFiledFares":
                    {
                        return Properties.Settings.Default.showFiledFares;
                    }
            }

            return false;
        }

        /// <param name="entity"></param>
        private void AddButtonAndOrderList(PnrSectionModel entity)
        {
            // The list is re-sorted by position and replaced. Code that held the old collection
            // does not see later additions.
            this.ListButtonsControls.Add(entity);
            List<PnrSectionModel> mylist = this.ListButtonsControls.OrderBy(p => p.Position).ToList();
            this.ListButtonsControls = new ObservableCollection<PnrSectionModel>(mylist);
        }

        /// <param name="token"></param>
        /// <param name="item"></param>
        private void ButtonAllSelected(string token, PnrSectionModel item)
        {
            // The All button's Loaded flag is flipped and used as its on/off state.
            item.PnrControlLoaded = !item.PnrControlLoaded;

            if (token == "btnAll" && item.PnrControlLoaded)
            {
                foreach (var subItem in this.ListButtonsControls)
                {
                    // When switching on, a section loads if it was not loaded. Filed fares always
                    // load their full version, and electronic data loads while the refresh flag is
                    // set. The All button has no loader and is skipped.
                    if ((!subItem.PnrControlLoaded || subItem.CommandButtonId.Equals("btnFiledFares") || (subItem.CommandButtonId.Equals("btnElectronicData") && this.isNeededEletronicTicketUpdate))
                        && subItem.PnrButtonSubmit != null)
                    {
                        if (subItem.CommandButtonId.Equals("btnFiledFares"))
                        {
                            // A separate section control instance is created for this load,
                            // distinct from the one bound into ButtonsActionDictionary.
                            PnrSectionButtonControl ui = new PnrSectionButtonControl(this);
                            ui.LoadFullFiledFares(this.BookingFileProperty, subItem.PnrSpanControl);
                        }
                        else if (subItem.CommandButtonId.Equals("btnElectronicData"))
                        {
                            {
                                PnrSectionButtonControl ui = new PnrSectionButtonControl(this);
                                ui.LoadElectronicData(this.BookingFileProperty, subItem.PnrSpanControl);

                                if (subItem.CommandButtonId == "btnElectronicData")
                                {
                                    this.isNeededEletronicTicketUpdate = false;
                                }
                            }
                        }
                        else
                        {
                            subItem.PnrButtonSubmit(this.BookingFileProperty, subItem.PnrSpanControl);
                        }
                    }

                    // Every item, the All button included, ends up loaded and visible.
                    subItem.PnrControlLoaded = true;
                    subItem.PnrControlVisible = true;
                }
            }
            else
            {    // Reset the button state to all false.
                if (token == "btnAll")
                {
                    // Switching off hides every section but keeps loaded content.
                    foreach (var subItem in this.ListButtonsControls)
                    {
                        subItem.PnrControlVisible = false;
                    }
                }
            }
        }

        private void ButtonAllAutoSelect()
        {
            // First the All button is filtered from the rest of the buttons
            PnrSectionModel buttonAllItem = this.ListButtonsControls.Where(x => x.CommandButtonId.Equals("btnAll")).FirstOrDefault();

            // filters the rest of the buttons
            List<PnrSectionModel> rest = this.ListButtonsControls.Where(x => !x.CommandButtonId.Equals("btnAll")).ToList();

            // swiches the button's visiblity
            buttonAllItem.PnrControlVisible = rest.Count(x => x.PnrControlVisible).Equals(rest.Count);
            buttonAllItem.PnrControlLoaded = buttonAllItem.PnrControlVisible;
        }

        private void TextCopied()
        {
            // Called last by GetAllPnrDetails. It sends a fixed terminal command through the
            // current connection.
            Fenvato.TravelData.Factory.SessionedCommunicationFactory commFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            var response = commFactory.SendTerminalCommand("&CD");
        }

        /// <summary>
        /// Determines if != null is a direct connect carrier.
        /// </summary>
        /// <param name="airSegments"></param>
        /// <returns></returns>
        private bool IsDirectConnectCarrier(ReadOnlyCollection<AirSegment> airSegments)
        {
            // Asks the plugin about each carrier in turn and returns true at the first
            // direct-connect one. An empty list gives false. Unlike the single-segment overload,
            // no connection parameter is passed.
            foreach (var item in airSegments)
            {
                string currentCarrier = item.Carrier.Code;

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add(IO.Swagger.ViewModel.Constants.PluginCore.CARRIER_CODE_PARAMETER, currentCarrier);               

                if (InvokeMethod(IO.Swagger.ViewModel.Constants.WidgetsToolbarMethods.IS_DIRECT_CONNECT_CARRIER, parameters, IO.Swagger.ViewModel.Constants.WidgetsToolbarMethods.IS_DIRECT_CONNECT_CARRIER_RESULT))
                {
                    return true;
                }
            }
           
            return false;
        }

        /// <summary>
        /// Invokes a void method in some core class, previously injected in plugin.
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="parameters">Method parameters. Null if there are not parameters</param>        
        /// <param name="resultKey">Result key that method return</param>   
        /// <returns>True if method has been executed, false otherwise</returns>
        private bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool result = false;

            Dictionary<string, object> invokeCommandResult = CoreHelper.Instance.InvokePluginCommand(method, parameters, null);

            // True only when the plugin returned a dictionary that contains the key and holds a
            // boxed true there. A non-bool value would fail the cast.
            if (invokeCommandResult != null && invokeCommandResult.ContainsKey(resultKey) && (bool)invokeCommandResult[resultKey])
            {
                result = true;
            }

            return result;
        }

        internal void AddCustomButtonToList(PnrSectionModel vm)
        {
            Span span = new Span();
            span = this.GetCloneUiControl(vm);

            // The copy is marked custom, so DeleteCustomButtons drops it on the next refresh. It
            // points back to this view model and gets a cloned span.
            PnrSectionModel b = new PnrSectionModel { PnrControlVisible = vm.PnrControlVisible, PnrControlLoaded = vm.PnrControlLoaded, PnrSpanControl = span, PnrButtonSubmit = vm.PnrButtonSubmit, CommandButtonId = vm.CommandButtonId, CommandButtonText = vm.CommandButtonText, CommandButtonTooltip = vm.CommandButtonTooltip, PnrActualWidth = vm.PnrActualWidth, PnrButtonStyle = vm.PnrButtonStyle, CurrentPnrVM = this, IsCustomButtom = true };

            PnrSectionModel lastitem = this.ListButtonsControls.LastOrDefault();

            if (lastitem != null)
            {
                // Custom buttons sort after the built-in positions, which go up to 33. A last
                // position of 33 gives 34, and 36 gives 37. With an empty list the position is
                // left at its default.
                b.Position = lastitem.Position >= 34 ? lastitem.Position + 1 : 34;
            }

            this.AddButtonAndOrderList(b);
        }

        private Span GetCloneUiControl(PnrSectionModel vm)
        {
            Span span = new Span();

            // Only InlineUIContainer children are copied, each as a new instance of the same type
            // built by its parameterless constructor. Only UserControls take over the original's
            // DataContext. Runs and other inlines are not copied.
            foreach (Inline item in vm.PnrSpanControl.Inlines)
            {
                if (item is InlineUIContainer)
                {
                    UIElement element = Activator.CreateInstance(((InlineUIContainer)item).Child.GetType()) as UIElement;

                    if (element != null)
                    {
                        object data = null;

                        if (((InlineUIContainer)item).Child is UserControl)
                        {
                            data = ((UserControl)((InlineUIContainer)item).Child).DataContext;
                            ((UserControl)element).DataContext = data;
                        }

                        if (element != null)
                        {
                            span.Inlines.Add(element);
                        }
                    }
                }
            }

            return span;
        }

        private Span CloneUIControl(Span element)
        {
            // Round-trips the span through XAML to get a separate copy. XamlWriter does not carry
            // event handlers across.
            string s = System.Windows.Markup.XamlWriter.Save(element);
            System.IO.StringReader stringReader = new System.IO.StringReader(s);
            System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(stringReader);
            Span newSpan =
                (Span)System.Windows.Markup.XamlReader.Load(xmlReader);
            return newSpan;
        }

        private bool IsDirectConnectCarrier(AirSegment airSegment)
        {
            string currentCarrier = airSegment.Carrier.Code;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add(IO.Swagger.ViewModel.Constants.PluginCore.CARRIER_CODE_PARAMETER, currentCarrier);
            // Unlike the list overload, the current connection is sent with the carrier code.
            parameters.Add(IO.Swagger.ViewModel.Constants.PluginCore.COMMON_CONNECTION, CurrentConnection);

            if (InvokeMethod(IO.Swagger.ViewModel.Constants.WidgetsToolbarMethods.IS_DIRECT_CONNECT_CARRIER, parameters, IO.Swagger.ViewModel.Constants.WidgetsToolbarMethods.IS_DIRECT_CONNECT_CARRIER_RESULT))
            {
                return true;
            }

            return false;
        }

        private bool FileAddressMustBeShownAccordingToDutyCode(Smartpoint.Common.Connection connection)
        {
            bool result = false;
            string dutyCode = "DH/PNR";

            // Every link from connection to duty code is null-checked. The result is true only for
            // an exact, case-sensitive match with the literal duty code.
            if (connection != null && connection.HostUserSettings != null && connection.HostUserSettings.CurrentSession != null && connection.HostUserSettings.CurrentSession.ActiveArea != null && connection.HostUserSettings.CurrentSession.ActiveArea.AgentDutyCode != null && connection.HostUserSettings.CurrentSession.ActiveArea.AgentDutyCode == dutyCode)
            {
                result = true;
            }

            return result;

        }
        #endregion
    }
}
