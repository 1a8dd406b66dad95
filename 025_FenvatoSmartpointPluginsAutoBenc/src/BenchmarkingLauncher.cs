/*
 * Tracks the filed fares of each work area on each host connection and reacts when fares are filed
 * or dropped. For every new filed fare with no manual fare it marks fare modifiers and, unless
 * skipping was asked for, shows an alternative fare list. Terminal-entry, terminal-response,
 * booking-change, user-emulation and XML-response events all feed one static snapshot,
 * CurrentFares. ProcessFxFqEntries compares the booking file with that snapshot and then brings
 * the snapshot up to date. Before an entry is sent, custom entries are handled, and remarks tied
 * to fares that an XT or FX entry will drop are deleted. The static flags isRebooking and
 * isBenchmarking stop the comparison from running while rebooking or from re-entering itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Interfaces;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Object = System.Object;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking
{
    /// <summary>
    /// Nearly all state is static, so every instance and every work area shares it; the string keys
    /// from GetCurrentWorkAreaKey keep each work area's data apart.
    /// </summary>
    public class BenchmarkingLauncher
    {
        /// <summary>
        /// Matches entries that start with "!" followed by zero or more FQ, FQBB, T:$B or $B
        /// groups. Because that group may repeat zero times, any entry starting with "!" matches,
        /// for example "!FQ" and "!$B", while "FQ" does not.
        /// </summary>
        private const string SkipAutoBenchmarkingRegExpres =
            @"^!(FQ(?:BB)?|T:\$B|\$B)*";

        /// <summary>
        /// The filed fares last seen for each "workArea@connectionGuid" key. ProcessFxFqEntries
        /// compares the booking file against this list, so an empty list makes every filed fare
        /// count as new, and a missing key stops the comparison.
        /// </summary>
        private static readonly Dictionary<string, List<AirFiledFareQuote>> CurrentFares =
            new Dictionary<string, List<AirFiledFareQuote>>();

        /// <summary>
        /// The record locator last seen for each work-area key. When it changes, a different
        /// booking is loaded and the fare snapshot for that key is replaced.
        /// </summary>
        private static readonly Dictionary<string, string> RecordLocators = new Dictionary<string, string>();

        private static IBookingFileService bookingFileService;
        /// <summary>
        /// Only the exact form "#RBMFF" plus one digit matches, so fares 1 to 9 can be picked this
        /// way; "#RBMFF12" does not match.
        /// </summary>
        private static readonly Regex manualTriggerRegex = new Regex(@"^#RBMFF(?<FARENUMBER>\d)$", RegexOptions.Compiled);
        /// <summary>
        /// Anchored to "XT" plus exactly one digit, for example "XT3". OnReceiveResponseInTe uses a
        /// local regex of the same name that hides this field.
        /// </summary>
        private static readonly Regex xtRegex = new Regex(@"^XT(?<FARENUMBER>\d)$", RegexOptions.Compiled);
        private readonly ISmartpointCoreService smartpointCoreService;
        private readonly IPnrAssistCoreService pnrAssistCoreService;

        private bool isWorkAreaChanging;

        private static IRemarksManager remarksManager;
        /// <summary>
        /// Set by a "!" prefix or by #BMOFF. ProcessFxFqEntries reads it for a new fare and then
        /// clears it, so it suppresses the fare list for one fare only. It is also cleared when
        /// Smartpoint becomes ready.
        /// </summary>
        private static bool SkipAutoBenchmarking { get; set; }
        private ITraveldataService traveldataService;
        private string lastCommand;

        /// <summary>
        /// While this is true, ProcessFxFqEntries returns at once. Setting it back to false runs
        /// the comparison that was held back.
        /// </summary>
        private static bool isRebooking;
        /// <summary>
        /// Set for the length of ProcessFxFqEntries. It blocks nested or queued runs, and it stops
        /// the pre-send step from invalidating option controls while a run is under way.
        /// </summary>
        private static bool isBenchmarking;
        private static bool isBenchmarkingEnabled = true;
        private static ITenantService tenantService;
        /// <summary>
        /// Refreshed from the PNR assist service when Smartpoint is ready and when a user is
        /// emulated. Until then, pre-send handling is off and IsBenchmarkingEnabled reports false.
        /// </summary>
        private static bool isAuthorizedPNRAssit = false;

        public static bool IsBenchmarkingEnabled
        {
            get
            {
                if (!isAuthorizedPNRAssit)
                    return false;

                return isBenchmarkingEnabled;
            }
        }

        public static bool IsRebooking
        {
            get { return isRebooking; }
            // Acts only on a real change. The change from true to false runs the comparison on the
            // current booking file, so fares filed during rebooking are processed afterwards;
            // false to false does nothing.
            set
            {
                if (isRebooking != value)
                {
                    isRebooking = value;
                    if (!value)
                    {
                        ProcessFxFqEntries(bookingFileService.CurrentBookingFile);
                    }
                }
            }
        }

        /// <summary>
        /// The services are stored in static fields, so the last instance built supplies them to
        /// the static members. bookingFileService is assigned before anything can set IsRebooking,
        /// which reads it.
        /// </summary>
        public BenchmarkingLauncher(
            ITraveldataService traveldataService,
            ISmartpointCoreService smartpointCoreService,
            IBookingFileService bookingFileService,
            IRemarksManager remarksManager,
            ITenantService tenantService,
            IPnrAssistCoreService pnrAssistCoreService)
        {
            BenchmarkingLauncher.bookingFileService = bookingFileService;
            BenchmarkingLauncher.remarksManager = remarksManager;
            SubscribeToTravelData(traveldataService);
            BenchmarkingLauncher.tenantService = tenantService;

            this.smartpointCoreService = smartpointCoreService;
            this.smartpointCoreService.OnReceiveResponseInTE += OnReceiveResponseInTe;
            this.smartpointCoreService.OnWorkareaChanging += (sender, args) => isWorkAreaChanging = true;
            this.smartpointCoreService.OnWorkareaChanged += OnWorkareaChanged;
            this.smartpointCoreService.OnTerminalPreSend += OnTerminalPreSend;
            this.smartpointCoreService.OnSmartpointReady += OnSmartpointReady;
            this.smartpointCoreService.OnUserEmulated += SmartpointCoreServiceOnOnUserEmulated;

            BenchmarkingLauncher.bookingFileService.OnBookingFileChangedEvent += BookingFileServiceOnOnBookingFileChangedEvent;
            this.pnrAssistCoreService = pnrAssistCoreService;
        }

        private void SubscribeToTravelData(ITraveldataService service)
        {
            traveldataService = service;
            traveldataService.ReceivedXmlResponse += factory_ReceivedXmlResponse;
            traveldataService.SendingXmlRequest += FactoryOnSendingXmlRequest;
        }

        /// <summary>
        /// Replaces the snapshot for the current key with the booking's present filed fares. After
        /// an emulated login, fares that already exist are then not taken as new.
        /// </summary>
        private void SmartpointCoreServiceOnOnUserEmulated(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            isAuthorizedPNRAssit = pnrAssistCoreService.IsAuthorizedPNRAssit;
            if (bookingFileService.CurrentBookingFile == null)
                return;
            var CurrentWorkAreaKey = GetCurrentWorkAreaKey(
                smartpointCoreService.CurrentWorkArea,
                smartpointCoreService.CurrentConnection.Guid.ToString());
            if (!CurrentFares.ContainsKey(CurrentWorkAreaKey))
            {
                CurrentFares.Add(CurrentWorkAreaKey, bookingFileService.CurrentBookingFile.FiledFares.ToList());

            }
            else
            {
                CurrentFares[CurrentWorkAreaKey] = bookingFileService.CurrentBookingFile.FiledFares.ToList();
            }
        }
        /// <summary>
        /// For example, work area "A" on a connection whose Guid is G gives "A@G". The same key is
        /// built in every handler, so all of them share one snapshot per work area and connection.
        /// </summary>
        private static string GetCurrentWorkAreaKey(string area, string connectionId)
        {
            return area + "@" + connectionId;
        }

        /// <summary>
        /// The first time a key is seen, its locator is recorded and the snapshot is left alone,
        /// because the comparison that follows is then equal. A later booking with a different
        /// locator resets the snapshot to that booking's filed fares.
        /// </summary>
        private void BookingFileServiceOnOnBookingFileChangedEvent(object sender, BookingChangedEventArgs bookingChangedEventArgs)
        {
            if (bookingChangedEventArgs.NewBookingFile == null)
            {
                return;
            }
            var bookingFile = bookingChangedEventArgs.NewBookingFile;
            var CurrentWorkAreaKey = GetCurrentWorkAreaKey(
                 smartpointCoreService.CurrentWorkArea,
                 smartpointCoreService.CurrentConnection.Guid.ToString());

            if (!RecordLocators.ContainsKey(CurrentWorkAreaKey))
            {
                RecordLocators.Add(CurrentWorkAreaKey, bookingFile.RecordLocator.EmptyIfNull());
            }
            if (!RecordLocators[CurrentWorkAreaKey].Equals(bookingFile.RecordLocator.EmptyIfNull()))
            {
                RecordLocators[CurrentWorkAreaKey] = bookingFile.RecordLocator.EmptyIfNull();

                if (!CurrentFares.ContainsKey(CurrentWorkAreaKey))
                {
                    CurrentFares.Add(CurrentWorkAreaKey, bookingFileService.CurrentBookingFile.FiledFares.ToList());

                }
                else
                {
                    CurrentFares[CurrentWorkAreaKey] = bookingFileService.CurrentBookingFile.FiledFares.ToList();
                }
            }
        }

        /// <summary>
        /// Registers the menu callback with the document options plugin command, seeds a snapshot
        /// if no key matches (the match ignores case), clears the skip flag and refreshes
        /// authorization.
        /// </summary>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            var parameters = new Dictionary<string, Object>
                {{"CallBackFunction", new Func<ShoppingOptionViewModelBase, List<MenuItem>>(OnMenuItemRequested)}};

            smartpointCoreService.InvokePluginCommand("DocumentOptionsMenuItem", parameters, null);

            if (bookingFileService.CurrentBookingFile == null)
                return;

            string workArea = GetCurrentWorkAreaKey(smartpointCoreService.CurrentWorkArea,
                smartpointCoreService.CurrentConnection.Guid.ToString());
            if (!CurrentFares.Any(x => x.Key.Equals(workArea, 
                StringComparison.InvariantCultureIgnoreCase)))
            {
                CurrentFares.Add(workArea,
                    bookingFileService.CurrentBookingFile.FiledFares.ToList());
            }
            SkipAutoBenchmarking = false;
            isAuthorizedPNRAssit = pnrAssistCoreService.IsAuthorizedPNRAssit;
        }

        /// <summary>
        /// Some entries clear the snapshot of the connection that answered: on Apollo, "I" entered
        /// twice in a row, "IR", or any entry starting with XT; on other hosts, "I" or "IR". After
        /// the clear, the next comparison treats every filed fare in the booking as new.
        /// </summary>
        private void OnReceiveResponseInTe(object sender, CoreHelperEventArgs e)
        {
            var teControl = sender as TEControl;
            if (teControl == null || teControl.LastEntry == null)
                return;

            if ((GeneralHelper.IsApolloCurrentConnection
                 && ((teControl.LastEntry == "I" && lastCommand == "I")
                     || teControl.LastEntry == "IR"))
                || (!GeneralHelper.IsApolloCurrentConnection
                    && (teControl.LastEntry == "I" || teControl.LastEntry == "IR"))
                ||
                (GeneralHelper.IsApolloCurrentConnection && teControl.LastEntry.StartsWith("XT")
                 ))
            {
                string workArea =
                    GetCurrentWorkAreaKey(
                        teControl.Connection.HostUserSettings.CurrentWorkArea,
                        teControl.Connection.Guid.ToString());

                if (CurrentFares.ContainsKey(workArea))
                {
                    CurrentFares[workArea].Clear();
                }
            }

            // Stored only after the check above, so the Apollo "I" rule compares the current entry
            // with the one before it.
            lastCommand = teControl.LastEntry;
            var isFileFareCommand = IsFileFareCommand(lastCommand);
            // Apollo entries without XT and Elsavan entries without FXALL or FXn re-run the fare
            // comparison. It is queued on the dispatcher so it runs after this response has been
            // handled, using a freshly retrieved booking file.
            if (isFileFareCommand)
            {
                // Neither regex is anchored. fxAllRegex finds "FXALL" or FX plus a digit from 1 to
                // 9 anywhere in the entry. The local xtRegex matches any "XT", for example "FQ" on
                // Apollo has no XT, so the comparison is queued, while "XT2" on Apollo is not
                // queued, and "FX2" on Elsavan is not queued.
                Regex fxAllRegex = new Regex("FXALL|FX[1-9]", RegexOptions.IgnoreCase);
                Regex xtRegex = new Regex("XT|XT[1-9]", RegexOptions.IgnoreCase);
                var fxOneMatch = fxAllRegex.Match(lastCommand);
                var xmatch = xtRegex.Match(lastCommand);

                if ((!xmatch.Success &&
                     UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds
                         .Equals(Gds.Apollo)) ||

                    (!fxOneMatch.Success &&
                     UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds
                         .Equals(Gds.Elsavan)))
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                        () => ProcessFxFqEntries(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.
                            RetrieveCurrentBookingFile())), DispatcherPriority.Normal, null);
                }
            }

            // The refile option is offered only when the booking did not come from a queue (a null
            // booking counts as not from a queue), the entry is not a file-fare command, and the
            // helper reads the entry as a filed-fare display and returns its number.
            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            var bkFile = PnrHelper.Instance.GetCurrentBookingFile(connection);
            int fareNumber;
            if (!(bkFile?.IsFromQueue ?? false)
                && !isFileFareCommand
                && RefileFareHelper.IsFiledFareDisplayCommand(lastCommand, out fareNumber))
            {
                RefileFareHelper.AppendRefileFareOption(fareNumber);
            }
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs terminalEventArgs)
        {
            if (isAuthorizedPNRAssit)
            {
                var terminalEntry = terminalEventArgs.TerminalEntry;
                // The leading "!" is removed, so "!FQ" is sent to the host as "FQ", and the flag
                // skips the fare list for the next new fare. Later checks use the shortened entry.
                if (CheckIsSkipAutoBenchmarking(terminalEntry))
                {
                    terminalEventArgs.TerminalEntry = terminalEntry.Remove(0, 1);
                    terminalEntry = terminalEventArgs.TerminalEntry;
                    SkipAutoBenchmarking = true;
                }
                // Invalidates the option controls registered for the current terminal. This is
                // skipped while a comparison runs, so controls that the run is adding are not
                // affected.
                if (!isBenchmarking)
                {
                    foreach (var itm in BenchmarkingFareHelper.OptionsControl)
                    {
                        itm.Value
                            .Where(r => r.ParentControl.Equals(UIHelper.Instance.CurrentTEControl))
                            .ToList().ForEach(x =>
                            {
                                x.Invalidate();
                            });
                    }
                }

                // Records the last FQBB entry but not FQBBK entries, for the refile helper.
                if (terminalEntry.StartsWith("FQBB") && !terminalEntry.StartsWith("FQBBK"))
                {
                    RefileFareHelper.LastFqbbEntry = terminalEntry;
                }

                GeneralHelper.PopulateAccountCode(terminalEntry);

                var manualTriggerMatch = manualTriggerRegex.Match(terminalEntry);

                // The entry is swallowed and the terminal cleared, and the fare is then looked up
                // by number. SingleOrDefault throws if two filed fares share that number, and
                // gives null when there is no booking or no match.
                if (manualTriggerMatch.Success)
                {
                    terminalEventArgs.Handled = true;
                    terminalEventArgs.TerminalEntry = string.Empty;
                    smartpointCoreService.ClearCurrentTEControl();

                    var fareNumber = int.Parse(manualTriggerMatch.Groups["FARENUMBER"].Value);
                    var selectedFare =
                        bookingFileService.CurrentBookingFile?.FiledFares.SingleOrDefault(
                            f => f.Number == fareNumber);

                    if (selectedFare != null)
                    {
                        // The fare list is shown only when the fare has segments, none of them
                        // null, and the first segment is not of the Due type. Each failed check
                        // sends its own message.
                        if (selectedFare.Segments.Any())
                        {
                            if (selectedFare.Segments.All(s => s != null))
                            {
                                if (!selectedFare.Segments[0].SegmentType.Equals(SegmentType.Due))
                                {
                                    // The busy indicator is hidden only after the old remarks are
                                    // deleted, the fare key is set and the list is shown.
                                    CommonHelper.Instance.ShowBusy(Resources.Processing_fares);
                                    remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile,
                                        new List<AirFiledFareQuote> {selectedFare});
                                    BenchmarkingFareHelper.FareId =
                                        new CustomEntriesHelper().GetFareKey(selectedFare);
                                    BenchmarkingFareHelper.ShowAlternativeFareListFromTerminalEntry(selectedFare);
                                    CommonHelper.Instance.HideBusy();
                                }
                                else
                                {
                                    smartpointCoreService.ShowMessageBox("Fare with invalid segment (Due or Paid segment).", MessageBoxButton.OK);
                                }
                            }
                            else
                            {
                                smartpointCoreService.SetMessageInCurrentTerminal(
                                    Resources.FARE_WITH_INVALID_SEGMENTS);
                            }
                        }
                        else
                        {
                            smartpointCoreService.SetMessageInCurrentTerminal(
                                Resources.FARE_WITH_INVALID_SEGMENTS);
                        }
                    }
                    else
                    {
                        smartpointCoreService.SetMessageInCurrentTerminal(
                            Resources.FARE_NUMBER_NOT_FOUND_IN_THE_PNR);
                    }
                }

                // Turns off the fare list for the next new fare and keeps the entry from reaching
                // the host.
                if (terminalEntry.Equals("#BMOFF"))
                {
                    SkipAutoBenchmarking = true;
                    smartpointCoreService.SetMessageInCurrentTerminal(Resources.AutobenchmarkingDisabledMessage);
                    terminalEventArgs.Handled = true;
                    terminalEventArgs.TerminalEntry = string.Empty;
                }
                // "XTn" deletes remarks only for fare n, and only when it passes the same segment
                // checks as the manual trigger. A plain "XT" deletes remarks for every filed fare.
                // "XT12" matches neither form, so nothing is deleted.
                if (terminalEntry.StartsWith("XT"))
                {
                    var xtRegexMatch = xtRegex.Match(terminalEntry);
                    if (xtRegexMatch.Success)
                    {
                        var fareNumber = int.Parse(xtRegexMatch.Groups["FARENUMBER"].Value);
                        var selectedFare =
                              bookingFileService.CurrentBookingFile.FiledFares.SingleOrDefault(
                                  f => f.Number == fareNumber);
                        if (selectedFare != null)
                        {
                            if (selectedFare.Segments.Any())
                            {
                                if (selectedFare.Segments.All(s => s != null))
                                {
                                    if (!selectedFare.Segments[0].SegmentType.Equals(SegmentType.Due))
                                    {
                                        remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile,
                                            new List<AirFiledFareQuote> { selectedFare });
                                    }
                                }

                            }
                        }
                    }
                    else if (terminalEntry.Equals("XT"))
                    {
                        remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile,
                             bookingFileService.CurrentBookingFile.FiledFares.ToList());
                    }

                }
                // "FXALL" deletes remarks for all filed fares and returns, because this is the
                // last step of the handler.
                if (terminalEntry.StartsWith("FX"))
                {
                    if (terminalEntry == "FXALL")
                    {
                        remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile, bookingFileService.CurrentBookingFile.FiledFares.ToList());
                        return;
                    }

                    // A range such as "FX2-4" gives secondPart "2" (from index 2 up to the dash)
                    // and firstPart "4". Fares 2, 3 and 4 are then handled at list indexes 1 to 3,
                    // but only when at least 4 fares are filed. A zero at either end skips the
                    // whole range.
                    if (Regex.IsMatch(terminalEntry, @"[F][X]\d{1,2}-\d{1,2}"))
                    {
                        int from;
                        int until;
                        var secondPart = terminalEntry.Substring(2, terminalEntry.IndexOf("-") - 2);
                        var firstPart = terminalEntry.Substring(terminalEntry.IndexOf("-") + 1);


                        if (int.TryParse(secondPart, out from) && int.TryParse(firstPart, out until))
                        {
                            if (from != 0 && until != 0)
                            {
                                for (int i = from; i <= until; i++)
                                {
                                    if (bookingFileService.CurrentBookingFile.FiledFares.Count >= until)
                                    {
                                        remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile,
                                        new List<AirFiledFareQuote>
                                        {bookingFileService.CurrentBookingFile.FiledFares[i - 1]});
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // "FX3" gives fareIndex 3 and deletes remarks for FiledFares[2] if at
                        // least 3 fares exist. "FX0" and entries that are not numbers after FX are
                        // ignored.
                        int fareIndex;

                        if (int.TryParse(terminalEntry.Substring(2), out fareIndex))
                        {
                            if (fareIndex != 0)
                            {
                                if (bookingFileService.CurrentBookingFile.FiledFares.Count >= fareIndex)
                                {
                                    remarksManager.DeleteRelatedRemarks(bookingFileService.CurrentBookingFile,
                                        new List<AirFiledFareQuote>
                                        { bookingFileService.CurrentBookingFile.FiledFares[fareIndex - 1] });
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool CheckIsSkipAutoBenchmarking(string terminalEntry)
        {
            var match = Regex.Match(terminalEntry, SkipAutoBenchmarkingRegExpres, RegexOptions.IgnoreCase);
            return match.Success;
        }
        /// <summary>
        /// The pattern is anchored at the start, so entries such as "FQBB", "XT2", "FX1" or "!FQ"
        /// count, while "I" does not.
        /// </summary>
        private bool IsFileFareCommand(string lastEntry)
        {
            const string regEx = @"^(#RS|FQ|FQBBK|T:\$B|XT|FX|!FQ|!FQBB|!FQBBK)";
            return Regex.IsMatch(lastEntry, regEx);
        }

        /// <summary>
        /// Clears the changing flag. It then seeds a snapshot for the new work area, taken from the
        /// current terminal's connection, when none exists and a booking is loaded, so the first
        /// comparison there has a baseline.
        /// </summary>
        private void OnWorkareaChanged(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            isWorkAreaChanging = false;
            var CurrentWorkAreaKey = GetCurrentWorkAreaKey(
                 UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea,
                 UIHelper.Instance.CurrentTEControl.Connection.Guid.ToString());
            if (!CurrentFares.ContainsKey(CurrentWorkAreaKey) && bookingFileService.CurrentBookingFile != null)
            {
                CurrentFares.Add(CurrentWorkAreaKey, bookingFileService.CurrentBookingFile.FiledFares.ToList());
            }
        }

        /// <summary>
        /// Called back through the document options command; it adds no menu items.
        /// </summary>
        private List<MenuItem> OnMenuItemRequested(ShoppingOptionViewModelBase shoppingOption)
        {
            return new List<MenuItem>();
        }

        /// <summary>
        /// Removes the registration from its key's list in OptionsControl. The Contains check turns
        /// a repeat call into a no-op. The handler is unhooked before Invalidate is called, so if
        /// Invalidate raises RegistrationInvalidated again, this handler does not run a second
        /// time.
        /// </summary>
        private void OnRegistrationInvalidated(object sender, EventArgs e)
        {
            if (sender != null && BenchmarkingFareHelper.OptionsControl != null)
            {
                var registration = sender as ShoppingOptionRegistration;
                Dictionary<int, List<ShoppingOptionRegistration>> oc = BenchmarkingFareHelper.OptionsControl;
                if (registration != null)
                {
                    var key = registration.Key;
                    if (oc.ContainsKey(key))
                    {
                        var items = oc[key];
                        if (items.Contains(registration))
                        {
                            items.Remove(registration);
                            registration.RegistrationInvalidated -= OnRegistrationInvalidated;
                            registration.Invalidate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only when FareFiledOKInd is "Y", in any case. The comparison is queued at
        /// SystemIdle, and the lambda reads CurrentBookingFile when it runs rather than now.
        /// </summary>
        private void factory_ReceivedXmlResponse(object sender, ReceivedXmlResponseEventArgs e)
        {
            var node = e.Response.SelectSingleNode("FareInfo/FilingStatus/FareFiledOKInd");
            if (node == null)
                return;

            var fareFiledOkInd = node.InnerText;
            if (!string.IsNullOrEmpty(fareFiledOkInd) && fareFiledOkInd.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                    () => ProcessFxFqEntries(bookingFileService.CurrentBookingFile)), DispatcherPriority.SystemIdle);
            }
        }

        /// <summary>
        /// Passes every outgoing XML request to the refile helper to collect store-price modifiers.
        /// </summary>
        private static void FactoryOnSendingXmlRequest(object sender, SendingXmlRequestEventArgs args)
        {
            RefileFareHelper.GetStorePriceModifiers(args.Request);
        }

        /// <summary>
        /// Compares fares by their fare id. For example, a snapshot with ids {A,B} and a booking
        /// with {B,C} gives new [C] and removed [A], and the snapshot becomes {B,C}. Removed fares
        /// lose their quote markings. New fares with any manual fare are not marked or benchmarked,
        /// yet they are still added to the snapshot.
        /// </summary>
        private static void ProcessFxFqEntries(BookingFile bookingFile)
        {
            var customEntriesHelper = new CustomEntriesHelper();

            // Stops nested runs from queued dispatcher calls, holds the work back while rebooking,
            // and does nothing when not authorized.
            if (isRebooking || isBenchmarking
                || !IsBenchmarkingEnabled)
                return;

            isBenchmarking = true;

            var teControl = UIHelper.Instance.CurrentTEControl;
            var workArea =
                GetCurrentWorkAreaKey(
                    teControl.Connection.HostUserSettings.CurrentWorkArea,
                    teControl.Connection.Guid.ToString());

            // Without a baseline, every filed fare would look new, so the run stops and clears its
            // flag.
            if (!CurrentFares.ContainsKey(workArea))
            {
                isBenchmarking = false;
                return;
            }

            var newFares =
                bookingFile.FiledFares.Where(
                    f =>
                        !CurrentFares[workArea].Select(customEntriesHelper.GetFareId)
                            .Contains(customEntriesHelper.GetFareId(f))).ToList();

            var removedFares =
                CurrentFares[workArea].Where(
                    f => !bookingFile.FiledFares.Select(customEntriesHelper.GetFareId)
                            .Contains(customEntriesHelper.GetFareId(f)))
                    .ToList();

            if (removedFares.Any())
            {
                removedFares.ForEach(RefileFareHelper.RemoveQuoteInfoMarkings);
            }

            if (newFares.Any())
            {
                foreach (var airFiledFareQuote in newFares.Where(
                    airFiledFareQuote => !airFiledFareQuote.Fares.Any(f => f.FareIsManual)))
                {
                    // The skip flag is read before marking and then cleared after each fare. This
                    // means only the first new fare, in booking order, is kept from showing its
                    // list.
                    var filterFileFaresOff = SkipAutoBenchmarking;
                    RefileFareHelper.ProcessFareModsMarking(teControl, airFiledFareQuote);
                    BenchmarkingFareHelper.FareId = customEntriesHelper.GetFareKey(airFiledFareQuote);
                    if (!filterFileFaresOff)
                    {
                        CommonHelper.Instance.ShowBusy(Resources.Processing_fares);
                        BenchmarkingFareHelper.ShowAlternativeFareList(airFiledFareQuote);
                    }
                    SkipAutoBenchmarking = false;
                }

                // Called once, after all new fares are handled, even if none of them showed the
                // busy indicator.
                CommonHelper.Instance.HideBusy();
            }

            CurrentFares[workArea].AddRange(newFares);
            // Removes the snapshot's own objects, which are the ones collected in removedFares, so
            // reference matching finds them.
            removedFares.ForEach(f => CurrentFares[workArea].Remove(f));
            isBenchmarking = false;
        }
    }
}
