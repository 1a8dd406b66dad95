/*
 * Fills a flow document with one booking file: a header, a postscript, passengers and segments,
 * then optional sections picked by the mode flags and the saved settings. The constructor stores
 * the plugin and the mode flags, casts the plugin to the viewer, and may copy saved settings into
 * the viewer's Show flags. LoadCurrentPNR is the entry point and needs BookingFileProperty to be
 * set first. The viewer's Show flags are shared state: settings turn them on, and
 * ChangeShowObligatoryValues turns off any flag whose section has no data. Per-section Loaded
 * flags stop a loader from filling its span twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using System.Windows.Documents;
using Fenvato.CrypticConverter;
using Fenvato.TravelData;
using Fenvato.DesktopHelper;
using Crypto = System.Security.Cryptography;
using Fenvato.Smartpoint.Plugins.PNRViewer.Properties;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class CurrentPNRScreen : FlowDocument
    {
        #region Fields

        /// <summary>
        /// A flag such as notepadRemarksLoaded is set on the first call of its loader, and later
        /// calls return at once, so the span's inlines are not added a second time.
        /// </summary>
        private bool phonesLoaded;
        private bool addressesLoaded;
        private bool formOfPaymentsLoaded;
        private bool ticketingLoaded;
        private bool filedFaresLoaded;
        private bool clientFilesLoaded;
        private bool reviewBookingsLoaded;
        private bool notepadRemarksLoaded;
        private bool invoiceRemarksLoaded;
        private bool itineraryRemarksLoaded;
        private bool vendorLocatorsLoaded;
        private bool vendorRemarksLoaded;
        private bool ssrsLoaded;
        private bool mileageMembershipsLoaded;
        private bool emailAddressesLoaded;
        private bool seatDataLoaded;
        private bool dividedBookingsLoaded;
        private bool globalInformationLoaded;
        private bool customCheckRulesLoaded;
        private bool corporateIdentificationLoaded;
        private Button CloseButton;
        private Span highlightedParagraph;
        private SmartParagraph para;

        #endregion

        #region Properties

        /// <summary>
        /// Must be assigned before LoadCurrentPNR, because the loaders read it and its collections
        /// without null checks.
        /// </summary>
        public BookingFile BookingFileProperty { get; internal set; }

        public string Day { get; private set; }

        public ExpansionSpan ActiveExpander { get; set; }

        public HostPlugin ParentPlugin { get; set; }

        public PNRViewer Viewer { get; set; }

        public bool ShowAll { get; set; }

        public bool StayView { get; set; }

        public bool LastAgentView { get; set; }

        public bool ShowButtonsTop { get; set; }

        #endregion

        #region SubFunctions

        public CurrentPNRScreen(HostPlugin plugin, bool showAll, bool stayView, bool lastAgentView)
        {
            InitializeComponent();
            
            this.ParentPlugin = plugin;
            this.ShowAll = showAll;
            this.StayView = stayView;
            this.LastAgentView = lastAgentView;

            // An explicit cast, so a plugin that is not a PNRViewer throws InvalidCastException
            // here, before any settings are applied.
            this.Viewer = (PNRViewer) this.ParentPlugin;

            // Saved settings are copied only in the default multi-section mode. In show-all,
            // stay-view or single-view mode, the viewer keeps the Show flags it already has.
            if (!this.ShowAll && !this.StayView && !Settings.Default.showSingleViewMode)
            {
                this.SetVariablesOptions();
            }

            // This gives the same result as assigning the setting directly. LoadButtonText below
            // runs only after ShowButtonsTop is settled.
            if (Settings.Default.showButtonsTop)
            {
                this.ShowButtonsTop = true;
            }
            else
            {
                this.ShowButtonsTop = false;
            }
            this.LoadButtonText();
        }

        internal void LoadCurrentPNR()
        {

            // With no record locator, the header paragraph is removed and the viewer's
            // LastPnrRecordLocator keeps its previous value.
            if (BookingFileProperty.RecordLocator != null)
            {
                this.FormatHeader();
                Viewer.LastPnrRecordLocator = BookingFileProperty.RecordLocator;
            }
            else
            {
                this.Blocks.Remove(HeaderParagraph);
            }
            this.LoadPostscriptMessages();
            this.LoadPassengers();
            this.LoadSegments();
            // Runs before the mode branch, so in every mode, sections with no data are hidden.
            this.ChangeShowObligatoryValues();

            // Show-all and stay-view both call LoadDataByHost before UpdateSection. The default
            // branch does not, and the single-view setting chooses UpdateOneAtTimeSection instead
            // of UpdateSection.
            if (this.ShowAll)
            {
                this.LoadDataByHost();
                this.ChangeShowValues();
                this.UpdateSection();
            }
            else if (!this.StayView)
            {
                if (Settings.Default.showSingleViewMode)
                {
                    this.UpdateOneAtTimeSection();
                }
                else
                {
                    this.UpdateSection();
                }
            }
            else
            {
                this.LoadDataByHost();
                this.UpdateSection();
            }
            this.ShowButtons();
        }

        private void LoadPostscriptMessages()
        {
            // A postscript is added as one Run. If it is null or empty, the whole paragraph leaves
            // Blocks, so no empty heading is shown.
            if (!string.IsNullOrEmpty(this.BookingFileProperty.PostScript))
            {
                this.spnPostScript.Inlines.Add(new Run(this.BookingFileProperty.PostScript));
            }
            else
            {
                this.Blocks.Remove(this.PostScriptParagraph);
            }
        }

        // Remarks
        internal void LoadNotePadRemark(List<BookingFileRemark> Remarks)
        {
            if (this.notepadRemarksLoaded == true)
            {
                return;
            }

            this.notepadRemarksLoaded = true;

            // For an empty list the loop does nothing and the span stays empty.
            foreach (var item in Remarks)
            {
                var notepad = new PNRNotePadLine(this, item);
                this.spnNotepadRemarks.Inlines.Add(notepad);
                // No break is added after any remark that equals the last one. For three distinct
                // remarks, the result is remark, break, remark, break, remark, with no trailing
                // break.
                if (!item.Equals(Remarks.Last()))
                {
                    this.spnNotepadRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        internal void LoadInvoiceRemark()
        {
            if (this.invoiceRemarksLoaded == true)
            {
                return;
            }

            this.invoiceRemarksLoaded = true;

            // Same pattern as the notepad loader, but it reads InvoiceRemarks straight from the
            // booking file instead of taking a list.
            foreach (var item in this.BookingFileProperty.InvoiceRemarks)
            {
                var invoice = new PNRInvoiceRemarkLine(this, item);
                this.spnInvoiceRemarks.Inlines.Add(invoice);
                if (!item.Equals(this.BookingFileProperty.InvoiceRemarks.Last()))
                {
                    this.spnInvoiceRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        internal void LoadItineraryRemark()
        {
            if (this.itineraryRemarksLoaded == true)
            {
                return;
            }

            this.itineraryRemarksLoaded = true;
            
            // If there are no itinerary remarks at all, neither span gets content or placeholder
            // text. Placeholders appear only when the other group is non-empty.
            if (this.BookingFileProperty.ItineraryRemarks.Count != 0)
            {
                var itineraryRemarks = this.BookingFileProperty.ItineraryRemarks.ToList();
                // A SegmentNumber of zero marks a remark as unassociated. Any other value ties the
                // remark to that segment.
                var associatedRemarks = itineraryRemarks.Where(a => a.SegmentNumber != 0);
                var unAssociatedRemarks = itineraryRemarks.Where(a => a.SegmentNumber == 0);
                if (associatedRemarks.Count() == 0)
                {
                    this.spnAssociatedItinerary.Inlines.Add("NO ASSOCIATED REMARKS EXIST");
                    this.spnAssociatedItinerary.Inlines.Add(new LineBreak());
                }
                else
                {
                    // Sorting puts equal segment numbers next to each other, so each pass of the
                    // loop below handles one whole group.
                    var segmentInformation = associatedRemarks.OrderBy(b => b.SegmentNumber).ToList();
                    int? firstSegmentNumber = 0;
                    firstSegmentNumber = segmentInformation[0].SegmentNumber;
                    for (int i = 0; i < segmentInformation.Count; i++)
                    {
                        // Because of the skip at the end of the loop, i always lands on the first
                        // remark of a new group here, and this picks up that group's number.
                        if (firstSegmentNumber != segmentInformation[i].SegmentNumber)
                        {
                            firstSegmentNumber = segmentInformation[i].SegmentNumber;
                        }
                        // Within one segment, remarks are listed in Category order.
                        var filteredSegments = segmentInformation.Where(a => a.SegmentNumber == firstSegmentNumber).OrderBy(order => order.Category);
                        // Single() throws if no segment, or more than one, has this SegmentNumber.
                        // Every associated remark must therefore point at exactly one existing
                        // segment.
                        var rightSegment = this.BookingFileProperty.Segments.Where(a => a.SegmentNumber == firstSegmentNumber).Single();
                        var segmentLine = new PRNSegmenRemarkLine(rightSegment);
                        // formatValues is called before the segment line is added, so it appears
                        // above its remarks already formatted.
                        segmentLine.formatValues();
                        this.spnAssociatedItinerary.Inlines.Add(segmentLine);

                        foreach (var item in filteredSegments)
                        {
                            // Here goes impirmation for associated itinerary remarks
                            var fileRemark = new PNRItineraryRemarkLine(this, item);
                            spnAssociatedItinerary.Inlines.Add(fileRemark);

                            // Adding line breaks
                            this.spnAssociatedItinerary.Inlines.Add(new LineBreak());
                        }
                        // Skips the rest of the current group. Example: sorted numbers 1, 1, 2. At
                        // i=0, group 1 has two remarks, so i becomes 1. The loop's increment then
                        // makes it 2, which is group 2.
                        i = i + (filteredSegments.Count() - 1);
                    }
                }
                var unAssociatedRemarkWithText = unAssociatedRemarks.ToList();
                // Only the placeholder is written when the group is empty, because the foreach
                // below then adds nothing.
                if (unAssociatedRemarkWithText.Count == 0)
                {
                    this.spnUnAssociatedItinerary.Inlines.Add("NO UNASSOCIATED REMARKS EXIST");
                    this.spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                }
                foreach (var item in unAssociatedRemarks)
                {
                    // Here goes impirmation for Unassociated itinerary remarks
                    var fileRemark = new PNRItineraryRemarkLine(this, item);
                    spnUnAssociatedItinerary.Inlines.Add(fileRemark);

                    // Adding line breaks
                    this.spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// The saved settings only set starting values. ChangeShowObligatoryValues can still turn
        /// any of these off for an empty booking.
        /// </summary>
        internal void SetVariablesOptions()
        {
            this.Viewer.ShowAddressData = Settings.Default.showAddress;
            this.Viewer.ShowFormOfPayments = Settings.Default.showFormOfPayments;
            this.Viewer.ShowInvoiceRemarks = Settings.Default.showInvoice;
            this.Viewer.ShowNotepadRemarks = Settings.Default.showNotepads;
            this.Viewer.ShowPhone = Settings.Default.showPhone;
            this.Viewer.ShowReviewBookingItem = Settings.Default.showReview;
            this.Viewer.ShowTicket = Settings.Default.showTicketing;
            this.Viewer.ShowFiledFare = Settings.Default.showFiledFares;
            this.ShowButtonsTop = Settings.Default.showButtonsTop;
        }

        /// <summary>
        /// Turns Show flags off and never turns them on. A flag disabled by the settings therefore
        /// stays off even when the booking has data for that section.
        /// </summary>
        internal void ChangeShowObligatoryValues()
        {
            if (this.BookingFileProperty.PhoneNumbers.Count == 0)
            {
                this.Viewer.ShowPhone = false;
            }
            // The address section is hidden only when both the customer address and the delivery
            // address are null. Either one alone keeps it visible.
            if (this.BookingFileProperty.CustomerAddress == null && this.BookingFileProperty.DeliveryAddress == null)
            {
                this.Viewer.ShowAddressData = false;
            }
            if (this.BookingFileProperty.FormOfPayment == null)
            {
                this.Viewer.ShowFormOfPayments = false;
            }
            if (this.BookingFileProperty.InvoiceRemarks.Count == 0)
            {
                this.Viewer.ShowInvoiceRemarks = false;
            }
            if (this.BookingFileProperty.Remarks.Count == 0)
            {
                this.Viewer.ShowNotepadRemarks = false;
            }
            if (this.BookingFileProperty.Reminders.Count == 0)
            {
                this.Viewer.ShowReviewBookingItem = false;
            }
            // TicketIssue is read without a null check. An issuance type of Unknown is treated as
            // no ticketing data.
            if (this.BookingFileProperty.TicketIssue.IssuanceType == TicketIssuance.Unknown)
            {
                this.Viewer.ShowTicket = false;
            }
            if (this.BookingFileProperty.FiledFares.Count == 0)
            {
                this.Viewer.ShowFiledFare = false;
            }
        }

        #endregion
    }
}
