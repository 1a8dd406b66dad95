/*
 * Screens terminal entries before they are sent and blocks those that would touch active rail
 * segments or their protected data, returning an empty string and writing a warning into the
 * current terminal instead. A rail segment counts as active when it is a rail OtherSegment whose
 * description lacks "/CX", and the booking file is re-read from the booking file service by each
 * helper rather than passed along. The Elsavan path chains four checks in turn, while the Apollo
 * path applies only deletion and change rules. When a deletion of cancelled rail segments is
 * allowed, their notepad remarks are removed by sending a separate NP command from within the
 * check.
 */
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Extensions;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Helpers;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Properties;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Services
{
    /// <summary>
    /// Dependencies arrive through the constructor from the container, where Plugin registers this
    /// class as a single instance, so one checker serves every terminal entry.
    /// </summary>
    public class HostCommandCheckerService : IHostCommandChecker
    {
        private ITraveldataService travelDataService;

        private ISmartpointCoreService smartpointCoreService;

        private IBookingFileService bookingFileService;

        private IRemarksService remarksService;

        public HostCommandCheckerService(
            ITraveldataService travelDataService,
            ISmartpointCoreService smartpointCoreService,
            IBookingFileService bookingFileService,
            IRemarksService remarksService)
        {
            this.travelDataService = travelDataService;
            this.smartpointCoreService = smartpointCoreService;

            this.bookingFileService = bookingFileService;
            this.remarksService = remarksService;
        }

        /// <summary>
        /// Runs the Elsavan checks in a fixed order; each check receives the previous result, so
        /// once an entry is blanked later checks see an empty string and pass it through.
        /// </summary>
        public string CheckCommands_Elsavan(string terminalEntry, ElsavanFactory factory)
        {
            // Computed before the rail-segment gate below from a fresh read of the current booking
            // file; the false argument is passed as the isApollo flag.
            bool bookingHasActiveRailSegments = BookingHasActiveRailSegments(factory, false);

            BookingFile currentBookingFile = bookingFileService.RetrieveCurrentBookingFileInfo();
            // Without a booking file, or without any rail OtherSegment in it, the entry is
            // returned exactly as typed, not even upper-cased or trimmed.
            if (currentBookingFile != null && remarksService.GetRailSegments(currentBookingFile).OfType<OtherSegment>().Any())
            {
                // Later checks compare literally, such as Equals("XI") and StartsWith("X"), so
                // they rely on this normalization; for example " xi " becomes "XI".
                terminalEntry = terminalEntry.ToUpper().Trim();

                terminalEntry = CheckRailRemarksModificationCommands(terminalEntry, currentBookingFile, true);
                terminalEntry = CheckShowNotepadCommand(terminalEntry, currentBookingFile);
                terminalEntry = CheckSegmentDeletion(terminalEntry, factory, currentBookingFile, bookingHasActiveRailSegments);
                terminalEntry = CheckPassengerNamesModificationCommands(terminalEntry, currentBookingFile);
            }

            return terminalEntry;
        }

        /// <summary>
        /// Unlike the Elsavan path the entry is not normalized, so each comparison upper-cases it
        /// locally; there are no remark, notepad or name checks, and the rules run for any booking
        /// file, with or without rail segments.
        /// </summary>
        public string CheckCommands_Apollo(string terminalEntry, ElsavanFactory factory)
        {
            BookingFile currentBookingFile = bookingFileService.RetrieveCurrentBookingFileInfo();
            if (currentBookingFile != null)
            {
                List<Segment> currentRailSegments = remarksService.GetRailSegments(currentBookingFile);
                List<Segment> currentSegments = currentBookingFile.Segments.ToList();
                bool bookingHasActiveRailSegments = this.BookingHasActiveRailSegments(factory, false);
                bool bookingHasOnlyCancelledRailSegments = this.BookingHasOnlyCancelledRailSegments(currentSegments, false);
                string rulesWarnMessage = NonLocalizableResources.WARNING_MESSAGE_MODIFICATIONS_RAIL;
                if (RailHelper.Instance.IsTrainlineBooking(currentBookingFile))
                {
                    rulesWarnMessage = NonLocalizableResources.TRAINLINE_WARNING_MESSAGE_MODIFICATIONS_RAIL;
                }

                // XI deletes the whole itinerary: it is blocked while any active rail segment
                // exists; otherwise, when every segment is a cancelled rail segment, their
                // notepads are removed and the entry goes through.
                if (terminalEntry.ToUpper().Equals("XI"))
                {
                    if (bookingHasActiveRailSegments)
                    {
                        terminalEntry = string.Empty;
                        ShowWarningInTerminal(rulesWarnMessage);
                    }
                    else
                    {
                        if (bookingHasOnlyCancelledRailSegments)
                        {
                            this.RemoveNotepadsFromSegmentList(currentRailSegments.OfType<OtherSegment>().ToList(), currentBookingFile);
                        }
                    }
                }
                else
                {
                    // A segment deletion such as X2; a bare X fails the length test, falls to the
                    // C:/N: branch and passes through unchanged.
                    if (terminalEntry.ToUpper().StartsWith("X") && terminalEntry.Length > 1)
                    {
                        // With a null factory, as when the connection's factory is not an
                        // ElsavanFactory, segment deletions pass through unchecked.
                        if (factory != null)
                        {
                            List<Segment> affectedSegments = GetAffectedActiveRailSegments(factory, false, terminalEntry);

                            if (affectedSegments != null && affectedSegments.Count > 0)
                            {
                                terminalEntry = string.Empty;
                                ShowWarningInTerminal(rulesWarnMessage);
                            }
                            else
                            {
                                // All is true on an empty sequence, in which case railSegments is
                                // empty and RemoveNotepadsFromSegmentList does nothing.
                                if (currentRailSegments.SegmentsAffected(terminalEntry).OfType<OtherSegment>().All(x => x.IsRailSegment()))
                                {
                                    List<OtherSegment> railSegments =
                                        currentRailSegments
                                            .SegmentsAffected(terminalEntry)
                                            .OfType<OtherSegment>()
                                            .Where(x => x.IsRailSegment())
                                            .ToList();
                                    this.RemoveNotepadsFromSegmentList(railSegments, currentBookingFile);
                                }
                            }
                        }
                    }
                    else
                    {
                        // C: is matched in any case at the start, N: only as typed anywhere in the
                        // entry; the block applies only when the booking also has a non-blank
                        // record locator.
                        if (terminalEntry.ToUpper().StartsWith("C:") || terminalEntry.Contains("N:"))
                        {
                            if (bookingHasActiveRailSegments && !string.IsNullOrWhiteSpace(currentBookingFile.RecordLocator))
                            {
                                terminalEntry = string.Empty;
                                ShowWarningInTerminal(rulesWarnMessage);
                            }
                        }
                    }
                }
            }

            return terminalEntry;
        }

        private string CheckPassengerNamesModificationCommands(string terminalEntry, BookingFile bookingFile)
        {
            // Name changes are refused only for bookings IsTrainlineBooking accepts, and only when
            // every passenger number in the entry exists in the booking.
            if (RailHelper.Instance.IsTrainlineBooking(bookingFile) && this.IsNameDeletionOrModificationCommand(terminalEntry, bookingFile))
            {
                string warningMessage = NonLocalizableResources.TRAINLINE_WARNING_MESSAGE_NAME_MODIFICATION_NOT_ALLOWED;
                ShowWarningInTerminal(warningMessage);

                terminalEntry = string.Empty;
            }

            return terminalEntry;
        }

        private bool IsNameDeletionOrModificationCommand(string terminalEntry, BookingFile bookingFile)
        {
            bool isAffectedPaxIsInBookingFile = false;
            // Unanchored and case-insensitive, and the dot matches any character, so "N.P1-2@"
            // matches even with text before it; the digit class leaves out 0.
            const string RegularExpresionRuleForPaxNameDeletionOrModification = "N.P[1-9,-]+\\@.*";
            var deletionOrModificationPaxMatch =
                Regex.Match(
                    terminalEntry,
                    RegularExpresionRuleForPaxNameDeletionOrModification,
                    RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            if (deletionOrModificationPaxMatch.Success)
            {
                List<int> bfPassengerNumbers = new List<int>();
                // Strips the literal "N.P" before parsing, so "N.P1-2@" leaves "1-2@" for
                // GetNumbersFromExpression.
                List<int> affectedBFPax = ElsavanNumberService.GetNumbersFromExpression(terminalEntry.Replace("N.P", string.Empty));

                bookingFile.Passengers.ToList().ForEach(pax => { bfPassengerNumbers.Add(pax.PassengerNumber); });
                // Starts true only if at least one number was parsed, then turns false as soon as
                // one parsed number is not a passenger in the booking; an empty parse yields
                // false.
                isAffectedPaxIsInBookingFile = affectedBFPax.Count > 0;
                affectedBFPax.ForEach(bfPax => { isAffectedPaxIsInBookingFile = isAffectedPaxIsInBookingFile && bfPassengerNumbers.Contains(bfPax); });
            }

            return isAffectedPaxIsInBookingFile;
        }

        private string CheckSegmentDeletion(string terminalEntry, ElsavanFactory factory, BookingFile bookingFile, bool bookingHasActiveRailSegments)
        {
            List<Segment> railSegments = remarksService.GetRailSegments(bookingFile);
            List<Segment> currentSegments = bookingFile.Segments.ToList();
            bool bookingHasOnlyCancelledRailSegments = this.BookingHasOnlyCancelledRailSegments(currentSegments, false);
            string rulesWarnMessage = NonLocalizableResources.WARNING_MESSAGE_MODIFICATIONS_RAIL;
            if (RailHelper.Instance.IsTrainlineBooking(bookingFile))
            {
                rulesWarnMessage = NonLocalizableResources.TRAINLINE_WARNING_MESSAGE_MODIFICATIONS_RAIL;
            }

            // The caller has already upper-cased and trimmed the entry, so this exact comparison
            // catches XI in any case and with surrounding spaces.
            if (terminalEntry.Equals("XI"))
            {
                if (bookingHasActiveRailSegments)
                {
                    terminalEntry = string.Empty;
                    ShowWarningInTerminal(rulesWarnMessage);
                }
                else
                {
                    if (bookingHasOnlyCancelledRailSegments)
                    {
                        this.RemoveNotepadsFromSegmentList(railSegments.OfType<OtherSegment>().ToList(), bookingFile);
                    }
                }
            }
            else
            {
                if (terminalEntry.StartsWith("X") && terminalEntry.Length > 1 && factory != null)
                {
                    // Two lists are built: affectedSegments holds only active rail segments hit by
                    // the entry and decides the block, while affectedRailSegments comes from
                    // remarksService.GetRailSegments, which is not limited by the /CX test here,
                    // and decides which notepads go.
                    List<Segment> affectedSegments = GetAffectedActiveRailSegments(factory, false, terminalEntry);
                    List<OtherSegment> affectedRailSegments = railSegments
                            .SegmentsAffected(terminalEntry)
                            .OfType<OtherSegment>()
                            .Where(x => x.IsRailSegment())
                            .ToList();

                    // An entry that hits even one active rail segment is blanked; otherwise any
                    // affected rail segments lose their notepads and the entry is sent.
                    if (affectedSegments != null && affectedSegments.Count > 0)
                    {
                        terminalEntry = string.Empty;
                        ShowWarningInTerminal(rulesWarnMessage);
                    }
                    else if (affectedRailSegments.Any() && affectedRailSegments.All(x => x.IsRailSegment()))
                    {
                        this.RemoveNotepadsFromSegmentList(affectedRailSegments, bookingFile);
                    }
                }
            }

            return terminalEntry;
        }

        private string CheckShowNotepadCommand(string terminalEntry, BookingFile bookingFile)
        {
            string command = terminalEntry;
            // Matches the whole entry against the configured show-notepad command; the backslash
            // escapes its first character so it is taken literally.
            Regex showNotepadRegex = new Regex(@"^\" + NonLocalizableResources.COMMAND_SHOW_NOTEPAD_ELSAVAN + "$", RegexOptions.IgnoreCase);
            var showNotepadMatch = showNotepadRegex.Match(command);
            // The host command is replaced only for bookings with rail segments; the entry is
            // blanked even when no PNR view model is available, so nothing reaches the host.
            if (showNotepadMatch.Success && remarksService.GetRailSegments(bookingFile).Any())
            {
                var connection = smartpointCoreService.CurrentTEControl.Connection;
                var currentPnrViewModel = smartpointCoreService.CurrentPnrViewerControl.PnrDocument.DataContext as CurrentPnrScreenVM;
                if (currentPnrViewModel != null)
                {
                    this.AddNonHiddenRemarksToTerminalWindow(bookingFile, currentPnrViewModel);
                }

                terminalEntry = string.Empty;
            }

            return terminalEntry;
        }

        private string CheckRailRemarksModificationCommands(string terminalEntry, BookingFile bookingFile, bool isElsavan)
        {
            // Both conditions are needed: the entry must have the shape of a remark change and
            // must hit remarks protected by the booking's rail segments, judged with the prefixes
            // held in mandatoryAndMirRemarksStarts.
            if (IsRemarkDeletionOrModificationCommand(terminalEntry)
                && remarksService.GetRailSegments(bookingFile).OfType<OtherSegment>().ToList().AreRailRemarksAffected(bookingFile, terminalEntry, isElsavan, remarksService.mandatoryAndMirRemarksStarts))
            {
                string warningMessage = NonLocalizableResources.WARNING_MESSAGE_REMARKS_MODIFICATION_NOT_ALLOWED;
                if (RailHelper.Instance.IsTrainlineBooking(bookingFile))
                {
                    warningMessage = NonLocalizableResources.TRAINLINE_WARNING_MESSAGE_REMARKS_MODIFICATION_NOT_ALLOWED;
                }

                ShowWarningInTerminal(warningMessage);

                terminalEntry = string.Empty;
            }

            return terminalEntry;
        }

        private void ShowWarningInTerminal(string warningMessage)
        {
            smartpointCoreService.SetMessageInCurrentTerminal(warningMessage, addSOM: true);
        }

        private bool BookingHasActiveRailSegments(ElsavanFactory factory, bool isApollo)
        {
            List<Segment> railSegments = GetActiveRailSegments(factory, isApollo);
            // An empty result means no active rail segment; a null would also be treated as none.
            return railSegments != null && railSegments.Any();
        }

        private List<Segment> GetActiveRailSegments(ElsavanFactory factory, bool isApollo)
        {
            List<Segment> segments = new List<Segment>();
            var bookingFile = bookingFileService.RetrieveCurrentBookingFileInfo();
            if (bookingFile != null && bookingFile.Segments != null)
            {
                // Only rail OtherSegments of type Other whose description lacks "/CX" count as
                // active, so a segment marked with /CX is left free to delete.
                segments =
                    bookingFile.Segments
                        .OfType<OtherSegment>()
                        .Where(x => x.SegmentType == SegmentType.Other && x.IsRailSegment() && !x.Description.Contains("/CX"))
                        .ToList<Segment>();
            }

            return segments;
        }

        private bool IsRemarkDeletionOrModificationCommand(string terminalEntry)
        {
            bool isRemarkDeleteOrModifyCommand = false;

            List<string> validCommandStarts = new List<string>() { "NP.", "DI.", "RI.", "C:" };
            if (!string.IsNullOrWhiteSpace(terminalEntry))
            {
                // Only the first two characters are compared, ignoring case, as a prefix of each
                // command start, so "np.5@", "DI.2@", "RI.1@" and "C:3@" all qualify, the third
                // character is not tested, and entries of three characters or fewer never do.
                if (terminalEntry.Length > 3 && validCommandStarts.Any(x => x.StartsWith(terminalEntry.Substring(0, 2), StringComparison.InvariantCultureIgnoreCase)))
                {
                    // The @ marks a deletion or change; an entry without it is treated as not
                    // touching remarks.
                    if (terminalEntry.Contains("@"))
                    {
                        isRemarkDeleteOrModifyCommand = true;
                    }
                }
            }

            return isRemarkDeleteOrModifyCommand;
        }

        private void AddNonHiddenRemarksToTerminalWindow(BookingFile bookingFile, CurrentPnrScreenVM currentPnrViewModel)
        {
            if (bookingFile != null && currentPnrViewModel != null)
            {
                SmartParagraph paraghraph = new SmartParagraph();
                Span textSpam = new Span();
                // When the booking has no rail-specific remark the paragraph stays empty, so the
                // terminal is cleared and left blank.
                if (AnyRailSpecificRemark(bookingFile))
                {
                    remarksService.GetRemarks(textSpam, bookingFile);
                    paraghraph.Inlines.Add(textSpam);
                }

                // Clear comes before set so the terminal shows only the filtered remarks rather
                // than appending them.
                smartpointCoreService.ClearCurrentTEControl();
                smartpointCoreService.SetContentInCurrentTeControl(paraghraph);
            }
        }

        private bool AnyRailSpecificRemark(BookingFile currentBookingFile)
        {
            return remarksService.GetRailSpecificRemarks(currentBookingFile).Any();
        }

        private bool BookingHasOnlyCancelledRailSegments(List<Segment> segments, bool isApollo)
        {
            // True only when every segment is a rail OtherSegment whose description contains
            // "/CX"; any other segment makes it false, and an empty list makes it true.
            return segments.All(x => (!(x is OtherSegment) || !string.IsNullOrEmpty(((OtherSegment)x).Description)) && (x is OtherSegment && ((OtherSegment)x).IsRailSegment() && ((OtherSegment)x).Description.Contains("/CX")));
        }

        private void RemoveNotepadsFromSegmentList(List<OtherSegment> segments, BookingFile bookingFile)
        {
            if (segments != null && segments.Any())
            {
                CustomEntriesHelper customEntriesHelper = new CustomEntriesHelper();
                List<BookingFileRemark> notepads = new List<BookingFileRemark>();
                foreach (OtherSegment segment in segments)
                {
                    // The segment's remark key is passed to GetRemarksWithStartAndEnding to find
                    // that segment's notepad remarks.
                    string key = remarksService.GetRemarkKey(segment);

                    notepads.AddRange(
                        customEntriesHelper.GetRemarksWithStartAndEnding(bookingFile, key, CustomEntriesHelper.RemarkType.Notepad).ToList());
                }

                if (notepads.Any())
                {
                    // Numbers are sorted ascending before formatting; for remarks 7, 3 and 4 the
                    // list becomes 3, 4, 7 and is formatted into one NP deletion entry ending in
                    // @.
                    List<int> remarksNumbersToRemove = notepads.Select(x => x.Number).ToList();
                    remarksNumbersToRemove.Sort();

                    string remarksNumbersString = remarksNumbersToRemove.ToList().GetElsavanFormatFromListOfNumbers();
                    string command = string.Format("NP.{0}@", remarksNumbersString);
                    // Sent from within the pre-send check, while the entry that triggered it has
                    // not yet been returned.
                    CommandHelper.Instance.SendCommand(command, false, false, true, true);
                }
            }
        }

        private List<Segment> GetAffectedActiveRailSegments(ElsavanFactory factory, bool isApollo, string entry)
        {
            var bookingFile = bookingFileService.RetrieveCurrentBookingFileInfo();
            List<Segment> affectedSegments = this.GetActiveRailSegments(factory, isApollo);

            if (affectedSegments != null && affectedSegments.Any())
            {
                // An empty active list is returned as is; otherwise it is narrowed to the segments
                // the entry addresses.
                affectedSegments = affectedSegments.SegmentsAffected(entry);
            }

            return affectedSegments;
        }
    }
}
